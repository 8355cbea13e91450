// The developer tools' test levels, each started as `--level NAME` starts it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TestLevelTests
	{
		/// <summary>
		/// Reads the stored string under key and runs it through PPL.Decrypt, so the assertions
		/// compare plain tab-separated text: the name first, then the money.
		/// </summary>
		static string Record(string key) { return PPL.Decrypt(PlayerPrefs.GetString(key)); }

		[Fact]
		public void TestRaceRunsARaceOnProfileOneAndTheMoneyKeyAddsAndSaves()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			game.Start("TestRace");
			game.Do("wait 2");
			Assert.Equal(("BASIN", "Alice"), (Application.loadedLevelName, StatusManager.instance.pName));
			// A freshly started race leaves profile one at the 10000 starting money, with the last
			// two fields at 0.
			Assert.Equal("Alice\t10000\t0\t0", Record("Player1"));
			Assert.Contains("Text FPS: 50.00", game.Screen());
			game.Do("wait 6", "click MENU", "wait 1", "press i");
			// Pressing i adds 300000 to the 10000 start, giving 310000 on screen.
			Assert.Contains("Label: $310000", game.Screen());
			// The stored record also holds 310000, so the added money is saved and not only shown.
			Assert.Equal("Alice\t310000\t0\t0", Record("Player1"));
		}

		[Fact]
		public void TestCarHoldsThePlayerThenDrivesAndSetsUpBothAICars()
		{
			using GameFixture game = new GameFixture();
			game.Start("TestCar");
			GameObject car = GameObject.Find("PlayerCar");
			CarAI1[] ai = new[] { "AICar0", "AICar1" }.Select(n => GameObject.Find(n).GetComponent<CarAI1>()).ToArray();
			game.Do("axis Vertical 1", "wait 0.5");
			// Full throttle is applied, yet the player's speed stays at 0 for the first half
			// second.
			Assert.Equal(0, car.GetComponent<CarP>().kmPerH);
			// After the first half second, only AICar0 is moving and AICar1 is still nearly at
			// rest.
			Assert.True(ai[0].rigidbody.velocity.magnitude > 1f && ai[1].rigidbody.velocity.magnitude < 0.1f);
			// Both AI cars must end up with identical drop force, suspension height and trigger
			// centre.
			Assert.All(ai, a => Assert.Equal((-4f, 0.05f, -0.75f), (a.currentDropForce, a.suspensionRig.localPosition.y, a.downTrigger.center.y)));
			Assert.NotNull(car.transform.Find("SuspensionRig/WheelFL/Graphic/Rim0(Clone)"));
			game.Do("wait 10");
			// After ten more seconds the player passes 50 km/h and AICar1 has also started.
			Assert.True(car.GetComponent<CarP>().kmPerH > 50 && ai[1].rigidbody.velocity.magnitude > 10f);
			// The "000" format pads the speed to three digits, so 7 km/h is expected as "Label:
			// 007".
			Assert.Contains("Label: " + car.GetComponent<CarP>().kmPerH.ToString("000"), game.Screen());
		}

		[Fact]
		public void TestCarSoloDrivesTheHotDogCarWithTheCameraFollowing()
		{
			using GameFixture game = new GameFixture();
			game.Start("TestCarSolo");
			game.Do("axis Vertical 1", "wait 3");
			CarP car = GameObject.Find("PlayerCar").GetComponent<CarP>();
			Assert.True(car.kmPerH > 50);
			Assert.Null(car.GetComponent<RestartToTrack>());
			Assert.True(Vector3.Distance(Camera.main.transform.position, car.transform.position) < 10f);
			Assert.Contains("Label: " + car.kmPerH.ToString("000"), game.Screen());
		}

		[Fact]
		public void TestMeshMergesTheChildrenAndWritesBorderMarkersAsObj()
		{
			// Deleting first stops a file left by an earlier run from passing the file checks.
			File.Delete("testobj.obj");
			using GameFixture game = new GameFixture();
			game.Start("TestMesh");
			GameObject combined = GameObject.Find("Combined");
			Mesh mesh = combined.GetComponent<MeshFilter>().mesh;
			// The merged mesh has 12 vertices spanning x from 5 to 10.
			Assert.Equal((12, 5f, 10f), (mesh.vertices.Length, mesh.vertices.Min(v => v.x), mesh.vertices.Max(v => v.x)));
			Assert.Equal(Vector3.zero, combined.transform.position);
			Assert.False(combined.transform.Find("Part0").renderer.enabled);
			Assert.Contains("[log] mesh created", game.Output.ToString());
			string[] lines = File.ReadAllLines("testobj.obj");
			// These are the OBJ lines at indexes 0, 2, 5, 11 and 13: group, vertex, normal,
			// texture coordinate and a face whose indexes are 1-based in v/vt/vn order.
			Assert.Equal(new[] { "g BorderMarkers", "v 4 0 0", "vn 0 1 0", "vt 1 1", "f 1/1/1 3/3/3 2/2/2" }, new[] { lines[0], lines[2], lines[5], lines[11], lines[13] });
			File.Delete("testobj.obj");
		}

		[Fact]
		public void DeleteAllPrefsWipesTheProfilesForAFreshInstall()
		{
			using GameFixture game = GameFixture.LoggedIn("Alice");
			game.Start("DeleteAllPrefs");
			Assert.Contains("[log] Prefs Deleted", game.Output.ToString());
			// After the wipe the key reads as the empty default.
			Assert.Equal("", PlayerPrefs.GetString("Player1"));
			game.Start();
			game.Do("wait 1");
			// A normal start then recreates profile one with the default name and 10000.
			Assert.Equal("Name\t10000\t0\t0", Record("Player1"));
		}

		[Fact]
		public void TestChooseTrackBrowsesAndTakesTheOptionsBack()
		{
			using GameFixture game = new GameFixture();
			game.Start("TestChooseTrack");
			game.Do("click ArrowL");
			Assert.Contains("Label: The Scenic Route", game.Screen());
			Assert.Contains("Image: barTicksO (140 of 256 px shown)", game.Screen());
			game.Do("click ArrowR", "click #2", "wait 1", "click 5 Laps", "click Chicken Run");
			Assert.Contains("Label: + $1800", game.Screen());
			game.Do("click Done", "wait 1", "click Brackets");
			// The bracket summary shows Chicken Run with 3 Laps, even though 5 Laps was clicked
			// earlier.
			Assert.Contains("Label: Dirt Speed . Chicken Run . 3 Laps . Standard Skills", game.Screen());
			Assert.Contains("Label: $3000", game.Screen());
			game.Do("click ArrowR", "click #2", "wait 1", "click 5 Laps", "click Done", "wait 1");
			// Choosing 5 Laps without choosing a mode returns Forward with 5 Laps.
			Assert.Contains("Label: Dirt Speed . Forward . 5 Laps . Standard Skills", game.Screen());
		}
	}
}
