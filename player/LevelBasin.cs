// Level 3 "BASIN": the flat ground, the shared effect objects the cars find by path, the race manager with its
// menus, timers, map, ragdolls and explosion rigs, and the 19 race tracks, all one generated layout: a circle
// of radius R round the origin with the finish gate at (R, 0, 0). The other modes' managers: LevelBasinModes.cs.
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Levels
	{
		public const float TrackRadius = 80f;
		const int WayPointCount = 12;
		/// <summary>Reverse tracks (the player and AI drive clockwise) and chicken tracks (only the AI does).</summary>
		static readonly int[] ReverseTracks = { 1, 4, 7, 11, 14 }, ChickenTracks = { 2, 5, 8, 12, 15 };

		/// <summary>Shared with the other modes' managers (LevelBasinModes.cs).</summary>
		static GameObject basinPlaceHolder;
		static GameObject[] basinRagDolls, basinExplosionRigs;

		static partial void BuildModeManagers();

		static partial void BuildBasinLevel()
		{
			BasinGround();
			Build.Obj("RewardFX").Add<ParticleEmitter>();
			Jump(new Vector3(TrackRadius - 6f, 0f, 130f), 125f, 35f);
			Build.Obj("Sun", (Transform)null, new Vector3(0f, 500f, 0f)).Add<Light>().gameObject.Add<LightQuality>();
			basinPlaceHolder = Build.Obj("PlaceHolder", (Transform)null, new Vector3(0f, -100f, 0f));
			basinRagDolls = Enumerable.Range(0, 2).Select(i => RagDoll("RagDoll" + i)).ToArray();
			basinExplosionRigs = Enumerable.Range(0, 3).Select(i => ExplosionRig("ExplosionRig" + i)).ToArray();

			GameObject rmGO = Build.Obj("RaceManager");
			Build.Audio(rmGO);
			RaceManager rm = Fill.Art(rmGO.Add<RaceManager>(), 7);
			rm.pauseRace = Fill.Art(rmGO.Add<PauseRace>());
			rm.endRace = Fill.Art(rmGO.Add<EndRace>());
			rm.cTrackGUI = Fill.Art(rmGO.Add<QuickChooseTrackGUI>(), 10);
			rm.timer = Fill.Art(rmGO.Add<RaceTimer>());
			rm.cTimer = Fill.Art(rmGO.Add<RaceTimerChicken>());
			rm.miniMap = RaceMap();
			rm.placeHolder = rm.currentTrack = basinPlaceHolder;
			rm.ragDolls = basinRagDolls;
			rm.explosionRigs = basinExplosionRigs;
			GameObject[] layouts = { Track(0), Track(ReverseTracks[0]), Track(ChickenTracks[0]) };
			rm.tracks = Enumerable.Range(0, 19).Select(i => layouts[ReverseTracks.Contains(i) ? 1 : ChickenTracks.Contains(i) ? 2 : 0]).ToArray();
			rm.startPoints = new Transform[3];
			rm.activeCars = new[] { basinPlaceHolder, basinPlaceHolder, basinPlaceHolder };
			GameObject check = Build.Obj("FullScreenCheck");
			Fill.Art(check.Add<FullScreenCheck>());
			BuildModeManagers();
		}

		/// <summary>The ground, and what the cars and HUDs find by path: tyre dust and smoke, skid marks, the map camera.</summary>
		static void BasinGround()
		{
			GameObject ground = CarParts.Box(null, "Terrain", new Vector3(0f, -5f, 0f), new Vector3(4200f, 10f, 4200f), false);
			ground.tag = "Ground";
			ground.Add<Terrain>();
			Fill.Art(ground.Add<QualityManager>());
			GameObject fx = Build.Obj("VehicleFX");
			foreach (string name in new[] { "DirtFX", "SmokeFX", "BitFX", "SparkFX" }) Build.Obj(name, fx).Add<ParticleEmitter>();
			Build.Obj("Skids").Add<Skidmarks>();
			GameObject mapCam = Build.Obj("MapCam", (Transform)null, new Vector3(0f, 600f, 0f));
			mapCam.Add<MiniMapRes>().mapCam = mapCam.Add<Camera>();
			// The basin's rim: a wall 60 high along each edge of the ground, so no car leaves it.
			for (int side = 0; side < 4; side++)
			{
				Vector3 along = side % 2 == 0 ? Vector3.right : Vector3.forward, across = side % 2 == 0 ? Vector3.forward : Vector3.right;
				float sign = side < 2 ? 1f : -1f;
				CarParts.Box(null, "Rim", across * (2110f * sign) + Vector3.up * 30f, along * 4240f + across * 20f + Vector3.up * 60f, false).tag = "SceneMesh";
			}
		}

		/// <summary>A jump off the track: an arc of track surface (boxes 5 degrees apart) rising northwards from the
		/// start to the given angle, straight ahead of the forward start; it throws a car for air control.</summary>
		static void Jump(Vector3 start, float radius, float degrees)
		{
			for (float a = 2.5f; a < degrees; a += 5f)
			{
				float r = a * Mathf.Deg2Rad;
				Vector3 center = start + new Vector3(0f, radius * (1f - Mathf.Cos(r)) - Mathf.Cos(r), radius * Mathf.Sin(r) + Mathf.Sin(r));
				GameObject part = CarParts.Box(null, "Jump", center, new Vector3(12f, 2f, radius * 5f * Mathf.Deg2Rad + 1f), false);
				part.transform.rotation = Quaternion.Euler(-a, 0f, 0f);
				part.tag = "SceneMesh";
			}
		}

		/// <summary>/MiniMap/MiniMapAI: the race map, with its blips and the pointers to them.</summary>
		static MiniMap RaceMap()
		{
			MiniMap map = Build.Obj("MiniMapAI", Build.Obj("MiniMap")).Add<MiniMap>();
			map.mapCam = GameObject.Find("/MapCam").transform;
			map.placeHolder = basinPlaceHolder.transform;
			map.pointersGO = Build.Obj("Pointers");
			Transform[] blips = new[] { "AIBlip1", "AIBlip2", "CPBlip" }.Select(n => Build.Obj(n, map.gameObject).transform).ToArray();
			GameObject[] pointers = blips.Select(b => Build.Obj(b.name + "Pointer", map.pointersGO)).ToArray();
			map.aiBlip1 = blips[0]; map.aiBlip2 = blips[1]; map.cpBlip = blips[2];
			map.aiPointer1 = pointers[0]; map.aiPointer2 = pointers[1]; map.cpPointer = pointers[2];
			return map;
		}

		static GameObject RagDoll(string name)
		{
			GameObject doll = Build.Obj(name);
			doll.Add<Rigidbody>(r => r.mass = 1000f);
			doll.Add<BoxCollider>(b => b.size = new Vector3(1.8f, 0.9f, 4.2f));
			doll.Add<Ragdoll>();
			return Engine.Prefab(doll);
		}

		static GameObject ExplosionRig(string name)
		{
			GameObject rig = Build.Obj(name);
			Build.Audio(rig, "explosion");
			rig.Add<ParticleEmitter>();
			Build.Obj("Debris", rig).Add<ParticleEmitter>();
			rig.Add<ExplosionFX>();
			rig.SetActiveRecursively(false);
			return rig;
		}

		/// <summary>The point of the circle at the angle (degrees, counter-clockwise from +X seen from above).</summary>
		static Vector3 OnCircle(float degrees, float radius, float y = 0f)
		{
			float a = degrees * Mathf.Deg2Rad;
			return new Vector3(radius * Mathf.Cos(a), y, radius * Mathf.Sin(a));
		}

		/// <summary>The rotation facing along the circle at the angle, counter-clockwise (dir 1) or clockwise (-1).</summary>
		static Quaternion Facing(float degrees, int dir) { return Quaternion.Euler(0f, -degrees + (dir < 0 ? 180f : 0f), 0f); }

		/// <summary>The track prefab for this index (forward, reverse or chicken: there the AI drive the other way).
		/// Waypoints (30 high, as RestartToTrack expects) face the forward way on every track, so the 180 degree
		/// reset turn of reverse tracks faces the way driven; their crimps (the AI line) lie 8 outside the centre
		/// line, the player's start and the pro markers 6 inside it. SP2 and SP3 start the AI behind the gate.</summary>
		static GameObject Track(int index)
		{
			int playerDir = ReverseTracks.Contains(index) ? -1 : 1, aiDir = ChickenTracks.Contains(index) ? -1 : playerDir;
			const float R = TrackRadius;
			GameObject root = Build.Obj("Track" + (playerDir < 0 ? "Reverse" : aiDir < 0 ? "Chicken" : "Forward"));
			TrackManager tm = Fill.Art(root.Add<TrackManager>());
			root.Add<BoxCollider>(b => { b.isTrigger = true; b.center = new Vector3(R, 0f, 0f); b.size = new Vector3(30f, 20f, 2f); });
			tm.halo1 = Build.Obj("Halo", root).transform;
			tm.borderMarkers = Mesh(root, "BorderMarkers");
			Mesh(root, "iRing");
			Mesh(root, "oRing");
			Build.Obj("SP1", root, new Vector3(R - 6f, 0.58f, -playerDir * 10f)).transform.rotation = Facing(0f, playerDir);
			Build.Obj("SP2", root, new Vector3(R + 6f, 0.58f, -aiDir * 18f)).transform.rotation = Facing(0f, aiDir);
			Build.Obj("SP3", root, new Vector3(R + 11f, 0.58f, -aiDir * 18f)).transform.rotation = Facing(0f, aiDir);

			WayPoint[] wps = Enumerable.Range(0, WayPointCount).Select(k =>
			{
				float deg = aiDir * (15f + 360f / WayPointCount * k);
				GameObject go = CarParts.Box(root, "WayPoint" + k, OnCircle(deg, R), new Vector3(30f, 30f, 4f), true);
				go.transform.rotation = Facing(deg, 1);
				WayPoint wp = go.Add<WayPoint>();
				wp.crimp = Build.Obj("Crimp", go, new Vector3(8f, 0f, 0f)).transform;
				wp.spawnPoint = wp.spawnPointAI = k % 2 == 0;
				return wp;
			}).ToArray();
			for (int k = 0; k < wps.Length; k++) wps[k].next = wps[(k + 1) % wps.Length];
			tm.startWP = wps[0];
			Fork(root, wps, 3, aiDir);

			tm.checkPoints = new[] { 90f, 180f, 270f }.Select((deg, i) =>
			{
				GameObject go = CarParts.Box(root, "CheckPoint" + (i + 1), OnCircle(playerDir * deg, R), new Vector3(30f, 20f, 2f), true);
				go.transform.rotation = Facing(playerDir * deg, 1);
				CheckPoint cp = go.Add<CheckPoint>();
				cp.cpNumber = i + 1;
				cp.halo1 = Mesh(go, "Halo").transform;
				return go.transform;
			}).ToArray();
			tm.proMarkers = new[] { 45f, 135f, 225f, 315f }.Select((deg, i) =>
			{
				GameObject go = CarParts.Box(root, "ProMarker" + i, OnCircle(playerDir * deg, R - 6f, 1f), new Vector3(6f, 6f, 6f), true);
				go.Add<ProMarker>();
				Mesh(go, "Icon").gameObject.Add<ProMarkerIcon>();
				return go;
			}).ToArray();
			return Engine.Prefab(root);
		}

		/// <summary>A fork after waypoint k: a branch of two waypoints on a wider line that rejoins the loop at
		/// k + 1 (its trigger widened to reach the branch line), and the switch before k that sends the AI cars down either.</summary>
		static void Fork(GameObject root, WayPoint[] wps, int k, int aiDir)
		{
			WayPoint[] branch = new[] { 10f, 20f }.Select((step, i) =>
			{
				float deg = aiDir * (15f + 360f / WayPointCount * k + step);
				GameObject go = CarParts.Box(root, "ForkWayPoint" + i, OnCircle(deg, TrackRadius + 6f), new Vector3(42f, 30f, 4f), true);
				go.transform.rotation = Facing(deg, 1);
				WayPoint wp = go.Add<WayPoint>();
				wp.crimp = Build.Obj("Crimp", go, new Vector3(16f, 0f, 0f)).transform;
				wp.spawnPoint = wp.spawnPointAI = false;
				return wp;
			}).ToArray();
			branch[0].next = branch[1];
			branch[1].next = wps[k + 1];
			((BoxCollider)wps[k + 1].collider).size = new Vector3(60f, 30f, 4f);
			float at = aiDir * (360f / WayPointCount * k + 5f);
			GameObject trigger = CarParts.Box(root, "WayPointSwitch", OnCircle(at, TrackRadius), new Vector3(40f, 20f, 4f), true);
			trigger.transform.rotation = Facing(at, 1);
			WayPointSwitch fork = trigger.Add<WayPointSwitch>();
			fork.endWP = wps[k];
			fork.nextWP = new[] { wps[k + 1], branch[0] };
		}

		static Renderer Mesh(GameObject parent, string name) { return Build.Obj(name, parent).Add<MeshRenderer>(); }
	}
}
