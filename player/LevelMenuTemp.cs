// Level 2 ("MenuTemp"): the SetupStager and its three stages (mode, track, car shop), as the scripts reach them.
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Levels
	{
		/// <summary>
		/// Every stage holds stager, the component on the root. The stages array at the end lists
		/// the three children in the order of their name prefixes.
		/// </summary>
		static partial void BuildMenuTempLevel()
		{
			GameObject root = Build.Obj("SetupStager");
			Build.Audio(root);
			// Blank art arrays here get 5 entries. mirrorPlane is a GameObject, which Fill.Art
			// never fills, so it is set by hand.
			SetupStager stager = Fill.Art(root.Add<SetupStager>(), 5);
			stager.mirrorPlane = Build.Obj("MirrorPlane");

			GameObject modeStage = Build.Obj("0_ChooseMode", root);
			ChooseModeGUI mode = modeStage.Add<ChooseModeGUI>();
			mode.stager = stager;
			mode.modeTXs = TexsNamed("Race", "Hot Dog", "Interceptor", "Free Roam");
			mode.playerCam = Prefabs.PlayerCam();
			// Prefabs.Hud is passed as a method group, giving one HUD for each index from 0 to 3.
			mode.playerHUDs = Enumerable.Range(0, 4).Select(Prefabs.Hud).ToArray();
			// The full and LQ arrays are built from the same indexes, so entry i of each is the
			// same car in both qualities.
			mode.intCars = Enumerable.Range(0, 4).Select(i => Prefabs.InterceptorCar(i, false)).ToArray();
			mode.intCarsLQ = Enumerable.Range(0, 4).Select(i => Prefabs.InterceptorCar(i, true)).ToArray();
			mode.intRim = Prefabs.InterceptorRim(false);
			mode.intRimLQ = Prefabs.InterceptorRim(true);
			mode.jRabbit = Prefabs.HotDogCar(false);
			mode.jRabbitLQ = Prefabs.HotDogCar(true);
			// Filled last, so only fields still empty after the assignments above get
			// placeholders, with 12-entry arrays.
			Fill.Art(mode);

			GameObject trackStage = Build.Obj("1_ChooseTrack", root);
			ChooseTrackGUI track = Fill.Art(trackStage.Add<ChooseTrackGUI>(), 10);
			track.stager = stager;

			GameObject carStage = Build.Obj("2_ChooseCar", root);
			ChooseCarGUI car = carStage.Add<ChooseCarGUI>();
			car.stager = stager;
			// The car holder sits at the scene root, not under a stage, and the four showroom cars
			// are its children.
			car.carHolder = Build.Obj("CarHolder").transform;
			car.cars = Enumerable.Range(0, 4).Select(i => Build.Obj("ShowroomCar" + i, car.carHolder)).ToArray();
			// There is one body renderer per showroom car, in the same order. The cast makes the
			// element type Renderer.
			car.carBody = car.cars.Select(c => (Renderer)Build.Obj("Body", c).Add<MeshRenderer>()).ToArray();
			car.baseColors = TexsNamed(Enumerable.Range(0, 8).Select(i => "Color " + i).ToArray());
			car.colorMaterial = Build.Mats("colorMaterial", 8);
			car.rims = Enumerable.Range(0, 6).Select(i => Engine.Prefab(Build.Obj("RimPreview" + i))).ToArray();
			car.rimTXs = TexsNamed("Rim A", "Rim B", "Rim C", "Rim D", "Rim E", "Rim F");
			car.carRim = Enumerable.Range(0, 6).Select(i => Prefabs.Rim(i, false)).ToArray();
			car.carRimLQ = Enumerable.Range(0, 6).Select(i => Prefabs.Rim(i, true)).ToArray();
			// These three points have no parent, so their positions are world positions: left,
			// front and right are 6 apart along x at one height and depth.
			car.frontPos = Build.Obj("FrontPos", (Transform)null, new Vector3(-6f, 1.9f, -6.6f)).transform;
			car.leftPos = Build.Obj("LeftPos", (Transform)null, new Vector3(-12f, 1.9f, -6.6f)).transform;
			car.rightPos = Build.Obj("RightPos", (Transform)null, new Vector3(0f, 1.9f, -6.6f)).transform;
			car.pCarPrefabs = Enumerable.Range(0, 4).Select(i => Prefabs.PlayerCar(i, false)).ToArray();
			car.pCarPrefabsLQ = Enumerable.Range(0, 4).Select(i => Prefabs.PlayerCar(i, true)).ToArray();
			car.aiCarPrefabs = Enumerable.Range(0, 3).Select(i => Prefabs.AICar(i, false)).ToArray();
			car.aiCarPrefabsLQ = Enumerable.Range(0, 3).Select(i => Prefabs.AICar(i, true)).ToArray();
			Fill.Art(car);

			stager.stages = new[] { modeStage, trackStage, carStage };
		}

		/// <summary>Blank textures with these names (a texture-only button is clicked by its texture's name).</summary>
		static Texture[] TexsNamed(params string[] names) { return names.Select(n => (Texture)Build.Tex(n)).ToArray(); }
	}
}
