// The car, rim, camera and HUD prefabs the menus hand to GameManager and the track level instantiates.
// The cars get their driving parts from CarParts, the HUDs their scripts from CarParts and LevelBasinModes;
// rims are a renderer with a material.
using UnityEngine;

namespace Player
{
	public static class Prefabs
	{
		static string Q(bool lowQ) { return lowQ ? "LQ" : ""; }

		/// <summary>The player's shop car 0..3 (Mako 660, Dominator, Wedge GT, V8 Interceptor): ChooseCarGUI.pCarPrefabs(LQ).</summary>
		public static GameObject PlayerCar(int index, bool lowQ) { return Engine.Prefab(CarParts.AddPlayerDriving(Build.Obj("PlayerCar" + index + Q(lowQ)))); }

		/// <summary>Race opponent 0..2: ChooseCarGUI.aiCarPrefabs(LQ).</summary>
		public static GameObject AICar(int index, bool lowQ) { return Engine.Prefab(CarParts.AddAIDriving(Build.Obj("AICar" + index + Q(lowQ)))); }

		/// <summary>Interceptor mode cars: 0 the player's car, 1..3 the opponents (ChooseModeGUI.intCars(LQ)).</summary>
		public static GameObject InterceptorCar(int index, bool lowQ) { GameObject car = Build.Obj("InterceptorCar" + index + Q(lowQ)); return Engine.Prefab(index == 0 ? CarParts.AddPlayerDriving(car) : CarParts.AddAIDriving(car)); }

		/// <summary>The hot dog mode player car: ChooseModeGUI.jRabbit(LQ).</summary>
		public static GameObject HotDogCar(bool lowQ) { return Engine.Prefab(CarParts.AddPlayerDriving(Build.Obj("HotDogCar" + Q(lowQ)))); }

		/// <summary>Race rim 0..5 (A..F) fitted to the player's wheels: ChooseCarGUI.carRim(LQ).</summary>
		public static GameObject Rim(int index, bool lowQ) { return RimPrefab("Rim" + index, lowQ); }

		/// <summary>The rim of the hot dog and interceptor cars: ChooseModeGUI.intRim(LQ).</summary>
		public static GameObject InterceptorRim(bool lowQ) { return RimPrefab("InterceptorRim", lowQ); }

		/// <summary>A rim mesh; the low quality one switches itself to an unlit shader (LowQRimMat).</summary>
		static GameObject RimPrefab(string name, bool lowQ)
		{
			GameObject rim = Build.Obj(name + Q(lowQ));
			rim.Add<MeshRenderer>().sharedMaterial = Build.Mat("rim");
			if (lowQ) rim.Add<LowQRimMat>();
			return Engine.Prefab(rim);
		}

		/// <summary>The player camera: ChooseModeGUI.playerCam.</summary>
		public static GameObject PlayerCam() { return Engine.Prefab(CarParts.AddPlayerCam(Build.Obj("PlayerCam"))); }

		/// <summary>The HUD of mode 0..3 (race, hot dog, interceptor, free roam): ChooseModeGUI.playerHUDs.</summary>
		public static GameObject Hud(int mode) { GameObject hud = Build.Obj("HUD" + mode); return Engine.Prefab(mode == 0 ? CarParts.AddRaceHud(hud) : Levels.ModeHud(hud, mode)); }
	}
}
