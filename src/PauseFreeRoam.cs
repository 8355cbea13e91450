/*
 * Runs the free-roam pause menu: the Pause button opens it through PauseOn or closes it through
 * PauseOff. OnGUI draws the menu while menuVis is set, tinted by guiColorU, whose alpha the fade
 * coroutines animate. manualPause marks a pause started from the button, and only then do PauseOn
 * and Main Menu change time and audio.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PauseFreeRoam : MonoBehaviour {
	public GUISkin skin;
	private Color guiColorU = new Color(1,1,1,0);
	public bool menuVis;
	public bool manualPause;
	
	public void Start () {
		// Time.timeScale outlives scene loads, so it is reset to running speed here.
		Time.timeScale = 1;
	}
	
	public void Update () {
		if (Input.GetButtonDown("Pause")) {
			if (!menuVis) {
				manualPause=true;
				StartCoroutine(PauseOn());
			}
			else PauseOff(true,false);
		}
	}
	
	public void OnGUI () {
		if (menuVis) {
			GUI.skin = skin;
			GUI.color = guiColorU;
			GUI.depth = -1;
			GUI.BeginGroup(new Rect(Screen.width/2-85,Screen.height/2-55,170,110), string.Empty, "BoxNoBracket");
			if (GUI.Button(new Rect(10,10,150,40),"Resume","PlayButton")) PauseOff(true,false);
			if (GUI.Button(new Rect(10,60,150,40),"Main Menu","PlayButton")) {
				FreeRoamManager.instance.CleanUpCar();	
				if(manualPause) {
					GameManager.instance.PlayMainMusic(false);
					Time.timeScale = 1;
					if (StatusManager.instance.pMute == 0) AudioListener.volume = 1;
				}
				GameManager.instance.FadePaneBlack(true);
				StartCoroutine(FadeOutGUI(0.3f,true));
			}

			GUI.EndGroup();
		}
	}
	public IEnumerator PauseOn () {
		menuVis = true;
		GameManager.instance.StartCoroutine(GameManager.instance.FadePaneOn());
		FreeRoamManager.instance.AllTextOff();
		StartCoroutine(FadeInGUI(0.25f));
		yield return new WaitForSeconds(0.27f);
		if (manualPause) {
			AudioListener.volume = 0;
			// Inverts the scale after the wait, so 1 becomes 0 and play freezes. The wait runs on
			// scaled time, so it has to finish before this line.
			Time.timeScale = 1-Time.timeScale;
		}
	}
	public void PauseOff (bool noGUI, bool cycle) {
		// Time is restored first because FadeOutGUI counts scaled deltaTime and would never finish
		// at scale 0.
		Time.timeScale = 1;
		if (noGUI) {
			if (cycle) GameManager.instance.FadePaneBlack(true);
			else GameManager.instance.FadePaneOff();
		}
		if (StatusManager.instance.pMute == 0) AudioListener.volume = 1;
		manualPause = false;
		GameManager.instance.PlaySFX(3);
		StartCoroutine(FadeOutGUI(0.3f,false));
	}
	

	public IEnumerator FadeInGUI (float fadeTime) {
		float t=0;
		while (t < fadeTime) {
			guiColorU.a = Mathf.Lerp(0,1,t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a=1;
	}
	
	public IEnumerator FadeOutGUI (float fadeTime, bool mMenu) {
		float t=0;
		while (t < fadeTime) {
			guiColorU.a = Mathf.Lerp(1,0,t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a=0;
		menuVis = false;
		if (mMenu) GameManager.instance.StartCoroutine(GameManager.instance.OpenMenu());
	}
}
