// Level "MenuTemp": the mode, track and car screens, driven by clicks from the main menu's Play.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTempTests
	{
		/// <summary>
		/// Refusal checks read guiSFX4 through Sound, the clip on GameManager's audio source, after
		/// a purchase fails.
		/// </summary>
		static StatusManager SM { get { return StatusManager.instance; } }
		static GameManager GM { get { return GameManager.instance; } }
		static string Sound { get { return GM.audio.clip.name; } }
		static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }
		/// <summary>How often level BASIN was loaded: its interceptor manager logs its absence at each load outside
		/// that mode.</summary>
		static int BasinLoads(GameFixture game) { return game.Output.ToString().Split("Could not locate a InterceptorManager").Length - 1; }

		/// <summary>Boots, logs in as Alice and clicks Play: the mode screen.</summary>
		static GameFixture Modes()
		{
			GameFixture game = GameFixture.LoggedIn("Alice");
			game.Do("click Play", "wait 2");
			return game;
		}

		/// <summary>The car shop, reached through free roam.</summary>
		static GameFixture Shop()
		{
			GameFixture game = Modes();
			game.Do("click Free Roam", "click Select", "wait 2");
			return game;
		}

		/// <summary>Reads the player and car records back from the saved preferences.</summary>
		static void Reload()
		{
			// Slot 1 and the name Alice are the profile the fixture logs into. Cars 0 to 3 are all
			// reloaded, so every car field of StatusManager comes back from the saved strings. A
			// test can therefore zero a field first and see the saved value return.
			PPManager.instance.PlayerDataToGame(1, "Alice");
			for (int c = 0; c < 4; c++) PPManager.instance.CarPrefsToGame(c, 1);
		}

		[Fact]
		public void EachModeGoesOnAsTheCodeSays()
		{
			using (GameFixture game = Modes())
			{
				// Race goes through Select to the track screen and sets game mode 0 with HUD0.
				// Free Roam skips the track screen and opens the car screen with HUD3.
				game.Do("click Race", "click Select", "wait 2");
				Assert.Contains("Choose a track", game.Screen());
				Assert.Equal(0, GM.gameMode);
				Assert.Equal("HUD0", GM.playerHUD.name);
				game.Do("click Back", "wait 2", "click Free Roam", "click Select", "wait 2");
				Assert.Contains("Choose your car", game.Screen());
				Assert.Equal("HUD3", GM.playerHUD.name);
				game.Do("click Back", "wait 2", "click Back", "wait 1");
				Assert.Equal("MainMenu", Application.loadedLevelName);
				// Interceptor skips both screens and loads BASIN at once, and every car slot and
				// the rim are swapped for the interceptor models.
				game.Do("click Play", "wait 2", "click Interceptor", "click Select", "wait 2");
				Assert.Equal("BASIN", Application.loadedLevelName);
				Assert.Equal(new[] { "InterceptorCar0", "InterceptorCar1", "InterceptorCar2", "InterceptorCar3", "InterceptorRim" },
					new[] { GM.pCar.name, GM.aiCars.name, GM.aiCarsAlt.name, GM.aiCarsAlt2.name, GM.pCarRim.name });
			}
			using (GameFixture game = Modes())
			{
				// Hot Dog takes one Select more than Interceptor before BASIN loads. BasinLoads of
				// 1 shows that the extra clicks do not load the level twice.
				game.Do("click Hot Dog", "click Select", "click Select", "wait 2");
				Assert.Equal("BASIN", Application.loadedLevelName);
				Assert.Equal(1, BasinLoads(game));
				Assert.Equal(1, GM.gameMode);
				Assert.Equal("HotDogCar", GM.pCar.name);
				Assert.Equal("InterceptorRim", GM.pCarRim.name);
			}
		}

		[Fact]
		public void TrackScreenBrowsesSetsOptionsAndBuysIn()
		{
			using (GameFixture game = Modes())
			{
				// The right arrow clicked while the panel opens (on its blank slot) wraps to the first track.
				game.Do("click Race", "click Select", "wait 0.7", "click ArrowR", "wait 1.3", "click ArrowL");
				// The early ArrowR must not index past the track list, which would show in the log
				// as an IndexOutOfRange error.
				Assert.DoesNotContain("IndexOutOfRange", game.Output.ToString());
				ChooseTrackGUI tracks = Find<ChooseTrackGUI>();
				Assert.Contains("Eye Of The Needle", game.Screen());
				// Reverse clears allStyles and selects style 0.
				game.Do("click Reverse");
				Assert.False(tracks.allStyles);
				Assert.Equal(0, tracks.styleToolBar);
				// After 5 Laps and Expert, Chicken! leaves the lap toolbar on index 1 but sets
				// lapCount to 3, puts the AI toolbar back to 0 and leaves options2 false.
				game.Do("click ArrowR", "click ArrowR", "click 5  Laps", "click Expert", "click Chicken!");
				Assert.Contains("The Big Hill", game.Screen());
				Assert.Equal(new[] { 1, 0, 3 }, new[] { tracks.lapsToolBar, tracks.aiToolBar, tracks.lapCount });
				Assert.False(tracks.options2);

				// With only 100 in the bank the buy-in is refused: nothing is taken, guiSFX4 plays
				// and the track screen stays.
				SM.pBank = 100;
				game.Do("click Buy In", "wait 1");
				Assert.Equal(100, SM.pBank);
				Assert.Equal("guiSFX4", Sound);
				Assert.Contains("Choose a track", game.Screen());

				// With 10000 the buy-in hands GameManager track 3, style 2, three laps, AI level
				// 0, the track's name, a 6000 purse and a 100 restart buy-in, then opens the car
				// screen.
				SM.pBank = 10000;
				game.Do("click Buy In", "wait 2");
				Assert.Equal(new object[] { 3, 2, 3, 0, "The Big Hill", 6000, 100 },
					new object[] { GM.track, GM.currentStyle, GM.lapCount, GM.aiDifficulty, GM.trackName, GM.currentPurse, GM.restartBuyIn });
				Assert.Contains("Choose your car", game.Screen());
				// Zeroing the bank before Reload shows that the 9800 comes from the saved profile:
				// the 200 buy-in was charged and written at once.
				SM.pBank = 0;
				Reload();
				Assert.Equal(9800, SM.pBank);
			}
		}

		[Fact]
		public void CarShopBuysACarOnlyWithEnoughMoneyAndNeverALockedOne()
		{
			using (GameFixture game = Shop())
			{
				Assert.Contains("Mako 660", game.Screen());
				// The second car costs more than the starting 10000, so Buy leaves it unpurchased
				// and the bank untouched.
				game.Do("click ArrowR", "wait 1", "click Buy");
				Assert.Contains("Dominator", game.Screen());
				Assert.Equal(0, SM.cPurchased1);
				Assert.Equal(10000, SM.pBank);

				// With 100000 the purchase goes through and earns Big Spender I. The bank reads
				// 10000 after Reload, so this car costs 90000.
				SM.pBank = 100000;
				game.Do("click Buy", "wait 1");
				Assert.Equal(1, SM.cPurchased1);
				Assert.Contains("Big Spender I Award", game.Screen());
				Reload();
				Assert.Equal(new[] { 1, 10000 }, new[] { SM.cPurchased1, SM.pBank });
				// The saved car record starts with the purchased and locked fields, here 1 and 0.
				// The stored string holds no tab, so it is kept only in encrypted form.
				Assert.StartsWith("1\t0\t", PPL.Decrypt(PlayerPrefs.GetString("Car1p1")));
				Assert.DoesNotContain("\t", PlayerPrefs.GetString("Car1p1"));

				SM.pBank = 1000000;
				// Two cars further on is the locked V8 Interceptor. Even a million cannot buy it,
				// and the screen names the round-twelve unlock rule that the interceptor test
				// meets.
				game.Do("click ArrowR", "wait 1", "click ArrowR", "wait 1", "click Locked");
				Assert.Contains("V8 Interceptor", game.Screen());
				Assert.Contains("Get past round twelve", game.Screen());
				Assert.Equal(0, SM.cPurchased3);
				Assert.Equal(1000000, SM.pBank);
			}
		}

		[Fact]
		public void UpgradesAreBoughtInOrderPaidAndSaved()
		{
			using (GameFixture game = Shop())
			{
				SM.pBank = 200000;
				// Levels are bought in order, so LV 3 before LV 1 is ignored. LV 1 costs 7000
				// (200000 to 193000) and earns Smart Shopper I.
				game.Do("click LV  3");
				Assert.Equal(0, SM.cSpeed0);
				game.Do("click LV  1", "wait 1");
				Assert.Equal(1, SM.cSpeed0);
				Assert.Equal(193000, SM.pBank);
				Assert.Contains("Smart Shopper I Award", game.Screen());
				// Once the banner has timed out, the remaining clicks bring speed and pickup to 3
				// each. The six levels cost 80000 in all, leaving 120000, and no new award shows.
				game.Do("wait 2", "click LV  2", "click LV  3", "click LV  1", "click LV  2", "click LV  3", "wait 1");
				Assert.DoesNotContain("Award", game.Screen());
				Assert.Equal(new[] { 3, 3, 120000 }, new[] { SM.cSpeed0, SM.cPickup0, SM.pBank });
				// Both levels and the bank are zeroed so that Reload proves they were saved.
				SM.cSpeed0 = SM.cPickup0 = SM.pBank = 0;
				Reload();
				Assert.Equal(new[] { 3, 3, 120000 }, new[] { SM.cSpeed0, SM.cPickup0, SM.pBank });
			}
		}

		[Fact]
		public void PaintPreviewsAndBuyChargesOnlyForANewColour()
		{
			using (GameFixture game = Shop())
			{
				// Choosing a colour only previews it on the body's material. The saved colour
				// stays 3 and nothing is charged until Buy.
				game.Do("click Paint", "click Color 5");
				Assert.Equal("colorMaterial5", Find<ChooseCarGUI>().carBody[0].material.name);
				Assert.Equal(new[] { 3, 10000 }, new[] { SM.cColor0, SM.pBank });
				// Buy charges 1000 and saves colour 5. Buy again on the colour already owned
				// charges nothing.
				game.Do("click Buy");
				Reload();
				Assert.Equal(new[] { 5, 9000 }, new[] { SM.cColor0, SM.pBank });
				game.Do("click Buy");
				Assert.Equal(9000, SM.pBank);
			}
		}

		[Fact]
		public void RimsPreviewBuyAndSetPerCar()
		{
			using (GameFixture game = Shop())
			{
				SM.pBank = 100000;
				// Rim C only previews a clone of RimPreview2; the current rim stays 0.
				game.Do("click Rims", "click Rim C");
				Assert.Equal("RimPreview2(Clone)", Find<ChooseCarGUI>().currentRim.name);
				Assert.Equal(0, SM.cCurrentRim0);
				// Rim B costs 15000 (100000 to 85000) and becomes car 0's current rim, index 1.
				game.Do("click Rim B", "click Buy");
				Assert.Equal(new[] { 1, 1, 85000 }, new[] { SM.cRimsB0, SM.cCurrentRim0, SM.pBank });
				// After Set and Reload, car 0 still owns rim B and the bank keeps 85000, but the
				// current rim reads 0. Car 1 owns no rim B, so rims belong to one car only.
				game.Do("click Set");
				Reload();
				Assert.Equal(new[] { 1, 0, 0, 85000 }, new[] { SM.cRimsB0, SM.cCurrentRim0, SM.cRimsB1, SM.pBank });
			}
		}

		[Fact]
		public void SelectHandsTheCarToTheRaceAndBackRefundsTheBuyIn()
		{
			using (GameFixture game = Modes())
			{
				// This track's buy-in is 200 (10000 to 9800). Back from the car screen refunds it.
				game.Do("click Race", "click Select", "wait 2", "click ArrowR", "click Buy In", "wait 2");
				Assert.Equal(9800, SM.pBank);
				game.Do("click Back", "wait 2");
				Assert.Contains("Choose a track", game.Screen());
				Assert.Equal(10000, SM.pBank);
				// The doubled Buy In and Select clicks must charge once and load BASIN once. The
				// race then gets car 0 in colour 3 with rim 0, the AI cars and no upgrades.
				game.Do("click ArrowR", "click Buy In", "click Buy In", "wait 2", "click Select", "click Select", "wait 2");
				Assert.Equal("BASIN", Application.loadedLevelName);
				Assert.Equal(1, BasinLoads(game));
				Assert.Equal(new[] { "PlayerCar0", "colorMaterial3", "Rim0", "AICar0", "AICar1" },
					new[] { GM.pCar.name, GM.pCarColor.name, GM.pCarRim.name, GM.aiCars.name, GM.aiCarsAlt.name });
				Assert.Equal(new[] { 0, 0, 9800 }, new[] { GM.pCarSpeedU, GM.pCarPickupU, SM.pBank });
			}
		}
	}
}
