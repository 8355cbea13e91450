// Level "BASIN": the hot dog, interceptor and free roam managers, on one plain generated layout round the
// middle of the flat ground (marker points and secrets on rings, the interceptor legs on one big loop).
// Each manager holds its menus, timer and parts as children, so they go with it in the other modes.
using System;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Levels
	{
		static readonly Vector3 Middle = new Vector3(1024f, 0f, 1024f);
		const int LegCount = 48;
		const float LegRadius = 800f, LegStep = 360f / LegCount;

		static partial void BuildModeManagers()
		{
			MiniMapOther markerMap = MarkerMap();
			BuildHotDog(markerMap);
			BuildInterceptor();
			BuildFreeRoam(markerMap);
		}

		/// <summary>A point on a ring round the middle, `height` over the ground found below it.</summary>
		static Vector3 Ring(float radius, float degrees, float height = 1f)
		{
			Vector3 p = Middle + Quaternion.Euler(0f, degrees, 0f) * new Vector3(0f, 0f, radius);
			p.y = (Physics.Raycast(new Vector3(p.x, 600f, p.z), Vector3.down, out RaycastHit hit) ? hit.point.y : 0f) + height;
			return p;
		}

		/// <summary>An object at a ring point, facing along the ring (the way the interceptor AI drives).</summary>
		static GameObject At(string name, GameObject parent, float radius, float degrees, float height = 1f)
		{
			GameObject go = Build.Obj(name, parent);
			go.transform.position = Ring(radius, degrees, height);
			go.transform.rotation = Quaternion.Euler(0f, degrees + 90f, 0f);
			return go;
		}

		/// <summary>A menu or timer on its own child (the manager's messages to it must reach it alone).</summary>
		static T Part<T>(GameObject manager) where T : Component { return Fill.Art(Build.Obj(typeof(T).Name, manager).Add<T>()); }

		static GameObject Trigger(GameObject go, Vector3 size) { go.Add<BoxCollider>(c => { c.isTrigger = true; c.size = size; }); return go; }

		static Transform[] Points(int count, Func<int, GameObject> place) { return Enumerable.Range(0, count).Select(i => place(i).transform).ToArray(); }

		/// <summary>The HUD of hot dog (1), interceptor (2) or free roam (3): its script with the needles and background.</summary>
		public static GameObject ModeHud(GameObject hud, int mode)
		{
			Fill.Art((Component)hud.AddComponent(new[] { typeof(HotDogHUD), typeof(InterceptorHUD), typeof(FreeRoamHUD) }[mode - 1]));
			Fill.Art(hud.Add<NeedleKPM2>());
			Fill.Art(hud.Add<NeedleRPM2>());
			Fill.Art(hud.Add<PlayerHUDbk>());
			return hud;
		}

		/// <summary>The marker minimap of hot dog and free roam: blips, and pointers turning towards them.</summary>
		static MiniMapOther MarkerMap()
		{
			GameObject go = Build.Obj("MiniMapOther", (Transform)null, new Vector3(0f, 550f, 0f));
			MiniMapOther map = go.Add<MiniMapOther>();
			map.mapCam = GameObject.Find("/MapCam").transform;
			map.placeHolder = basinPlaceHolder.transform;
			map.pointersGO = Build.Obj("MarkerPointers");
			(map.greenMarkerBlips, map.greenPointers) = Blips(map, "Green", 12);
			(map.yellowMarkerBlips, map.yellowPointers) = Blips(map, "Yellow", 8);
			(map.redMarkerBlips, map.redPointers) = Blips(map, "Red", 6);
			return map;
		}

		static (Transform[], GameObject[]) Blips(MiniMapOther map, string colour, int count)
		{
			Transform[] blips = Points(count, i => Build.Obj(colour + "Blip" + i, map.gameObject));
			GameObject[] pointers = blips.Select((blip, i) =>
			{
				GameObject p = Build.Obj(colour + "Pointer" + i, map.pointersGO);
				blip.gameObject.Add<Blips>().pointer = p.Add<Pointers>(x => x.blip = blip);
				return p;
			}).ToArray();
			return (blips, pointers);
		}

		static void BuildHotDog(MiniMapOther markerMap)
		{
			GameObject go = Build.Obj("HotDogManager");
			Build.Audio(go);
			HotDogManager m = go.Add<HotDogManager>();
			m.miniMap = markerMap;
			m.timer = Part<HotDogTimer>(go);
			m.pauseMenu = Part<PauseHotDog>(go);
			m.endMenu = Part<EndMenuHotDog>(go);
			Fill.Art(m, 2);
			m.placeHolder = basinPlaceHolder;
			m.startPoint = At("StartPoint", go, 0f, 0f, 0.6f).transform;
			m.smallMarker = MarkerPrefabs(1);
			m.mediumMarker = MarkerPrefabs(2);
			m.largeMarker = MarkerPrefabs(3);
			m.mediumMarkerPoints = Enumerable.Range(0, 50).Select(i => Ring(400f, i * 7.2f, 1.6f)).ToArray();
			m.largeMarkerPoints = Enumerable.Range(0, 50).Select(i => Ring(650f, i * 7.2f + 3.6f, 1.6f)).ToArray();
			m.smallMarkers = new GameObject[markerMap.greenMarkerBlips.Length];
			m.mediumMarkers = new GameObject[markerMap.yellowMarkerBlips.Length];
			m.largeMarkers = new GameObject[markerMap.redMarkerBlips.Length];
		}

		/// <summary>The high and low quality prefabs of a marker type (1 small, 2 medium, 3 large).</summary>
		static GameObject[] MarkerPrefabs(int type)
		{
			return new[] { "", "LQ" }.Select(q =>
			{
				GameObject marker = Trigger(Build.Obj("Marker" + type + q), Vector3.one * (4f + 2f * type));
				marker.Add<HotDogMarker>().markerType = type;
				return Engine.Prefab(marker);
			}).ToArray();
		}

		static void BuildInterceptor()
		{
			GameObject go = Build.Obj("InterceptorManager");
			Build.Audio(go, "interceptorSFX");
			InterceptorManager m = go.Add<InterceptorManager>();
			m.miniMap = GameObject.Find("/MiniMap/MiniMapAI").GetComponent<MiniMap>();
			m.timer = Part<InterceptorTimer>(go);
			m.pauseMenu = Part<PauseInterceptor>(go);
			m.endMenu = Part<EndMenuInterceptor>(go);
			m.placeHolder = basinPlaceHolder;
			m.tracks = Build.Obj("Legs", go);
			m.legs = Enumerable.Range(0, LegCount).Select(n => Leg(m.tracks, n)).ToArray();
			// Player at 0; AI pairs 1/2, 4/5, 7/8, 10/11, 13/14 at the start of legs 0, 19, 29, 24, 47.
			int[] startLegs = { 0, 19, 29, 24, 47 };
			m.startPoints = new[] { At("StartPoint0", go, LegRadius - 30f, -3f, 0.6f).transform }
				.Concat(Points(14, i => At("StartPoint" + (i + 1), go, LegRadius + (i % 3 - 0.5f) * 12f, startLegs[i / 3] * LegStep - 1.5f, 0.6f))).ToArray();
			m.aiCarPrefabs = new GameObject[3];
			m.carAI2 = 1; // the first rounds' opponents are prefabs 0 and 1, as after a restart
			m.activeCars = new GameObject[3];
			m.pointer = Enumerable.Range(1, 2).Select(i => { GameObject b = Build.Obj("BeaconAI" + i, go); Build.Picture(b, "beacon"); return b.Add<BeaconAI>(); }).ToArray();
			m.explosionRigs = basinExplosionRigs;
			m.ragDolls = basinRagDolls;
		}

		/// <summary>Leg n of the loop: two waypoints, its LegSelect gate by the first and its LegEnd gate where the next leg begins.</summary>
		static GameObject Leg(GameObject tracks, int n)
		{
			float a = n * LegStep;
			GameObject leg = Build.Obj("Leg" + n, tracks);
			LegCTRL c = leg.Add<LegCTRL>();
			c.thisLeg = n;
			c.nextLegs = new[] { (n + 1) % LegCount };
			WayPoint[] wps = new[] { 0.25f, 0.75f }.Select((f, i) =>
			{
				GameObject wp = Trigger(At("WP" + i, leg, LegRadius, a + f * LegStep), new Vector3(40f, 30f, 20f));
				WayPoint w = wp.Add<WayPoint>();
				w.crimp = Build.Obj("Crimp", wp).transform;
				return w;
			}).ToArray();
			c.startWP = wps[0];
			c.endWP = wps[1];
			c.startWP.next = c.endWP;
			c.endWP.next = c.startWP;
			Trigger(At("LegSelect", leg, LegRadius, a + 0.25f * LegStep), new Vector3(60f, 30f, 4f)).Add<LegSelect>().legC = c;
			Trigger(At("LegEnd", leg, LegRadius, a + LegStep), new Vector3(60f, 30f, 4f)).Add<LegEnd>().legC = c;
			// Every eighth leg gives the AI cars passing its middle a short engine boost.
			if (n % 8 == 4) Trigger(At("EngineMod", leg, LegRadius, a + 0.5f * LegStep), new Vector3(60f, 30f, 4f)).Add<EngineModAI>().modTime = 3f;
			return leg;
		}

		static void BuildFreeRoam(MiniMapOther markerMap)
		{
			GameObject go = Build.Obj("FreeRoamManager");
			FreeRoamManager m = go.Add<FreeRoamManager>();
			m.miniMap = markerMap;
			m.pauseMenu = Part<PauseFreeRoam>(go);
			m.placeHolder = basinPlaceHolder;
			m.startPoints = Points(4, i => At("StartPoint" + i, go, 30f, i * 90f, 0.6f));
			ParticleEmitter bits = Engine.Prefab(Build.Obj("SmallBits")).Add<ParticleEmitter>();
			m.secrets = Enumerable.Range(0, 20).Select(i =>
			{
				GameObject secret = Trigger(At("Secret" + i, go, 150f + 30f * i, i * 137.5f, 1.6f), Vector3.one * 4f);
				secret.Add<Secrets>(s => { s.secretNum = i; s.smallBits = bits; });
				return secret;
			}).ToArray();
		}
	}
}
