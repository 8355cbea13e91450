// Level "BASIN" in race mode: reached from the main menu's Play, Race, the free track and the first car; the
// player car is driven by the axes (the test steers it round the circle track's inside lane).
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RaceTests
	{
		static RaceManager RM { get { return RaceManager.instance; } }
		static StatusManager SM { get { return StatusManager.instance; } }
		/// <summary>
		/// activeCars[0] is the player's car, or RM.placeHolder once it has been wrecked.
		/// </summary>
		static GameObject Car { get { return RM.activeCars[0]; } }

		/// <summary>Logs in and starts a race on the free track with these track-screen clicks (style, laps).</summary>
		static GameFixture Race(params string[] options)
		{
			GameFixture game = GameFixture.LoggedIn("Alice");
			game.Do("click Play", "wait 2", "click Race", "click Select", "wait 2");
			game.Do(options);
			// The first Select leaves the track screen and the second leaves the car screen for
			// BASIN.
			game.Do("click Select", "wait 2", "click Select", "wait 1");
			Assert.Equal("BASIN", Application.loadedLevelName);
			return game;
		}

		/// <summary>Holds the throttle (once the car exists) and steers, every 0.1 s, at the point of the circle's
		/// inside lane (or another) 25 degrees ahead (dir -1: clockwise) or at a target, for the given game time or
		/// until the condition holds.</summary>
		static void Drive(GameFixture game, float seconds, int dir = 1, System.Func<bool> until = null, float lane = Levels.TrackRadius - 6f,
			float throttle = 1f, System.Func<Vector3> target = null)
		{
			// Each pass steers and then runs 0.1 s of game time, so seconds counts game time.
			// until is checked before every step.
			for (float t = 0f; t < seconds && !(until != null && until()); t += 0.1f)
			{
				// The car is not steered while it is the placeholder.
				if (Car != RM.placeHolder)
				{
					Vector3 p = Car.transform.position;
					// The aim point lies 25 degrees further round the circle than the car. A car
					// at (0, 0, r) is at 90 degrees, so dir 1 aims at 115 and dir -1 at 65.
					float a = (Mathf.Atan2(p.z, p.x) * Mathf.Rad2Deg + dir * 25f) * Mathf.Deg2Rad;
					Vector3 to = Car.transform.InverseTransformPoint(target != null ? target() : new Vector3(lane * Mathf.Cos(a), 0f, lane * Mathf.Sin(a)));
					// Steering is the target's bearing in the car's frame divided by 30 degrees,
					// then clamped. A target 15 degrees to the right gives 0.5, and anything past
					// 30 degrees gives full lock.
					Input.SetAxis("Horizontal", Mathf.Clamp(Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg / 30f, -1f, 1f));
					Input.SetAxis("Vertical", throttle);
				}
				game.Runner.Wait(0.1f);
			}
			// Both axes are released so that later waits do not keep driving the car.
			Input.SetAxis("Horizontal", 0f);
			Input.SetAxis("Vertical", 0f);
		}

		/// <summary>Lets the game run until the condition holds (at most the given game time).</summary>
		static void WaitFor(GameFixture game, System.Func<bool> condition, float seconds = 30f)
		{
			for (float t = 0f; t < seconds && !condition(); t += 0.1f) game.Runner.Wait(0.1f);
			// A timeout fails the test here.
			Assert.True(condition());
		}

		[Fact]
		public void ReverseRaceCountsDownDrivesCountsLapsInOrderAndShowsThePlace()
		{
			using (GameFixture game = Race("click Reverse", "click 3  Laps"))
			{
				// Reverse selects track 1.
				Assert.Equal(new object[] { 1, 3 }, new object[] { GameManager.instance.track, RaceManager.totalLaps });
				WaitFor(game, () => game.Screen().Contains("Text A-CenterMessageO: 3"), 5f);
				// The car ignores input during the countdown.
				Assert.False(Car.GetComponent<CarP>().queryUserInput);
				WaitFor(game, () => game.Screen().Contains("GO!"), 4f);
				Drive(game, 3f, -1);
				// After 3 s of driving, a three-digit label of 040 or more appears.
				Assert.Matches(@"Label: (0[4-9]|1)\d\d", game.Screen());
				CarAI1[] ai = { RM.activeCars[1].GetComponent<CarAI1>(), RM.activeCars[2].GetComponent<CarAI1>() };
				// Both AI cars have moved on from their first waypoint.
				Assert.All(ai, a => Assert.NotEqual("WayPoint0", a.activeWayPoint.name));
				CarCheckPoint cp = Car.GetComponent<CarCheckPoint>();
				// A checkpoint out of order is ignored, so currentCP stays 0.
				Car.SendMessage("UpdateCheckPoint", 2);
				Assert.Equal(0, cp.currentCP);

				Drive(game, 12f, -1);
				Assert.Equal(2, cp.currentLap);
				Assert.Contains("2  OF  3", game.Screen());
				Drive(game, 15f, -1, () => game.Screen().Contains("1st PLACE!"));
				Assert.Contains("1st PLACE!", game.Screen());
				// Once the race is finished, the pause menu is off, resets are blocked and both AI
				// cars have also done their laps.
				Assert.False(RM.pauseRace.enabled);
				Assert.True(RM.noReset);
				Assert.All(ai, a => Assert.True(a.GetComponent<CarCheckPointAI>().currentLap >= 3));
			}
		}

		[Fact]
		public void WinningPaysTheTakeIntoTheBankAndAnAwardWhileLosingOffersNoResume()
		{
			using (GameFixture game = Race("click Reverse", "click 1  Lap"))
			{
				int bank = SM.pBank;
				Drive(game, 19f, -1, () => RM.endRace.menuVis);
				WaitFor(game, () => game.Screen().Contains("Rookie I Award"), 4f);
				WaitFor(game, () => RM.endRace.buttonVis, 10f);
				string screen = game.Screen();
				foreach (string line in new[] { "Base Purse", "Air Control Bonus", "Stunt Marker Bonus", "Boost Surplus Bonus", "Total Take" }) Assert.Contains(line, screen);
				EndRace end = RM.endRace;
				// Four markers pay 4000, the gimbal bonus is 0 and the boost surplus pays 300. The
				// take is the base purse plus 4300, paid into the bank and saved.
				Assert.Equal(new[] { 4000, 0, 300 }, new[] { end.markerBonus, end.gimbalBonus, (int)end.boostBonus });
				Assert.Equal(end.basePurse + 4300, end.totalTake);
				Assert.Contains("Label: $" + end.totalTake, screen);
				Assert.Equal(bank + end.totalTake, SM.pBank);
				Assert.Equal(1, SM.pAwards[3]);
				SM.pBank = 0;
				PPManager.instance.PlayerDataToGame(1, "Alice");
				Assert.Equal(bank + end.totalTake, SM.pBank);

				// The free restart costs nothing. This time the car finishes third, and the lost
				// race's menu disables Resume and pays nothing.
				game.Do("click Restart (free)", "wait 15");
				Drive(game, 25f, -1, () => game.Screen().Contains("3rd PLACE!"));
				WaitFor(game, () => RM.pauseRace.menuVis, 5f);
				Assert.Contains("Resume (disabled)", game.Screen());
				Assert.Equal(bank + end.totalTake, SM.pBank);
			}
		}

		[Fact]
		public void AICarsLappingOnAfterTheirFinishLeaveTheSlowPlayerThirdPlace()
		{
			using (GameFixture game = Race("click 1  Lap"))
			{
				// Waiting 20 s lets the AI cars get far ahead. They keep lapping after they
				// finish, and the player ends third.
				game.Do("wait 20");
				Drive(game, 25f, 1, () => game.Screen().Contains("PLACE!"));
				Assert.Equal(3, TrackManager.instance.playerPlace);
				Assert.Contains("3rd PLACE!", game.Screen());
			}
		}

		[Fact]
		public void ChickenShowsTheTimeToBeatWinsInTimeAndFailsWhenItRunsOut()
		{
			using (GameFixture game = Race("click Chicken!"))
			{
				Assert.Equal(2, GameManager.instance.track);
				// Chicken! is track 2, and its time to beat shows during the countdown.
				WaitFor(game, () => game.Screen().Contains("Time To Beat: 1:51"), 3f);
				Drive(game, 37f);
				WaitFor(game, () => RM.endRace.buttonVis, 10f);
				// Finishing in time pays the 6000 base purse that the track screen set for
				// Chicken!.
				Assert.Equal(6000, RM.endRace.basePurse);

				game.Do("click Restart (free)");
				// Standing still, the clock runs out and shows FAIL!. The time to beat is 1:51, or
				// 111 s, and 125 s leaves room for the countdown. Afterwards the pause menu offers
				// no Resume and the results menu stays hidden.
				WaitFor(game, () => game.Screen().Contains("FAIL!"), 125f);
				game.Do("wait 8");
				Assert.Contains("Resume (disabled)", game.Screen());
				Assert.False(RM.endRace.menuVis);
			}
		}

		/// <summary>Drives straight ahead of the forward start onto the jump; in the air keeps the car level with the
		/// pitch (Vertical) and spins it (Flat), until it is down again.</summary>
		static void JumpWithAirControl(GameFixture game)
		{
			CarP car = Car.GetComponent<CarP>();
			Input.SetAxis("Vertical", 1f);
			// Throttle alone takes the car from the start onto the jump, and highAir marks it as
			// airborne.
			WaitFor(game, () => car.highAir, 20f);
			Input.SetAxis("Flat", 1f);
			// The loop runs at most 100 steps, which is 10 s of game time.
			for (int i = 0; i < 100 && car.highAir; i++)
			{
				// noseUp is how far the nose points up, and noseDown is the pitch rate from the
				// local angular velocity's x. The sign of 2 * noseUp - noseDown picks full push
				// one way or the other: nose 0.2 up and pitching at 0.1 gives 0.3, so Vertical is
				// 1.
				float noseUp = Car.transform.forward.y, noseDown = Car.transform.InverseTransformDirection(Car.rigidbody.angularVelocity).x;
				Input.SetAxis("Vertical", 2f * noseUp - noseDown > 0f ? 1f : -1f);
				game.Runner.Wait(0.1f);
			}
			Input.SetAxis("Flat", 0f);
			Input.SetAxis("Vertical", 0f);
		}

		[Fact]
		public void BoostNeedsATankMarkersFillItAndAirControlInAJumpPays()
		{
			using (GameFixture game = Race("click 1  Lap"))
			{
				CarP car = Car.GetComponent<CarP>();
				TurboP turbo = Car.GetComponentInChildren(typeof(TurboP)) as TurboP;
				WaitFor(game, () => car.queryUserInput, 8f);
				game.Do("press Fire1");
				// The tank starts empty, so Fire1 gives no boost.
				Assert.Equal(new[] { 1f, 0f }, new[] { car.boostMod, turbo.boost });

				JumpWithAirControl(game);
				Assert.True(RM.airControlBonus > 140);
				Assert.Contains("Air Control Bonus: $" + RM.airControlBonus + " & Boost Added", game.Screen());
				float boost = turbo.boost;
				// The air control bonus fills the boost at 1/560 per dollar, so 280 gives 0.5.
				Assert.Equal(RM.airControlBonus / 560f, boost, 3);
				game.Do("hold Fire1", "wait 1");
				// Holding Fire1 doubles boostMod while the tank drains, and releasing it sets
				// boostMod back to 1.
				Assert.Equal(2f, car.boostMod);
				Assert.True(turbo.boost < boost);
				game.Do("release Fire1");
				Assert.Equal(1f, car.boostMod);

				game.Do("press Pause", "wait 1", "click Restart (free)", "wait 3");
				// A restart clears the air control bonus.
				Assert.Equal(0, RM.airControlBonus);
				Drive(game, 30f, 1, () => TrackManager.instance.markerHitCount == 1);
				Assert.Contains("Pro Marker Collected: %100 Boost", game.Screen());
				// A pro marker fills the tank to 1 with no surplus.
				Assert.Equal(new[] { 1f, 0f }, new[] { (Car.GetComponentInChildren(typeof(TurboP)) as TurboP).boost, (Car.GetComponentInChildren(typeof(TurboP)) as TurboP).boostSurplus });
				Drive(game, 20f, 1, () => RM.endRace.menuVis);
				WaitFor(game, () => RM.endRace.buttonVis, 10f);
				// Four markers give a 4000 marker bonus and a 300 boost bonus in the results.
				Assert.Equal(new[] { 4, 4000, 300 }, new[] { TrackManager.instance.markerHitCount, RM.endRace.markerBonus, (int)RM.endRace.boostBonus });
				Assert.Contains("Label: $300", game.Screen());
			}
		}

		[Fact]
		public void JumpResetsToTheLastSpawnWaypointOutsideChicken()
		{
			using (GameFixture game = Race("click 1  Lap"))
			{
				// The car drives until its reset waypoint is WayPoint3. Jump then puts it 10 along
				// +X and 3 above WayPoint2, nearly stopped and facing along WayPoint2's forward.
				Drive(game, 10f, 1, () => Car.GetComponent<RestartToTrack>().activeWayPoint?.name == "WayPoint3");
				Transform spawn = GameObject.Find("WayPoint2").transform;
				game.Do("press Jump");
				Assert.True((spawn.position + new Vector3(10f, 3f, 0f) - Car.transform.position).magnitude < 0.1f);
				Assert.True(Car.rigidbody.velocity.magnitude < 1f);
				Assert.True(Vector3.Angle(spawn.forward, Car.transform.forward) < 1f);

				// In Chicken! the same Jump only shows a message and leaves the car in place.
				game.Do("press Pause", "wait 1", "click Choose Track", "wait 1", "click Chicken!", "click Select", "wait 3");
				Assert.Equal(2, GameManager.instance.track);
				WaitFor(game, () => RM.activeCars[0].GetComponent<CarP>().queryUserInput, 10f);
				Vector3 at = Car.transform.position;
				game.Do("press Jump");
				Assert.Contains("No Resets in Chicken!", game.Screen());
				Assert.True((at - Car.transform.position).magnitude < 0.1f);
			}
		}

		[Fact]
		public void AnAICarHeldBackByTheCarStoppedOnItsLineIsPutBackAtItsLastSpawnWaypointAndDrivesOn()
		{
			using (GameFixture game = Race())
			{
				CarAI1 ai = RM.activeCars[1].GetComponent<CarAI1>();
				WayPoint spawn = TrackManager.instance.startWP;
				WaitFor(game, () => Car.GetComponent<CarP>().queryUserInput, 8f);
				// The reset from the start (10 along +X) lands on the AI line ahead of the AI car: lead it through the
				// first spawn waypoint, let it close up, then stop on its line.
				game.Do("press Jump");
				// The car first heads for the start waypoint's crimp point at full throttle. It
				// then coasts until the AI car is within 5 units, and again until its own reset
				// waypoint is the next one.
				Drive(game, 1f, target: () => spawn.crimp.position);
				Drive(game, 3f, until: () => Vector3.Distance(ai.transform.position, Car.transform.position) < 5f, throttle: 0f, target: () => spawn.crimp.position);
				Drive(game, 3f, until: () => Car.GetComponent<RestartToTrack>().activeWayPoint == spawn.next, throttle: 0f, target: () => spawn.crimp.position);
				// Holding Fire2 and reversing toward the next crimp point keeps the car on the AI
				// line. The AI car slows below 25 while staying within 5 units.
				game.Do("hold Fire2");
				Drive(game, 1f, throttle: -1f, target: () => spawn.next.crimp.position);
				Assert.True(ai.carVelo < 25f && Vector3.Distance(ai.transform.position, Car.transform.position) < 5f);
				// Once held back, the AI car is reset to 3 units above its last spawn waypoint.
				// The next waypoint becomes its active one, and it drives on to the one after.
				Drive(game, 5f, until: () => Vector3.Distance(ai.transform.position, ai.resetPosition) < 1f, throttle: -1f, target: () => spawn.next.crimp.position);
				Assert.Equal(spawn.transform.position + Vector3.up * 3f, ai.resetPosition);
				Assert.True(Vector3.Distance(ai.transform.position, ai.resetPosition) < 1f);
				Assert.Equal(spawn.next, ai.activeWayPoint);
				WaitFor(game, () => ai.activeWayPoint == spawn.next.next, 5f);
			}
		}

		[Fact]
		public void HitsLowerTheHealthShownAndAWreckExplodesAndLosesTheRace()
		{
			using (GameFixture game = Race("click Chicken!"))
			{
				CollisionTriggerRaceP damage = Car.GetComponentInChildren(typeof(CollisionTriggerRaceP)) as CollisionTriggerRaceP;
				PlayerHUD hud = RM.activeRaceHUD.GetComponent<PlayerHUD>();
				GameObject waiting = RM.activeCars[1];
				// The player's car starts a Chicken! race at health 40.
				Assert.Equal(40f, damage.health);
				// At 0.3 throttle toward the waiting AI car, driving stops once a hit lowers
				// health. The HUD's health colour keeps red at 1 and sets green to health * 0.02,
				// so health 30 gives 0.6.
				Drive(game, 12f, 1, () => damage.health < 40f, throttle: 0.3f, target: () => waiting.transform.position);
				Assert.True(RM.carHit);
				Assert.InRange(damage.health, 1f, 39f);
				Assert.Equal(new[] { 1f, damage.health * 0.02f }, new[] { hud.healthColor.r, hud.healthColor.g });

				Drive(game, 20f, 1, () => Car == RM.placeHolder, Levels.TrackRadius + 8f);
				Assert.Equal(RM.placeHolder, Car);
				Assert.True(RM.explosionRigs[0].active);
				Assert.Equal(1, RM.explosionRigs[0].GetComponent<ParticleEmitter>().emitted);
				Assert.True(GameObject.Find("RagDoll0(Clone)").rigidbody.velocity.magnitude > 10f);
				WaitFor(game, () => RM.pauseRace.menuVis, 8f);
				Assert.Contains("Resume (disabled)", game.Screen());
			}
		}

		[Fact]
		public void PauseResumesRestartsForTheBuyInChoosesATrackOrQuits()
		{
			using (GameFixture game = GameFixture.LoggedIn("Alice"))
			{
				game.Do("click Play", "wait 2", "click Race", "click Select", "wait 2", "click ArrowR", "click Buy In", "wait 2", "click Select", "wait 1");
				// Buying into the second track charges 200 and sets a 100 restart price.
				Assert.Equal(new[] { 9800, 100 }, new[] { SM.pBank, GameManager.instance.restartBuyIn });
				WaitFor(game, () => RM.pauseRace.enabled, 8f);
				game.Do("press Pause", "wait 1");
				Assert.Equal(0f, Time.timeScale);
				Assert.DoesNotContain("Resume (disabled)", game.Screen());
				game.Do("click Resume", "wait 1");
				Assert.Equal(1f, Time.timeScale);
				Assert.False(RM.pauseRace.menuVis);

				game.Do("click MENU", "wait 1");
				GameObject car = Car;
				// With exactly 100 in the bank, the $100 restart is refused and guiSFX4 plays.
				// With 9800 the restart takes 100, spawns a new car and saves 9700.
				SM.pBank = 100;
				game.Do("click Restart ($100)");
				Assert.Equal(100, SM.pBank);
				Assert.Equal("guiSFX4", GameManager.instance.audio.clip.name);
				SM.pBank = 9800;
				game.Do("click Restart ($100)", "wait 3");
				Assert.Equal(9700, SM.pBank);
				Assert.NotEqual(car, Car);
				SM.pBank = 0;
				PPManager.instance.PlayerDataToGame(1, "Alice");
				Assert.Equal(9700, SM.pBank);

				WaitFor(game, () => RM.pauseRace.enabled, 8f);
				// Choose Track from pause: the early ArrowR must not index out of range, and three
				// more clicks reach a track with a 400 buy-in.
				game.Do("press Pause", "wait 1", "click Choose Track", "wait 0.3", "click ArrowR", "wait 1", "click ArrowR", "click ArrowR", "click ArrowR");
				Assert.DoesNotContain("IndexOutOfRange", game.Output.ToString());
				Assert.Contains("Buy In", game.Screen());
				// 300 is not enough for that track. With 9700 the doubled Buy In charges 400 once,
				// picks track 9 with a 200 restart price and starts a new race with car 0.
				SM.pBank = 300;
				game.Do("click Buy In", "wait 1");
				Assert.Equal(300, SM.pBank);
				SM.pBank = 9700;
				game.Do("click Buy In", "click Buy In", "wait 3");
				Assert.Equal(new[] { 9300, 9, 200 }, new[] { SM.pBank, GameManager.instance.track, GameManager.instance.restartBuyIn });
				Assert.Equal("PlayerCar0(Clone)", GameManager.instance.pCar.name + "(Clone)");
				Assert.NotNull(Car.GetComponent<CarP>());

				WaitFor(game, () => RM.pauseRace.enabled, 8f);
				// Main Menu from pause loads the menu with game time running again.
				game.Do("press Pause", "wait 1", "click Main Menu", "wait 3");
				Assert.Equal("MainMenu", Application.loadedLevelName);
				Assert.Equal(1f, Time.timeScale);
			}
		}

		[Fact]
		public void CamSwitchCyclesTheViewsFire3LooksBackAndRevCamShowsTheReverseCamera()
		{
			using (GameFixture game = Race())
			{
				FollowHolder holder = RM.followCamHolder.GetComponent<FollowHolder>();
				Camera cam = RM.activePlayerCam.GetComponent<Camera>();
				// View 1 puts the camera under the holder at field of view 80. CamSwitch goes to
				// view 2 at 70, then to view 3 under the car's FPCamHolder, and back to 1.
				Assert.Equal(new object[] { 1, 80f, holder.transform }, new object[] { holder.currentView, cam.fieldOfView, cam.transform.parent });
				game.Do("press CamSwitch");
				Assert.Equal(new object[] { 2, 70f }, new object[] { holder.currentView, cam.fieldOfView });
				game.Do("press CamSwitch");
				Assert.Equal(new object[] { 3, Car.transform.Find("FPCamHolder") }, new object[] { holder.currentView, cam.transform.parent });
				game.Do("press CamSwitch");
				Assert.Equal(new object[] { 1, holder.transform }, new object[] { holder.currentView, cam.transform.parent });

				// Fire3 moves the camera under RevCamHolder only while it is held.
				game.Do("hold Fire3");
				Assert.Equal(Car.transform.Find("RevCamHolder"), cam.transform.parent);
				game.Do("release Fire3");
				Assert.Equal(holder.transform, cam.transform.parent);

				// RevCam enables the reverse camera only while it is held.
				Camera reverse = RM.activePlayerCam.GetComponentInChildren(typeof(ReverseCam)).camera;
				Assert.False(reverse.enabled);
				game.Do("hold RevCam");
				Assert.True(reverse.enabled);
				game.Do("release RevCam");
				Assert.False(reverse.enabled);
			}
		}

		[Fact]
		public void LeavingFullscreenMidRaceShowsContinueWhichCountsDownAgain()
		{
			using (GameFixture game = GameFixture.LoggedIn("Alice"))
			{
				game.Do("wait 1", "click Fullscreen", "wait 1", "click Confirm", "wait 1");
				Assert.True(UnityEngine.Screen.fullScreen);
				game.Do("click Play", "wait 2", "click Race", "click Select", "wait 2", "click Select", "wait 2", "click Select", "wait 1");
				WaitFor(game, () => GameManager.instance.carRunning, 8f);
				Input.SetAxis("Vertical", 1f);
				// Leaving fullscreen mid-race, with the throttle held, freezes time, and the car
				// does not move while paused.
				game.Do("wait 1", "window", "wait 1");
				Assert.Equal(0f, Time.timeScale);
				Vector3 at = Car.transform.position;
				game.Do("wait 1");
				Assert.True((at - Car.transform.position).magnitude < 0.1f);
				// Continue runs the countdown again with time stopped until GO!, after which the
				// car moves and resets are not blocked.
				game.Do("click Continue");
				Assert.Contains("Text A-CenterMessageO: 3", game.Screen());
				Assert.Equal(0f, Time.timeScale);
				WaitFor(game, () => game.Screen().Contains("GO!"), 4f);
				Assert.Equal(1f, Time.timeScale);
				game.Do("wait 1");
				Input.SetAxis("Vertical", 0f);
				Assert.NotEqual(at, Car.transform.position);
				Assert.False(RM.noReset);
			}
		}

		[Fact]
		public void TheWayPointSwitchSendsTheAICarsDownEitherBranchOfTheFork()
		{
			using (GameFixture game = Race())
			{
				WayPointSwitch fork = (WayPointSwitch)Object.FindObjectOfType(typeof(WayPointSwitch));
				// Clearing endWP.next lets the test see the switch set it again to one of its
				// branches.
				fork.endWP.next = null;
				WaitFor(game, () => fork.endWP.next != null, 40f);
				Assert.Contains(fork.endWP.next, fork.nextWP);
				// branchEnd is the waypoint after the second branch. The test waits for an AI car
				// heading to it, then checks that within 2 s it passes the point after the rejoin.
				WayPoint branchEnd = fork.nextWP[1].next, rejoin = branchEnd.next;
				CarAI1 onBranch = null;
				WaitFor(game, () => (onBranch = RM.activeCars.Skip(1).Select(c => c.GetComponent<CarAI1>()).FirstOrDefault(a => a.activeWayPoint == branchEnd)) != null, 60f);
				WaitFor(game, () => onBranch.activeWayPoint == rejoin.next, 2f);
			}
		}
	}
}
