/*
 * Keeps one persistent object that drives scene changes between the main menu, mode select and the
 * driving level, and hands the chosen cars, track and settings to the manager of each game mode.
 * The load coroutines show a percentage while a streamed level is still downloading, then load it
 * by name. Each then waits a frame before touching the new scene. gameMode picks which mode
 * manager's camera is turned off and which setup coroutine runs. Fades, music, interface sounds,
 * award banners and quality settings are handled here too, with saving passed on to PPManager.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public FadePane fadePane;

	public GameObject gameCam;

	public GameObject followCamHolder;

	public AudioSource mainMusic;

	public AudioClip defaultMusic;

	public AudioClip[] guiSFX;

	/// <summary>
	/// Per-clip volumes that PlaySFX looks up with the same index it uses for guiSFX, so only
	/// indices 0 to 5 have a volume.
	/// </summary>
	private float[] guiSFXVolume = new float[] { 0.2f, 0.4f, 0.3f, 0.4f, 0.7f, 0.7f };

	public DisplayPlayerGUI displayPlayerGUI;

	public bool noProjectorShadows;

	public GameObject playerCam;

	public GameObject playerHUD;

	public int gameMode;

	public bool carRunning;

	public GUIText progressBar;

	public int track;

	public string trackName = string.Empty;

	public int lapCount;

	public int currentStyle;

	public int aiDifficulty;

	public int currentPurse;

	public int restartBuyIn;

	public bool pRevReset;

	public bool aiRevReset;

	public int playerCar;

	public GameObject pCar;

	public GameObject aiCars;

	public GameObject aiCarsAlt;

	public GameObject aiCarsAlt2;

	public Material[] carColorsAI;

	public Material[] lowQCarColorsAI;

	public Material pCarColor;

	public GameObject pCarRim;

	public int pCarSpeedU;

	public int pCarPickupU;

	public bool lowQ;

	public AudioListener gcListener;

	public GUITexture awardTX;

	public GUIText awardMessage;

	public bool shogun;

	/// <summary>
	/// Indexed by award number in DisplayAward and DisplayCarAward; 30 entries, so valid numbers
	/// run from 0 to 29.
	/// </summary>
	private string[] awardText = new string[]
	{
		"Bling I", "Explorer I", "Smart Shopper I", "Rookie I", "Rookie II", "Bling II", "Rookie III", "Low Rider I", "Big Spender I", "Rising Star",
		"Daredevil", "Easy Rider", "Dead Weight", "Going Pro", "Speed Demon I", "Precision", "Low Rider II", "Showoff I", "Explorer II", "Big Spender II",
		"Showoff II", "Speed Demon II", "Smart Shopper II", "Fingers of Steel I", "Low Rider III", "Bling III", "Low Rider IV", "Fingers of Steel II", "Fingers of Steel III", "Shogun"
	};

	public virtual void Awake()
	{
		// This object outlives every LoadLevel call, which is what lets the coroutines below keep
		// running after they switch scenes.
		UnityEngine.Object.DontDestroyOnLoad(this);
		displayPlayerGUI.enabled = false;
		fadePane.enabled = false;
		progressBar.enabled = false;
		awardTX.enabled = false;
		awardMessage.text = string.Empty;
		gcListener = (AudioListener)gameCam.GetComponent(typeof(AudioListener));
	}

	public virtual void DisplayPrefs(bool display)
	{
		if (display)
		{
			displayPlayerGUI.enabled = true;
			displayPlayerGUI.UpdateStats();
		}
		else
		{
			displayPlayerGUI.enabled = false;
		}
	}

	public virtual IEnumerator DisplayAward(int awardNum)
	{
		// The banner shows 1 s after the call and clears 2 s later; player data is saved before
		// the awards, and with playerOnly set no car prefs are saved.
		yield return new WaitForSeconds(1f);
		awardTX.enabled = true;
		awardMessage.text = awardText[awardNum] + " Award";
		PlaySFX(5);
		UpdatePlayerData(true, 0);
		PPManager.instance.GameToAwards();
		yield return new WaitForSeconds(2f);
		awardTX.enabled = false;
		awardMessage.text = string.Empty;
	}

	public virtual IEnumerator DisplayCarAward(int awardNum)
	{
		// The car chooser is looked up before the wait, so it has to exist in the scene at the
		// moment this starts.
		GameObject carSelectObj = GameObject.Find("/SetupStager/2_ChooseCar");
		yield return new WaitForSeconds(0.75f);
		carSelectObj.SendMessage("CarAward", awardText[awardNum] + " Award");
		PlaySFX(5);
		UpdatePlayerData(true, 0);
		PPManager.instance.GameToAwards();
	}

	public virtual IEnumerator OpenMenu()
	{
		carRunning = false;
		// Any gameMode other than 0, 1 or 2 is treated as free roam here.
		if (gameMode == 0)
		{
			RaceManager.instance.activePlayerCam.active = false;
			gameCam.active = true;
		}
		else if (gameMode == 1)
		{
			HotDogManager.instance.playerCam.active = false;
			gameCam.active = true;
		}
		else if (gameMode == 2)
		{
			InterceptorManager.instance.playerCam.active = false;
			gameCam.active = true;
		}
		else
		{
			FreeRoamManager.instance.playerCam.active = false;
			gameCam.active = true;
		}
		if (mainMusic.isPlaying)
		{
			StartCoroutine_Auto(FadeOutMusic());
			// The 0.5 s wait outlasts the 0.4 s FadeOutMusic, so the music is silent and stopped
			// before the scene changes.
			yield return new WaitForSeconds(0.5f);
		}
		Application.LoadLevel("MainMenu");
		// The level requested just above is only in place one frame later, so the menu setup below
		// waits for it.
		yield return null;
		if (!displayPlayerGUI.enabled)
		{
			DisplayPrefs(true);
		}
		fadePane.enabled = false;
		// The selected cars are cleared so the next mode starts with no leftover car choices.
		pCar = null;
		aiCars = null;
		aiCarsAlt = null;
		aiCarsAlt2 = null;
		mainMusic.clip = defaultMusic;
		PlayMainMusic(true);
		gameCam.transform.position = new Vector3(-6f, 1.876474f, -6.626489f);
		FadePaneOff();
	}

	public virtual IEnumerator OpenMenuBack()
	{
		Application.LoadLevel("MainMenu");
		yield return null;
		fadePane.enabled = false;
		FadePaneOff();
	}

	public virtual IEnumerator OpenModeSelect()
	{
		// Streamed level 2 is checked, but the level is loaded by name. The text is formatted with
		// "00.0", so a progress of 0.05 shows as "05.0%" and 0.456 as "45.6%".
		if (Application.CanStreamedLevelBeLoaded(2))
		{
			Application.LoadLevel("MenuTemp");
		}
		else
		{
			progressBar.enabled = true;
			while (Application.GetStreamProgressForLevel(2) < 1f)
			{
				float percentageLoaded = Application.GetStreamProgressForLevel(2) * 100f;
				progressBar.text = percentageLoaded.ToString("00.0") + "%";
				yield return null;
			}
			progressBar.enabled = false;
			Application.LoadLevel("MenuTemp");
		}
		yield return null;
		fadePane.enabled = false;
		gameCam.active = true;
		gameCam.transform.position = new Vector3(-6f, 1.876474f, -6.626489f);
		GameObject stager = GameObject.Find("/SetupStager");
		stager.SendMessage("InitStager");
	}

	public virtual IEnumerator OpenPlayer()
	{
		displayPlayerGUI.enabled = false;
		StartCoroutine_Auto(FadeOutMusic());
		yield return new WaitForSeconds(0.3f);
		// In both branches the screen fades through FadePaneTrans for 0.2 s before BASIN loads;
		// only the streaming branch shows progress first.
		if (Application.CanStreamedLevelBeLoaded(3))
		{
			FadePaneTrans();
			yield return new WaitForSeconds(0.2f);
			Application.LoadLevel("BASIN");
		}
		else
		{
			progressBar.enabled = true;
			while (Application.GetStreamProgressForLevel(3) < 1f)
			{
				float percentageLoaded = Application.GetStreamProgressForLevel(3) * 100f;
				progressBar.text = percentageLoaded.ToString("00.0") + "%";
				yield return null;
			}
			FadePaneTrans();
			yield return new WaitForSeconds(0.2f);
			progressBar.enabled = false;
			Application.LoadLevel("BASIN");
		}
		// Unlike OpenMenu, a gameMode outside 0 to 3 starts no mode setup at all.
		if (gameMode == 0)
		{
			StartCoroutine_Auto(OpenRace());
		}
		else if (gameMode == 1)
		{
			StartCoroutine_Auto(OpenHotDog());
		}
		else if (gameMode == 2)
		{
			StartCoroutine_Auto(OpenInterceptor());
		}
		else if (gameMode == 3)
		{
			StartCoroutine_Auto(OpenFreeRoam());
		}
	}

	public virtual IEnumerator OpenRace()
	{
		// Waits one frame so the level loaded by OpenPlayer is in place before its RaceManager is
		// used.
		yield return null;
		// track is changed in place and the sum is what SetRevReset and CreateTrack see; for
		// example, track 3 with currentStyle 1 becomes 4. checked makes an overflow throw instead
		// of wrapping.
		track = checked(track + currentStyle);
		SetRevReset();
		RaceManager.instance.SetTrackData(trackName, currentPurse);
		RaceManager.instance.CreateTrack(track, lapCount);
		RaceManager.instance.SetPlayerCar(pCar, pCarRim);
		// Difficulty 0 puts aiCars in both AI slots; any other value uses aiCarsAlt for both.
		if (aiDifficulty == 0)
		{
			RaceManager.instance.SetAICar1(aiCars);
			RaceManager.instance.SetAICar2(aiCars);
		}
		else
		{
			RaceManager.instance.SetAICar1(aiCarsAlt);
			RaceManager.instance.SetAICar2(aiCarsAlt);
		}
		RaceManager.instance.SetCarColors();
		RaceManager.instance.InitRace(playerCam, followCamHolder, playerHUD);
		gameCam.active = false;
		FadePaneOff();
	}

	public virtual void SetRevReset()
	{
		// For example, track 4 sets both flags, track 5 sets only the AI flag, and track 6 clears
		// both.
		if (track == 1 || track == 4 || track == 7 || track == 11 || track == 14)
		{
			pRevReset = true;
			aiRevReset = true;
		}
		else
		{
			pRevReset = false;
			if (track == 5 || track == 8 || track == 12 || track == 15)
			{
				aiRevReset = true;
			}
			else
			{
				aiRevReset = false;
			}
		}
	}

	public virtual void PlayerData(bool activate)
	{
		if (activate)
		{
			displayPlayerGUI.enabled = true;
		}
		else
		{
			displayPlayerGUI.enabled = false;
		}
	}

	public virtual void NewRace()
	{
		displayPlayerGUI.enabled = false;
		// Adds currentStyle to whatever track already holds, the same way OpenRace does, then
		// resets the running race instead of building a new one.
		track = checked(track + currentStyle);
		SetRevReset();
		RaceManager.instance.SetTrackData(trackName, currentPurse);
		RaceManager.instance.CreateTrack(track, lapCount);
		RaceManager.instance.ResetRace();
	}

	public virtual IEnumerator OpenHotDog()
	{
		yield return null;
		HotDogManager.instance.SetPlayerCar(pCar, pCarRim);
		HotDogManager.instance.InitChallenge(playerCam, followCamHolder, playerHUD);
		gameCam.active = false;
		FadePaneOff();
		HotDogManager.instance.StartCoroutine_Auto(HotDogManager.instance.StartChallenge());
	}

	public virtual IEnumerator OpenInterceptor()
	{
		yield return null;
		InterceptorManager.instance.InitLegs();
		InterceptorManager.instance.SetCars(aiCars, aiCarsAlt, aiCarsAlt2);
		InterceptorManager.instance.SetPlayerCar(pCar, pCarRim);
		InterceptorManager.instance.InitChallenge(playerCam, followCamHolder, playerHUD);
		gameCam.active = false;
		FadePaneOff();
		InterceptorManager.instance.SetChallenge();
	}

	public virtual IEnumerator OpenFreeRoam()
	{
		yield return null;
		FreeRoamManager.instance.SetPlayerCar(pCar, pCarRim);
		FreeRoamManager.instance.InitChallenge(playerCam, followCamHolder, playerHUD);
		gameCam.active = false;
		FadePaneOff();
		// Secrets are placed only while the player has found fewer than 20.
		if (StatusManager.instance.pSecrets < 20)
		{
			FreeRoamManager.instance.SetSecrets();
		}
		FreeRoamManager.instance.StartCoroutine_Auto(FreeRoamManager.instance.StartChallenge());
	}

	public virtual IEnumerator LoadMainMenu()
	{
		// Quality is applied before the menu loads; pLowQ 1 selects the simple level, and any
		// other value follows the shadow setting.
		if (StatusManager.instance.pLowQ == 1)
		{
			SetLowQuality();
		}
		else
		{
			SetQualityLevel();
		}
		if (Application.CanStreamedLevelBeLoaded(1))
		{
			yield return new WaitForSeconds(0.4f);
			Application.LoadLevel("MainMenu");
		}
		else
		{
			progressBar.enabled = true;
			while (Application.GetStreamProgressForLevel(1) < 1f)
			{
				float percentageLoaded = Application.GetStreamProgressForLevel(1) * 100f;
				progressBar.text = percentageLoaded.ToString("00.0") + "%";
				yield return null;
			}
			progressBar.enabled = false;
			Application.LoadLevel("MainMenu");
		}
	}

	public virtual IEnumerator FadePaneOn()
	{
		fadePane.enabled = true;
		fadePane.StartCoroutine_Auto(fadePane.FadeInGUI(0.15f, true));
		yield return new WaitForSeconds(0.2f);
		// On level 1 the player panel is left as it is, both here and in FadePaneOff.
		if (Application.loadedLevel != 1)
		{
			displayPlayerGUI.enabled = true;
		}
	}

	public virtual void FadePaneBlack(bool cycle)
	{
		if (cycle)
		{
			fadePane.StartCoroutine_Auto(fadePane.CycleGUI());
			displayPlayerGUI.enabled = false;
		}
		else
		{
			fadePane.StartCoroutine_Auto(fadePane.FadeInGUI(0.15f, false));
		}
	}

	public virtual void FadePaneTrans()
	{
		fadePane.enabled = true;
		fadePane.StartCoroutine_Auto(fadePane.FadeInGUIBlack(0.15f));
	}

	public virtual void FadePaneOff()
	{
		if (Application.loadedLevel != 1)
		{
			displayPlayerGUI.enabled = false;
		}
		fadePane.StartCoroutine_Auto(fadePane.FadeOutGUI(0.3f));
	}

	public virtual void PlayMainMusic(bool play)
	{
		if (play)
		{
			mainMusic.audio.volume = 1f;
			mainMusic.audio.Play();
		}
		else
		{
			mainMusic.audio.Stop();
		}
	}

	public virtual IEnumerator FadeOutMusic()
	{
		float t = 0f;
		while (t < 0.4f)
		{
			// Linear over 0.4 s of frame time; for example, at t = 0.2 the volume is 0.5.
			mainMusic.audio.volume = Mathf.Lerp(1f, 0f, t / 0.4f);
			yield return null;
			t += Time.deltaTime;
		}
		// The loop can end before volume reaches 0, so it is set to 0 before stopping.
		mainMusic.audio.volume = 0f;
		mainMusic.audio.Stop();
	}

	public virtual void FadeInSound()
	{
		StartCoroutine_Auto(FadeSound(0f, 1f));
	}

	public virtual void FadeOutSound()
	{
		StartCoroutine_Auto(FadeSound(1f, 0f));
	}

	public virtual IEnumerator FadeSound(float from, float to)
	{
		float t = 0f;
		// A linear fade of the whole game's sound over 0.4 s of frame time, ending exactly at to.
		while (t < 0.4f)
		{
			AudioListener.volume = Mathf.Lerp(from, to, t / 0.4f);
			yield return null;
			t += Time.deltaTime;
		}
		AudioListener.volume = to;
	}

	public virtual void PlaySFX(int sNum)
	{
		// The same sNum must be valid for both guiSFXVolume and guiSFX, or the lookup throws.
		this.audio.volume = guiSFXVolume[sNum];
		this.audio.clip = guiSFX[sNum];
		this.audio.Play();
	}

	public virtual void MuteGame(int status)
	{
		// Only 0 restores full volume; any other status mutes all sound.
		if (status == 0)
		{
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
	}

	public virtual void UpdatePlayerData(bool playerOnly, int carNum)
	{
		// Both branches save player data and refresh the stats if the panel is showing; only the
		// false branch also saves the prefs of car carNum.
		if (playerOnly)
		{
			PPManager.instance.GameToPlayerData();
			if (displayPlayerGUI.enabled)
			{
				displayPlayerGUI.UpdateStats();
			}
		}
		else
		{
			PPManager.instance.GameToPlayerData();
			if (displayPlayerGUI.enabled)
			{
				displayPlayerGUI.UpdateStats();
			}
			PPManager.instance.GameToCarPrefs(carNum);
		}
	}

	public virtual void UpdatePlayerOptions()
	{
		PPManager.instance.GameToOptions();
	}

	public virtual void SetQualityLevel()
	{
		lowQ = false;
		// Shadow setting 1 is the only value that turns projector shadows on. Values of 3 or more,
		// and negative ones, select Fantastic.
		if (StatusManager.instance.pShadowQ == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
			noProjectorShadows = true;
		}
		else if (StatusManager.instance.pShadowQ == 1)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
			noProjectorShadows = false;
		}
		else if (StatusManager.instance.pShadowQ == 2)
		{
			QualitySettings.currentLevel = QualityLevel.Beautiful;
			noProjectorShadows = true;
		}
		else
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			noProjectorShadows = true;
		}
		SetAALevel();
	}

	public virtual void SetLowQuality()
	{
		lowQ = true;
		QualitySettings.currentLevel = QualityLevel.Simple;
		noProjectorShadows = true;
		SetAALevel();
	}

	public virtual void SetAALevel()
	{
		// Setting 0, 1 and 2 give 0, 2 and 4 samples; any other value gives 8.
		if (StatusManager.instance.pAaQ == 0)
		{
			QualitySettings.antiAliasing = 0;
		}
		else if (StatusManager.instance.pAaQ == 1)
		{
			QualitySettings.antiAliasing = 2;
		}
		else if (StatusManager.instance.pAaQ == 2)
		{
			QualitySettings.antiAliasing = 4;
		}
		else
		{
			QualitySettings.antiAliasing = 8;
		}
	}

	public virtual void UpdateSecrets()
	{
		// Secrets are saved first, then player data.
		PPManager.instance.GameToSecrets();
		PPManager.instance.GameToPlayerData();
	}

	public virtual void SetRes()
	{
		// The top bar, fade pane and award banner are laid out from Screen each frame, so there is
		// nothing kept here to redo; FullScreenCheck re-lays the mode's own panels.
	}

	public virtual void Main()
	{
		// Sets the static instance that other code reaches through GameManager.instance; when no
		// GameManager is found it stays null and only a log message is written.
		instance = (GameManager)FindObjectOfType(typeof(GameManager));
		if (instance == null)
		{
			Debug.Log("Could not locate a GameManager object. You have to have exactly one GameManager in the scene.");
		}
	}
}
