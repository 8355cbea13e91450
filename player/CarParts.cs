// The driving parts of the car prefabs (player and AI), the player camera, the race HUD and the follow-camera
// holder, as the car scripts reach them. The car body is a 1.8 x 0.9 x 4.2 box above four wheel rays; at rest on the suspension the root sits 0.58 above the ground.
using UnityEngine;

namespace Player
{
	public static class CarParts
	{
		/// <summary>
		/// Entries pair by index with WheelNames: 0 and 1 are the front wheels (z +1.3) and odd
		/// indices are the right side (x +0.8). AddPlayerDriving and AddAIDriving depend on this
		/// order for steerable and rightWheel.
		/// </summary>
		static readonly Vector3[] WheelSpots = { new Vector3(-0.8f, -0.3f, 1.3f), new Vector3(0.8f, -0.3f, 1.3f), new Vector3(-0.8f, -0.3f, -1.3f), new Vector3(0.8f, -0.3f, -1.3f) };
		static readonly string[] WheelNames = { "WheelFL", "WheelFR", "WheelBL", "WheelBR" };

		/// <summary>A child with a box collider (centre and size in its own space).</summary>
		public static GameObject Box(GameObject parent, string name, Vector3 position, Vector3 size, bool trigger, Vector3 center = default(Vector3))
		{
			// Position, center and size are all in the new child's space; callers that need the
			// collider cast go.collider back to BoxCollider.
			GameObject go = Build.Obj(name, parent, position);
			go.Add<BoxCollider>(b => { b.center = center; b.size = size; b.isTrigger = trigger; });
			return go;
		}

		static Renderer Mesh(GameObject parent, string name) { return Build.Obj(name, parent).Add<MeshRenderer>(); }

		/// <summary>The parts both car kinds share: body, rigidbody, suspension rig with wheels, down trigger.</summary>
		static Transform Chassis(GameObject car, out BoxCollider downTrigger)
		{
			// Chassis only creates parts; each Add*Driving wires the returned rig and the down
			// trigger into its own car script.
			car.tag = "Vehicles";
			car.layer = Physics.IgnoreRaycastLayer; // the wheel rays of cars passing through each other miss the body
			car.Add<Rigidbody>(r => r.mass = 1000f);
			// The shadow tracks the car's transform from 3 units above it.
			Build.Obj("BlobShadow", car).Add<BlobShadowMover>(m => { m.target = car.transform; m.targetOffset = Vector3.up * 3f; });
			// The body box is centred 0.25 up, so it spans -0.2 to 0.7 in car space; with the root
			// 0.58 over the ground at rest, its underside sits 0.38 clear.
			car.Add<BoxCollider>(b => { b.center = new Vector3(0f, 0.25f, 0f); b.size = new Vector3(1.8f, 0.9f, 4.2f); });
			Transform rig = Build.Obj("SuspensionRig", car).transform;
			// Each wheel is created under the rig under the name in WheelNames, so rig.Find can
			// look it up later, and gets a child named "Graphic".
			for (int i = 0; i < 4; i++) Build.Obj("Graphic", Build.Obj(WheelNames[i], rig, WheelSpots[i]));
			// The box spans -0.5 to 0 in car space, inside the body's footprint; at rest its
			// bottom is 0.08 above the ground.
			downTrigger = (BoxCollider)Box(car, "DownTrigger", Vector3.zero, new Vector3(1.6f, 0.5f, 3.6f), true, new Vector3(0f, -0.25f, 0f)).collider;
			return rig;
		}

