// The test levels of the developer tools, after the four game levels: each is set up as a level author
// would drop the tool into a scene, from the game levels' own builders, with blank placeholder art.
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Levels
	{
		static void RegisterTestLevels()
		{
			Engine.RegisterLevel(4, "TestRace", BuildTestRace);
			Engine.RegisterLevel(5, "TestCar", () => BuildTestCar(false));
			Engine.RegisterLevel(6, "TestCarSolo", () => BuildTestCar(true));
			Engine.RegisterLevel(7, "TestMesh", BuildTestMesh);
			Engine.RegisterLevel(8, "DeleteAllPrefs", () => Build.Obj("DeleteAllPrefs").Add<DeleteAllPrefs>());
			Engine.RegisterLevel(9, "TestChooseTrack", BuildTestChooseTrack);
		}

		/// <summary>Level 0 with GM's race fields filled (first car and rim, AI cars, camera, HUD, the free track),
		/// Testing_Race with a frame-rate text kept across the load, and T_AddMoney on GM.</summary>
		static void BuildTestRace()
		{
			BuildBootLevel();
			GameManager gm = GameObject.Find("GM").GetComponent<GameManager>();
			gm.gameObject.Add<T_AddMoney>();
			gm.pCar = Prefabs.PlayerCar(0, false);
			gm.pCarRim = Prefabs.Rim(0, false);
			gm.aiCars = Prefabs.AICar(0, false);
			gm.aiCarsAlt = Prefabs.AICar(1, false);
			gm.playerCam = Prefabs.PlayerCam();
			gm.playerHUD = Prefabs.Hud(0);
			gm.trackName = "Easy Does It";
			gm.lapCount = 1;
			gm.currentPurse = 400;
			GameObject testing = Build.Obj("Testing");
			testing.Add<Testing_Race>();
			Build.Text(Build.Obj("FPS", testing)).gameObject.Add<FPSGUI>();
		}

		/// <summary>A prefab placed in the scene under its own name, at a point's place (or the origin).</summary>
		static GameObject Place(GameObject prefab, Transform at = null)
		{
			GameObject go = (GameObject)Object.Instantiate(prefab, at == null ? Vector3.zero : at.position, at == null ? Quaternion.identity : at.rotation);
			go.name = prefab.name;
			return go;
		}

		/// <summary>GM, the ground and the first track, cars on its start points, a rim, the race HUD, the player
		/// camera and its holders, and cartester (two AI cars, chicken run, interceptor wait) or CarTesterSolo.</summary>
		static void BuildTestCar(bool solo)
		{
			GameManager gm = BuildGM();
			BasinGround();
			GameObject track = Place(Track(0));
			GameObject car = Place(Prefabs.PlayerCar(0, false), track.transform.Find("SP1"));
			GameObject rim = Prefabs.Rim(0, false);
			GameObject hud = Place(Prefabs.Hud(0));
			GameObject cam = Place(Prefabs.PlayerCam(), car.transform);
			GameObject holder = Place(gm.followCamHolder, car.transform);
			FollowHolder follow = holder.GetComponent<FollowHolder>(); // the camera is set in the inspector: InitHolder is sent first
			(follow.playerCam, follow.playerCamT) = (cam.GetComponent<Camera>(), cam.transform);
			if (solo)
			{
				Build.Obj("CarTesterSolo").Add<CarTesterSolo>(t => { t.car = car; t.rim = rim; t.hud = hud; t.pCam = cam; t.pCamHolder = holder; t.HUD = true; });
				return;
			}
			GameObject[] ai = new[] { "SP2", "SP3" }.Select((sp, i) => Place(Prefabs.AICar(i, false), track.transform.Find(sp))).ToArray();
			GameObject holderAI = Build.Obj("FollowCamHolderAI");
			holderAI.Add<FollowHolderAI>();
			Build.Obj("CarTester").Add<cartester>(t =>
			{
				t.car = car; t.aIcar = ai[0]; t.aIcar2 = ai[1]; t.rim = rim; t.hud = hud;
				t.pCam = cam; t.pCamHolder = holder; t.pCamHolderAI = holderAI;
				t.useAll = t.chickenRun = t.interceptor = true;
			});
		}

		/// <summary>A placeholder mesh: a square of two triangles, size wide, with normals and UVs.</summary>
		static Mesh Square(float size)
		{
			return new Mesh
			{
				vertices = new[] { new Vector3(0f, 0f, 0f), new Vector3(size, 0f, 0f), new Vector3(size, 0f, size), new Vector3(0f, 0f, size) },
				normals = Enumerable.Repeat(Vector3.up, 4).ToArray(),
				uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(0f, 1f) },
				triangles = new[] { 0, 2, 1, 0, 3, 2 }
			};
		}

		/// <summary>MeshCombineNew on an object off the origin that holds a placeholder mesh of its own (replaced by
		/// the merge), over three children with placeholder meshes; and BorderMarkers, the mesh the combiner writes
		/// out as an OBJ file.</summary>
		static void BuildTestMesh()
		{
			GameObject combined = Build.Obj("Combined", (Transform)null, new Vector3(10f, 0f, 5f));
			combined.Add<MeshFilter>().sharedMesh = Square(1f);
			combined.Add<MeshRenderer>();
			for (int i = 0; i < 3; i++)
			{
				GameObject part = Build.Obj("Part" + i, combined, new Vector3(2f * i, 0f, 0f));
				part.Add<MeshFilter>().sharedMesh = Square(1f);
				part.Add<MeshRenderer>().sharedMaterial = Build.Mat("part");
			}
			combined.Add<MeshCombineNew>();
			Build.Obj("BorderMarkers").Add<MeshFilter>().sharedMesh = Square(4f);
		}

		/// <summary>GM, and the older track chooser with its options window on one object.</summary>
		static void BuildTestChooseTrack()
		{
			BuildGM();
			GameObject chooser = Build.Obj("ChooseTrack");
			Fill.Art(chooser.Add<TrackOptions>());
			Fill.Art(chooser.Add<ChooseTrack>(), 6);
		}
	}
}
