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
		static GameObject Car { get { return RM.activeCars[0]; } }

		/// <summary>Logs in and starts a race on the free track with these track-screen clicks (style, laps).</summary>
		static GameFixture Race(params string[] options)
		{
			GameFixture game = GameFixture.LoggedIn("Alice");
			game.Do("click Play", "wait 2", "click Race", "click Select", "wait 2");
			game.Do(options);
			game.Do("click Select", "wait 2", "click Select", "wait 1");
			Assert.Equal("BASIN", Application.loadedLevelName);
			return game;
		}

		/// <summary>Holds the throttle (once the car exists) and steers, every 0.1 s, at the point of the circle's
		/// inside lane 25 degrees ahead (dir -1: clockwise), for the given game time or until the condition holds.</summary>
		static void Drive(GameFixture game, float seconds, int dir = 1, System.Func<bool> until = null, float lane = Levels.TrackRadius - 6f)
		{
			for (float t = 0f; t < seconds && !(until != null && until()); t += 0.1f)
			{
				if (Car != RM.placeHolder)
				{
					Vector3 p = Car.transform.position;
					float a = (Mathf.Atan2(p.z, p.x) * Mathf.Rad2Deg + dir * 25f) * Mathf.Deg2Rad;
					Vector3 to = Car.transform.InverseTransformPoint(new Vector3(lane * Mathf.Cos(a), 0f, lane * Mathf.Sin(a)));
					Input.SetAxis("Horizontal", Mathf.Clamp(Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg / 30f, -1f, 1f));
					Input.SetAxis("Vertical", 1f);
				}
				game.Runner.Wait(0.1f);
			}
			Input.SetAxis("Horizontal", 0f);
			Input.SetAxis("Vertical", 0f);
		}

		/// <summary>Lets the game run until the condition holds (at most the given game time).</summary>
		static void WaitFor(GameFixture game, System.Func<bool> condition, float seconds = 30f)
		{
			for (float t = 0f; t < seconds && !condition(); t += 0.1f) game.Runner.Wait(0.1f);
			Assert.True(condition());
		}

		[Fact]
		public void ReverseRaceCountsDownDrivesCountsLapsInOrderAndShowsThePlace()
		{
			using (GameFixture game = Race("click Reverse", "click 3  Laps"))
			{
				Assert.Equal(new object[] { 1, 3 }, new object[] { GameManager.instance.track, RaceManager.totalLaps });
				WaitFor(game, () => game.Screen().Contains("Text A-CenterMessageO: 3"), 5f);
				Assert.False(Car.GetComponent<CarP>().queryUserInput);
				WaitFor(game, () => game.Screen().Contains("GO!"), 4f);
				Drive(game, 3f, -1);
				Assert.Matches(@"Label: (0[4-9]|1)\d\d", game.Screen());
				CarAI1[] ai = { RM.activeCars[1].GetComponent<CarAI1>(), RM.activeCars[2].GetComponent<CarAI1>() };
				Assert.All(ai, a => Assert.NotEqual("WayPoint0", a.activeWayPoint.name));
				CarCheckPoint cp = Car.GetComponent<CarCheckPoint>();
				Car.SendMessage("UpdateCheckPoint", 2);
				Assert.Equal(0, cp.currentCP);

				Drive(game, 12f, -1);
				Assert.Equal(2, cp.currentLap);
				Assert.Contains("2  OF  3", game.Screen());
				Drive(game, 15f, -1, () => game.Screen().Contains("1st PLACE!"));
				Assert.Contains("1st PLACE!", game.Screen());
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
				Assert.Equal(new[] { 4000, 0, 300 }, new[] { end.markerBonus, end.gimbalBonus, (int)end.boostBonus });
				Assert.Equal(end.basePurse + 4300, end.totalTake);
				Assert.Contains("Label: $" + end.totalTake, screen);
				Assert.Equal(bank + end.totalTake, SM.pBank);
				Assert.Equal(1, SM.pAwards[3]);
				SM.pBank = 0;
				PPManager.instance.PlayerDataToGame(1, "Alice");
				Assert.Equal(bank + end.totalTake, SM.pBank);

				game.Do("click Restart (free)", "wait 15");
				Drive(game, 25f, -1, () => game.Screen().Contains("3rd PLACE!"));
				WaitFor(game, () => RM.pauseRace.menuVis, 5f);
				Assert.Contains("Resume (disabled)", game.Screen());
				Assert.Equal(bank + end.totalTake, SM.pBank);
			}
		}

		[Fact]
		public void ChickenShowsTheTimeToBeatWinsInTimeAndFailsWhenItRunsOut()
		{
			using (GameFixture game = Race("click Chicken!"))
			{
				Assert.Equal(2, GameManager.instance.track);
				WaitFor(game, () => game.Screen().Contains("Time To Beat: 1:51"), 3f);
				Drive(game, 37f);
				WaitFor(game, () => RM.endRace.buttonVis, 10f);
				Assert.Equal(6000, RM.endRace.basePurse);

				game.Do("click Restart (free)");
				WaitFor(game, () => game.Screen().Contains("FAIL!"), 125f);
				game.Do("wait 8");
				Assert.Contains("Resume (disabled)", game.Screen());
				Assert.False(RM.endRace.menuVis);
			}
		}
	}
}
