// Profiles kept through PPManager and PPL's encryption, and StatusManager's award rules.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProfileTests
	{
		static string Record(string key) { return PPL.Decrypt(PlayerPrefs.GetString(key)); }

		[Fact]
		public void FreshInstallHasThreeNewProfiles()
		{
			using GameFixture game = new GameFixture();
			game.Do("wait 1");
			// The first boot marks the install as played and selects profile 1.
			Assert.Equal((1, 1), (PlayerPrefs.GetInt("FirstPlay"), PlayerPrefs.GetInt("LastPlayerProfile")));
			for (int p = 1; p <= 3; p++)
			{
				// Each slot gets the same defaults: player record, unmuted, music on, car 0
				// purchased, car 3 locked, the awards record and 20 secret flags.
				Assert.Equal("Name\t10000\t0\t0", Record("Player" + p));
				Assert.Equal((0, 1, 1), (PlayerPrefs.GetInt("Mute" + p), PlayerPrefs.GetInt("Music" + p), PlayerPrefs.GetInt("UpdateP" + p)));
				Assert.StartsWith("1\t0\t", Record("Car0p" + p));
				Assert.StartsWith("0\t1\t", Record("Car3p" + p));
				Assert.EndsWith("\t0\t1\t0\t4", Record("Awards" + p));
				Assert.Equal(20, Record("Secrets" + p).Split('\t').Length);
			}
		}

		[Fact]
		public void AnAwardIsGrantedOnceWithItsPointsThenShownAndSaved()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			StatusManager.instance.RaceAward(3);
			// The second call grants nothing more, so the award's 10000 points are counted once.
			StatusManager.instance.RaceAward(3);
			Assert.Equal(10000, StatusManager.instance.pScore);
			game.Do("wait 1.5");
			Assert.Contains("Text AwardMessage: Rookie I Award", game.Screen());
			// Award 3 is the fourth field of the awards record, and the player record's fourth
			// field is the score.
			Assert.StartsWith("0\t0\t0\t1\t0\t", Record("Awards1"));
			Assert.Equal("Alice\t10000\t0\t10000", Record("Player1"));
		}

		[Fact]
		public void ShopAndSecretAwardsFollowTheirCounters()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			StatusManager s = StatusManager.instance;
			s.cPurchased1 = 1;
			s.AddCar();
			s.cSpeed0 = 1;
			s.AddUpgrade();
			s.cRimsB0 = 1;
			s.AddRim();
			s.secrets[4] = 1;
			s.SecretAward();
			s.PaintAward();
			Assert.Equal((1, 1, 1, 1, 1), (s.pAwards[0], s.pAwards[1], s.pAwards[2], s.pAwards[5], s.pAwards[8]));
			Assert.Equal((0, 0, 0, 0), (s.pAwards[18], s.pAwards[19], s.pAwards[22], s.pAwards[25]));
			// Five awards: 2500 + 5000 + 7000 + 15000 + 75000 = 104500 points.
			Assert.Equal(2500 + 5000 + 7000 + 15000 + 75000, s.pScore);
			// With every car bought, every upgrade maxed, every rim owned and all 20 secrets
			// found, the top award of each series is granted.
			s.cPurchased2 = s.cPurchased3 = 1;
			s.AddCar();
			s.cSpeed0 = s.cSpeed1 = s.cSpeed2 = s.cSpeed3 = s.cPickup0 = s.cPickup1 = s.cPickup2 = s.cPickup3 = 3;
			s.AddUpgrade();
			s.cRimsC0 = s.cRimsD0 = s.cRimsE0 = s.cRimsF0 = s.cRimsB1 = s.cRimsC1 = s.cRimsD1 = s.cRimsE1 = s.cRimsF1 = 1;
			s.cRimsB2 = s.cRimsC2 = s.cRimsD2 = s.cRimsE2 = s.cRimsF2 = s.cRimsB3 = s.cRimsC3 = s.cRimsD3 = s.cRimsE3 = s.cRimsF3 = 1;
			s.AddRim();
			for (int i = 0; i < 20; i++) s.secrets[i] = 1;
			s.SecretAward();
			Assert.Equal((1, 1, 1, 1), (s.pAwards[18], s.pAwards[19], s.pAwards[22], s.pAwards[25]));
			Assert.EndsWith("\t24\t4\t0\t24", Record("Awards1"));
		}

		[Fact]
		public void EarningAwards0To28GrantsShogun()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			StatusManager s = StatusManager.instance;
			// Awards 0 to 27 are set directly; Interceptor award 28 then completes the set and
			// grants Shogun (index 29) and sets GameManager.shogun.
			for (int i = 0; i < 28; i++) s.pAwards[i] = 1;
			s.InterceptorAward(28);
			Assert.Equal((1, true, 15000000), (s.pAwards[29], GameManager.instance.shogun, s.pScore));
			game.Do("wait 4");
			Assert.Contains("Text AwardMessage: Shogun Award", game.Screen());
			game.Start();
			game.LogIn("Alice");
			// After a restart and login, the main menu shows the shogun title and image.
			Assert.Contains("Label: SHOGUN   Alice", game.Screen());
			Assert.Contains("Image: shogunTX", game.Screen());
		}

		[Fact]
		public void SaveFromBeforeAwardsGetsItsShopAwardsOnce()
		{
			using GameFixture game = new GameFixture();
			game.Do("wait 1");
			// There is no AActive key and the player record has only three fields. Login then
			// grants the shop awards this save earns, 2 and 8 but not 5, and writes their 82000
			// points as a fourth field. A second login grants none again.
			PlayerPrefs.DeleteKey("AActive");
			PlayerPrefs.SetString("Player1", PPL.Encrypt("Old\t50000\t0"));
			PlayerPrefs.SetString("Car1p1", PPL.Encrypt("1\t0\t2\t1\t0\t1\t0\t0\t0\t0\t0\t0"));
			game.Start();
			game.LogIn("Old");
			StatusManager s = StatusManager.instance;
			Assert.Equal((1, 1, 0, 82000), (s.pAwards[2], s.pAwards[8], s.pAwards[5], s.pScore));
			Assert.Equal("Old\t50000\t0\t82000", Record("Player1"));
			Assert.EndsWith("\t1\t2\t0\t4", Record("Awards1"));
			game.Start();
			game.LogIn("Old");
			Assert.Equal(82000, StatusManager.instance.pScore);
		}
	}
}
