/*
 * Acts as a test bootstrapper that outlives scene loads: it waits briefly, pushes the saved
 * Player1 name, four car slots, secrets and options into the game through PPManager, then loads
 * BASIN and drives RaceManager through track, car, colour and race setup from GameManager data.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Testing_Race : MonoBehaviour {
	public virtual void Awake ( ) {
		// Keeping this object across loads lets InitTesting keep running after LoadLevel replaces
		// the scene.
		DontDestroyOnLoad(this);
	}
	public virtual void Start ( ) {
		StartCoroutine(InitPlayer());
	}
	public virtual IEnumerator InitPlayer ( ) {
		yield return new WaitForSeconds(0.5f);
		// Only the first tab-separated field of the decoded profile is used, as the player name.
		string[] fields1 = PPL.Decrypt(PlayerPrefs.GetString("Player1")).Split("\t"[0]);
		string dName1 = fields1[0];
		PPManager.instance.PlayerDataToGame(1, dName1);
		PPManager.instance.CarPrefsToGame(0, 1);
		PPManager.instance.CarPrefsToGame(1, 1);
		PPManager.instance.CarPrefsToGame(2, 1);
		PPManager.instance.CarPrefsToGame(3, 1);
		if (StatusManager.instance.pSecrets > 0) PPManager.instance.SecretsToGame(1);
		PPManager.instance.OptionsToGame(1);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(InitTesting());
	}
	public virtual IEnumerator InitTesting ( ) {
		Application.LoadLevel("BASIN");
		// LoadLevel takes effect at the end of the frame, so the single yield lets the new scene
		// exist before the manager calls below.
		yield return null;
		GameManager.instance.SetRevReset();
		RaceManager.instance.SetTrackData(GameManager.instance.trackName, GameManager.instance.currentPurse);
		RaceManager.instance.CreateTrack(GameManager.instance.track, GameManager.instance.lapCount);
		RaceManager.instance.SetPlayerCar(GameManager.instance.pCar, GameManager.instance.pCarRim);
		// Difficulty 0 gives both AI slots aiCars; any other value gives both aiCarsAlt.
		if (GameManager.instance.aiDifficulty == 0) {
			RaceManager.instance.SetAICar1(GameManager.instance.aiCars);
			RaceManager.instance.SetAICar2(GameManager.instance.aiCars);
		}
		else {
			RaceManager.instance.SetAICar1(GameManager.instance.aiCarsAlt);
			RaceManager.instance.SetAICar2(GameManager.instance.aiCarsAlt);
		}
		RaceManager.instance.SetCarColors();
		RaceManager.instance.InitRace(GameManager.instance.playerCam, GameManager.instance.followCamHolder, GameManager.instance.playerHUD);
		GameManager.instance.gameCam.active = false;
	}
	public virtual void Main () {}
}
