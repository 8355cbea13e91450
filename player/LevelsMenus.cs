// Levels 0 (boot: GM, PPL, splash and login) and 1 ("MainMenu"), as the scripts reach them.
using UnityEngine;

namespace Player
{
	public static partial class Levels
	{
		static partial void BuildBootLevel()
		{
			// GM is built first and keeps that name, which BuildTestRace looks up with
			// GameObject.Find after calling this method.
			BuildGM();
			Build.Obj("PPL").Add<PPL>();

			GameObject stager = Build.Obj("SplashStager");
			Build.Audio(stager, "intro");
			SplashStager splash = stager.Add<SplashStager>();
			// The intro clip's audio source, the splash script and SetMusic share one object.
			stager.Add<SetMusic>();
			GameObject brilara = Build.Obj("BrilaraSplash");
			Build.Picture(brilara, "brilaraSplash");
			splash.hScript = brilara.Add<BrilaraSplash>();
			GameObject logo = Build.Obj("JALRINIXLogo");
			splash.jalrinixLogo = Build.Picture(logo, "jalrinixLogo");
			splash.jalrinixScript = logo.Add<JALRINIXSplash>();
			splash.skidA = Build.Picture(Build.Obj("SkidA"), "skidA");
			splash.skidB = Build.Picture(Build.Obj("SkidB"), "skidB");
			splash.car = Build.Picture(Build.Obj("Car"), "car");
			GameObject smoke = Build.Obj("Smoke");
			splash.smoke = smoke.Add<ParticleEmitter>();
			splash.smokeRen = smoke.Add<ParticleRenderer>();
			GameObject smoke2 = Build.Obj("Smoke2");
			splash.smoke2 = smoke2.Add<ParticleEmitter>();
			splash.smokeRen2 = smoke2.Add<ParticleRenderer>();
			splash.loginGUI = Fill.Art(Build.Obj("LoginGUI").Add<LoginGUI>());
		}

		/// <summary>GM: the game, profile and status managers with their GUI texts, camera and music.</summary>
		static GameManager BuildGM()
		{
			// The manager is returned for callers that fill in more, such as the test levels
			// reading its followCamHolder. The boot level ignores it.
			GameObject gm = Build.Obj("GM");
			AudioSource sfx = Build.Audio(gm);
			GameManager manager = gm.Add<GameManager>();
			gm.Add<PPManager>();
			gm.Add<StatusManager>();
			GameObject cam = Build.Obj("GameCam", gm);
			cam.Add<Camera>();
			// The camera is a child of GM and carries the audio listener that the manager holds.
			manager.gcListener = cam.Add<AudioListener>();
			manager.gameCam = cam;
			GameObject texts = Build.Obj("GUI Texts", gm);
			// Three empty GUI texts sit under one parent and are not stored on the manager.
			foreach (string name in new[] { "A-CenterMessageO", "B-CenterMessageBK1", "C-LowMessage" }) Build.Text(Build.Obj(name, texts));
			manager.fadePane = Fill.Art(gm.Add<FadePane>());
			manager.displayPlayerGUI = Fill.Art(gm.Add<DisplayPlayerGUI>());
			manager.progressBar = Build.Text(Build.Obj("ProgressBar", gm));
			manager.awardTX = Build.Picture(Build.Obj("AwardTX", gm), "awardTX");
			manager.awardMessage = Build.Text(Build.Obj("AwardMessage", gm));
			manager.mainMusic = Build.Audio(Build.Obj("MainMusic", gm), "mainMusic");
			manager.followCamHolder = FollowCamHolder();
			// Filled last, so the fields assigned above are kept and other empty art fields get
			// 12-entry arrays.
			Fill.Art(manager, 12);
			return manager;
		}

		static partial void BuildMainMenuLevel()
		{
			GameObject menu = Build.Obj("MainMenu");
			MainMenu mainMenu = menu.Add<MainMenu>();
			mainMenu.instructions = Fill.Art(menu.Add<InstructionsN>());
			mainMenu.gameOptions = Fill.Art(menu.Add<GameOptionsN>());
			mainMenu.credits = Fill.Art(menu.Add<Credits>());
			// awardTXs is set in the setup action, before Fill.Art runs, so it keeps these two
			// textures rather than being filled with blanks.
			mainMenu.awards = Fill.Art(menu.Add<Awards>(a => a.awardTXs = new[] { Build.Tex("awardLocked"), Build.Tex("awardEarned") }));
			mainMenu.title = Build.Picture(Build.Obj("Title"), "title");
			mainMenu.splash = Build.Picture(Build.Obj("Splash"), "splash");
			mainMenu.skidA = Build.Picture(Build.Obj("SkidA"), "skidA");
			mainMenu.skidB = Build.Picture(Build.Obj("SkidB"), "skidB");
			Fill.Art(mainMenu);
			UpdateNotes notes = Fill.Art(Build.Obj("UpdateNotes").Add<UpdateNotes>());
			// The notes and the main menu point at each other, so both links are set once both
			// objects exist.
			notes.mm = mainMenu;
			mainMenu.uNotes = notes;
			GameObject fs = Build.Obj("FullScreenButton");
			FullScreenButton button = Fill.Art(fs.Add<FullScreenButton>());
			// The confirm window is a child of the button's object and is filled with placeholders
			// before it is linked.
			button.confirm = Fill.Art(Build.Obj("ConfirmFS", fs).Add<ConfirmFS>());
			button.mm = mainMenu;
		}

		/// <summary>The follow-camera holder prefab the managers instantiate (FollowHolder, CarParts.cs).</summary>
		static GameObject FollowCamHolder()
		{
			GameObject holder = Build.Obj("FollowCamHolder");
			// The holder's parts are added before Engine.Prefab is called on it.
			CarParts.AddFollowHolder(holder);
			return Engine.Prefab(holder);
		}
	}
}