		public static GameObject AddPlayerDriving(GameObject car)
		{
			Transform rig = Chassis(car, out BoxCollider down);
			// This adds three audio sources, carSFX0 to carSFX2.
			for (int i = 0; i < 3; i++) Build.Audio(car, "carSFX" + i);
			CarP carP = Fill.Art(car.Add<CarP>());
			carP.suspensionRig = rig;
			carP.downTrigger = down;
			// The lookup depends on Chassis having made "BlobShadow" a direct child under exactly
			// that name.
			carP.blobShadow = car.transform.Find("BlobShadow").gameObject;
			carP.brakeGO = Mesh(car, "BrakeLights");
			carP.carBody = Mesh(car, "Body");
			carP.tireFX = new Transform[2];
			carP.airPhysic = new PhysicMaterial { name = "air" };
			carP.groundPhysic = new PhysicMaterial { name = "ground" };
			car.Add<CarCheckPoint>();
			RestartToTrack restart = car.Add<RestartToTrack>();
			car.Add<SmallBitsP>().carScript = carP;
			car.Add<PlayerNoCollide>();

			// z -2.1 is half the body length, so the turbo sits on the rear face.
			GameObject turboGO = Build.Obj("Turbo", car, new Vector3(0f, 0f, -2.1f));
			Build.Audio(turboGO, "boost");
			TurboP turbo = turboGO.Add<TurboP>();
			turbo.carScript = carP;
			turbo.exhaust = turboGO.Add<ParticleEmitter>();
			turbo.exhaustLT = turboGO.Add<Light>();
			// One TurboP instance is shared by the car script and RestartToTrack.
			carP.turbo = restart.turbo = turbo;

			// All four wheels share this one point, 0.3 below the root at wheel-spot height.
			Transform dfPos = Build.Obj("DFPos", car, new Vector3(0f, -0.3f, 0f)).transform;
			for (int i = 0; i < 4; i++)
			{
				WheelP wheel = rig.Find(WheelNames[i]).gameObject.Add<WheelP>();
				wheel.carScript = carP;
				wheel.dfPos = dfPos;
				wheel.steerable = i < 2;
				wheel.rightWheel = i % 2 == 1;
			}
			down.gameObject.Add<DownTriggerP>().carScript = carP;
			Build.Obj("GroundState", car, new Vector3(0f, -0.3f, 0f)).Add<GroundStateP>().carScript = carP;
			// Both triggers get the same box, 0.2 larger than the body on every side, and each has
			// its own audio source.
			foreach (string name in new[] { "CollisionTriggerRace", "CollisionTrigger" })
			{
				GameObject trig = Box(car, name, Vector3.zero, new Vector3(2.2f, 1.1f, 4.6f), true, new Vector3(0f, 0.25f, 0f));
				Build.Audio(trig);
				if (name == "CollisionTrigger") Fill.Art(trig.Add<CollisionTriggerP>(), 3).carScript = carP;
				else Fill.Art(trig.Add<CollisionTriggerRaceP>(), 3).carScript = carP;
			}
			ResetCarLocal local = Build.Obj("ResetCarLocal", car, new Vector3(0.8f, 0f, 0f)).Add<ResetCarLocal>();
			local.carScript = carP;
			local.car = car.rigidbody;
			// This thin slab spans -0.5 to -0.4 in car space, just under the body.
			GameObject susp = Box(car, "SuspensionTrigger", new Vector3(0f, -0.45f, 0f), new Vector3(1.6f, 0.1f, 3.6f), true);
			Build.Audio(susp, "landing");
			susp.Add<SuspensionTriggerP>();
			// The holder sits 0.3 past the nose (half-length 2.1) and is turned 180 degrees so it
			// faces backwards.
			Build.Obj("RevCamHolder", car, new Vector3(0f, 1.2f, 2.4f)).transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			Build.Obj("FPCamHolder", car, new Vector3(0f, 0.9f, 0.3f));
			return car;
		}

		/// <summary>
		/// The AI car uses one engine audio source instead of three; its wheels get only steerable,
		/// with no dfPos or rightWheel.
		/// </summary>
		public static GameObject AddAIDriving(GameObject car)
		{
			Transform rig = Chassis(car, out BoxCollider down);
			CarAI1 ai = Fill.Art(car.Add<CarAI1>());
			ai.engineSFX = Build.Audio(car, "engine");
			ai.suspensionRig = rig;
			ai.downTrigger = down;
			ai.blobShadow = car.transform.Find("BlobShadow").gameObject;
			ai.brakeGO = Mesh(car, "BrakeLights");
			ai.carBody = Mesh(car, "Body");
			ai.tireFX = new Transform[2];
			ai.airPhysic = new PhysicMaterial { name = "air" };
			ai.groundPhysic = new PhysicMaterial { name = "ground" };
			ai.brakeMod = 1f;
			car.Add<CarCheckPointAI>();
			for (int i = 0; i < 4; i++)
			{
				WheelAI1 wheel = rig.Find(WheelNames[i]).gameObject.Add<WheelAI1>();
				wheel.carScript = ai;
				wheel.steerable = i < 2;
			}
			down.gameObject.Add<DownTriggerAI>().carScript = ai;
			Build.Obj("GroundState", car, new Vector3(0f, -0.3f, 0f)).Add<GroundStateAI>().carScript = ai;
			// Both AI collision scripts share this single trigger and its one audio source.
			ai.hitTrig = Box(car, "HitTrig", Vector3.zero, new Vector3(2.2f, 1.1f, 4.6f), true, new Vector3(0f, 0.25f, 0f));
			Build.Audio(ai.hitTrig);
			Fill.Art(ai.hitTrig.Add<CollisionTriggerAI>(), 3).carScript = ai;
			Fill.Art(ai.hitTrig.Add<CollTrigInterceptorAI>(), 3).carScript = ai;
			return car;
		}

		/// <summary>The player camera: Camera.main with ShakeCam, and a reverse camera shown while RevCam is held.</summary>
		public static GameObject AddPlayerCam(GameObject cam)
		{
			// The MainCamera tag is what makes Unity's Camera.main return this camera.
			cam.tag = "MainCamera";
			cam.Add<Camera>();
			cam.Add<AudioListener>();
			cam.Add<ShakeCam>();
			// The reverse camera is a child of the main camera, so it follows the main camera's
			// transform.
			GameObject rev = Build.Obj("ReverseCam", cam);
			rev.Add<Camera>();
			rev.Add<ReverseCam>();
			return cam;
		}

		/// <summary>The race HUD (mode 0): PlayerHUD with its needles and background on the same object.</summary>
		public static GameObject AddRaceHud(GameObject hud)
		{
			Fill.Art(hud.Add<PlayerHUD>());
			Fill.Art(hud.Add<NeedleKPM2>());
			Fill.Art(hud.Add<NeedleRPM2>());
			Fill.Art(hud.Add<PlayerHUDbk>());
			return hud;
		}

		public static void AddFollowHolder(GameObject holder) { holder.Add<FollowHolder>(); }
	}
}
