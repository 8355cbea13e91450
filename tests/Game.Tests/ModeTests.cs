// The hot dog, interceptor and free roam modes in level "BASIN", driven by the player's commands.
// The player's car is put next to a marker, secret or AI car and the physics' trigger does the rest.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ModeTests
	{
		static StatusManager SM { get { return StatusManager.instance; } }
		static GameObject Car { get { return GameObject.Find("PlayerCar"); } }

		/// <summary>Boots, logs in as Alice and picks the mode (free roam: the first car in the shop).</summary>
		static GameFixture Mode(string mode, GameFixture game = null)
		{
			// A fixture passed in is reused, so a test can enter a mode again from the main menu
			// in the same run.
			game ??= GameFixture.LoggedIn("Alice");
			game.Do("click Play", "wait 2", "click " + mode, "click Select", "wait 2");
			// Free roam then opens the car screen, which needs one more Select.
			if (mode == "Free Roam") game.Do("click Select", "wait 2");
			return game;
		}

		/// <summary>Puts the player's car at the target (moving at the relative velocity to it) for a few physics steps,
		/// then back.</summary>
		static void Ram(GameFixture game, GameObject target, Vector3 relative = default(Vector3))
		{
			// Two frames at the target let the physics trigger fire. relative adds impact speed on
			// top of the target's own velocity. The car is then moved back and stopped for two
			// more frames, so the next ram starts from its place.
			Vector3 back = Car.transform.position;
			Car.transform.position = target.transform.position;
			Car.rigidbody.velocity = (target.rigidbody ? target.rigidbody.velocity : Vector3.zero) + relative;
			game.Do("frames 2");
			Car.transform.position = back;
			Car.rigidbody.velocity = Vector3.zero;
			game.Do("frames 2");
		}

		/// <summary>
		/// Appends profile slot 1 to the key and decrypts that record.
		/// </summary>
		static string Saved(string key) { return PPL.Decrypt(PlayerPrefs.GetString(key + "1")); }

		[Fact]
		public void HotDogMarkersPayTimeAndMoneyUntilTheResultsBankThePurse()
		{
			using GameFixture game = Mode("Hot Dog");
			game.Do("wait 6");
			HotDogManager hd = HotDogManager.instance;
			Assert.All(hd.smallMarkers, m => Assert.Equal(1.6f, m.transform.position.y, 2));
			float time = hd.timer.timeLeft;
			Ram(game, hd.smallMarkers[0]);
			// A small marker adds 150 to the round's temporary purse and 15 seconds to the clock.
			// The lower bound allows for time passing during the ram's frames.
			Assert.Equal((1, 150), (hd.timer.markersHit, hd.purseTemp));
			Assert.InRange(hd.timer.timeLeft - time, 14.9f, 15f);
			// Five more markers end round 1: the temporary purse moves into the purse (1400) and
			// is reset, the round becomes 2 and award 4 is granted.
			foreach (GameObject marker in new[] { hd.mediumMarkers[0], hd.largeMarkers[0], hd.smallMarkers[1], hd.smallMarkers[2], hd.smallMarkers[3] }) Ram(game, marker);
			Assert.Equal((2, 1400, 0), (hd.roundCount, hd.purse, hd.purseTemp));
			Assert.Equal(1, SM.pAwards[4]);
			game.Do("wait 1.6");
			Assert.Contains("Text A-CenterMessageO: Round 2\n", game.Screen());
			Assert.Contains("Text AwardMessage: Rookie II Award", game.Screen());
			game.Do("click MENU", "wait 0.5", "click Cash Out", "wait 4");
			// Cashing out pays the purse plus the remaining seconds, rounded. For example, 1400
			// with 52.6 s left gives 1453.
			int take = 1400 + Mathf.RoundToInt(hd.timer.timeLeft);
			Assert.Contains("$" + take, game.Screen());
			Assert.Equal(10000 + take, SM.pBank);
			Assert.StartsWith("Alice\t" + (10000 + take) + "\t", Saved("Player"));
			game.Do("click Play Again", "wait 6");
			Assert.Equal((1, 0), (hd.roundCount, hd.purse));
			Assert.True(hd.smallMarkers[0].active);
			// One second left ends the run, and the results offer Play Again.
			hd.timer.timeLeft = 1f;
			game.Do("wait 5");
			Assert.Contains("Play Again", game.Screen());
			// Only the log written after this point is checked: the doubled Main Menu click must
			// send no message that lacks a receiver, and the bank does not change.
			int shown = game.Output.ToString().Length;
			game.Do("click Main Menu", "click Main Menu", "wait 2");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.DoesNotContain("no receiver", game.Output.ToString().Substring(shown));
			Assert.Equal(10000 + take, SM.pBank);
		}
	
		[Fact]
		public void InterceptorWrecksTheFleeingCarsRoundByRoundUntilCashOut()
		{
			using GameFixture game = Mode("Interceptor");
			InterceptorManager im = InterceptorManager.instance;
			game.Do("wait 9");
			Assert.True(im.cLegAI1 > 0 && im.cLegAI2 > 0);
			CollTrigInterceptorAI a1 = im.activeCars[1].GetComponent<CarAI1>().hitTrig.GetComponent<CollTrigInterceptorAI>();
			// A 5 m/s side impact damages the car without wrecking it. Its pointer reddens with
			// damage as red = (100 - health) * 0.02, so health 60 gives 0.8.
			Ram(game, im.activeCars[1], new Vector3(5f, 0f, 0f));
			Assert.InRange(a1.health, 1f, 99f);
			Assert.Equal((100f - a1.health) * 0.02f, im.pointer[0].guiTexture.color.r, 3);
			float time = im.timer.timeLeft;
			// At 40 m/s the car is wrecked, and about 60 seconds are added to the clock.
			Ram(game, im.activeCars[1], Vector3.right * 40f);
			game.Do("wait 0.1");
			Assert.Equal((1, 1), (im.carsDestroyed, im.carCount));
			Assert.InRange(im.timer.timeLeft - time, 59.8f, 60f);
			// Wrecking both cars of round 1 starts round 2 with two cars and a 400 purse, and
			// grants award 6.
			Ram(game, im.activeCars[2], Vector3.right * 40f);
			game.Do("wait 0.1");
			Assert.Equal((2, 2, 400), (im.roundCount, im.carCount, im.purse));
			Assert.Equal(1, SM.pAwards[6]);
			// This skips to round 11. Finishing it reaches round 12, raises the purse to 4400 and
			// unlocks car 3, both in StatusManager and in the second field of its saved record.
			im.roundCount = 11;
			Ram(game, im.activeCars[1], Vector3.right * 40f);
			Ram(game, im.activeCars[2], Vector3.right * 40f);
			game.Do("wait 0.1");
			Assert.Equal((12, 4400, 0), (im.roundCount, im.purse, SM.cLocked3));
			Assert.StartsWith("0\t0\t", Saved("Car3p"));
			// A car wrecked before its pointer's four-second wait is over leaves the pointer hidden.
			game.Do("wait 1.6");
			Ram(game, im.activeCars[1], Vector3.right * 40f);
			game.Do("wait 4.5");
			Assert.False(im.pointer[0].guiTexture.enabled);
			game.Do("press Pause", "wait 0.5", "click Cash Out", "wait 4");
			// The take is worked out as in hot dog: purse plus rounded seconds left.
			int take = 4400 + Mathf.RoundToInt(im.timer.timeLeft);
			Assert.Contains("$" + take, game.Screen());
			Assert.StartsWith("Alice\t" + (10000 + take) + "\t", Saved("Player"));
		}

		[Fact]
		public void AnInterceptorAICarPassingAnEngineModBoxIsBoostedForItsTime()
		{
			using GameFixture game = Mode("Interceptor");
			CarAI1[] ai = InterceptorManager.instance.activeCars.Skip(1).Select(c => c.GetComponent<CarAI1>()).ToArray();
			// Polls every 0.1 s, for at most 40 s of game time, until a mod box has raised some AI
			// car's torque to 820. Its max RPM is then 8200, and 3.1 s later the torque is back to
			// 740.
			for (int i = 0; i < 400 && !ai.Any(a => a.maxTorque == 820); i++) game.Do("wait 0.1");
			CarAI1 modded = ai.First(a => a.maxTorque == 820);
			Assert.Equal(8200, modded.maxRPM);
			game.Do("wait 3.1");
			Assert.Equal(740, modded.maxTorque);
		}

		[Fact]
		public void FreeRoamSecretsAreCollectedSavedAndStayFoundNextTime()
		{
			using GameFixture game = Mode("Free Roam");
			game.Do("wait 1.5");
			FreeRoamManager fr = FreeRoamManager.instance;
			// The car starts within a unit of one of the start points, with all secrets active.
			Assert.Contains(fr.startPoints, p => Vector3.Distance(p.position, Car.transform.position) < 1f);
			Assert.All(fr.secrets, x => Assert.True(x.active));
			// Collecting secret 7 marks and counts it, hides it and shows the count as 01 of 20.
			Ram(game, fr.secrets[7]);
			Assert.Equal((1, 1), (SM.secrets[7], SM.pSecrets));
			Assert.False(fr.secrets[7].active);
			Assert.Contains("01 Of 20 Secrets Found", game.Screen());
			game.Do("wait 1");
			Assert.Contains("Explorer I Award", game.Screen());
			// The saved secrets record has 20 tab-separated flags with only index 7 set. The
			// player record now holds 1 secret and a score of 15000.
			Assert.Equal(string.Join("\t", Enumerable.Range(0, 20).Select(i => i == 7 ? 1 : 0)), Saved("Secrets"));
			Assert.Equal("Alice\t10000\t1\t15000", Saved("Player"));
			game.Do("press Pause", "wait 0.5", "click Main Menu", "wait 2");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			// Entering free roam again keeps the found secret hidden, leaving 19 of 20 active.
			Mode("Free Roam", game);
			Assert.Equal(19, FreeRoamManager.instance.secrets.Count(x => x.active));
			Assert.False(FreeRoamManager.instance.secrets[7].active);
		}

		[Fact]
		public void InRaceModeTheOtherManagersGoBeforeTheyStart()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			// Race passes through the track and car screens, so three Select clicks reach BASIN.
			// The other modes' managers and objects must be gone by then.
			game.Do("click Play", "wait 2", "click Race", "click Select", "wait 2", "click Select", "wait 2", "click Select", "wait 2");
			Assert.NotNull(RaceManager.instance);
			foreach (string name in new[] { "HotDogManager", "InterceptorManager", "FreeRoamManager", "MiniMapOther", "MarkerPointers", "RagDoll0(Clone)" })
				Assert.Null(GameObject.Find(name));
		}

		[Fact]
		public void EachModePausesRestartsFlipsBoostsAndContinuesAfterFullscreen()
		{
			// Each mode gets a fresh fixture, made fullscreen before the mode starts.
			foreach (string mode in new[] { "Hot Dog", "Interceptor", "Free Roam" })
			{
				using GameFixture game = GameFixture.LoggedIn("Alice");
				game.Do("click Fullscreen", "click Confirm", "wait 1");
				Mode(mode, game).Do("wait 9", "press Pause", "wait 0.5");
				// Pause stops game time and Resume restores it.
				Assert.Equal(0f, Time.timeScale);
				game.Do("click Resume", "wait 0.5");
				Assert.Equal(1f, Time.timeScale);
				if (mode != "Free Roam")
				{
					GameObject car = Car;
					// In hot dog and interceptor, Restart spawns a new car object; free roam skips
					// this check.
					game.Do("press Pause", "wait 0.5", "click Restart", "wait 10");
					Assert.NotSame(car, Car);
				}
				ResetCarLocal flip = (ResetCarLocal)Car.GetComponentInChildren(typeof(ResetCarLocal));
				TurboP turbo = (TurboP)Car.GetComponentInChildren(typeof(TurboP));
				// One Jump uses up the flip, leaving it not allowed.
				game.Do("hold Jump", "release Jump");
				Assert.False(flip.allowed);
				// Holding Fire1 for 5.2 s empties the boost and starts charging, and 5.2 s more
				// refills it to 1.
				game.Do("hold Fire1", "wait 5.2", "release Fire1");
				Assert.True(turbo.boost < 0.1f && turbo.charging);
				game.Do("wait 5.2");
				Assert.Equal(1f, turbo.boost);
				// Leaving fullscreen pauses the mode until Continue is clicked.
				game.Do("window", "wait 0.2");
				Assert.Equal(0f, Time.timeScale);
				game.Do("click Continue", "wait 0.5");
				Assert.Equal(1f, Time.timeScale);
			}
		}
	}
}
