/*
 * Results panel for the hot-dog challenge. CalcTake stores the counts and starts DisplayTake,
 * which reveals one line every 0.7 seconds with a sound, credits score and bank, saves, and then
 * shows the buttons. PauseOn turns on drawing in OnGUI and fades the panel in. PauseOff or Main
 * Menu fades it out, and menuVis is cleared only when that fade ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndMenuHotDog : MonoBehaviour {

	public GUISkin skin;
	private Color guiColorU = new Color(1,1,1,0.0f);
	public bool menuVis = false;
	public bool buttonVis = false;
	
	// Race Results
	public string raceName = " Hot Dog Mode";
	public int markers;
	public int timeBonus;
	public int basePurse;
	public int totalTake;
	public string markersD = string.Empty;
	public string timeBonusD = string.Empty;
	public string basePurseD = string.Empty;
	public string totalTakeD = string.Empty;
	
	// Start
	public void Start (){
		Time.timeScale = 1;
	}
	
	// CalcTake
	public void CalcTake (int mCount, int tCount, int cash){
		markers = mCount;
		basePurse = cash;
		timeBonus = tCount;
		// Only cash and time bonus are paid; the marker count is shown but adds nothing, e.g. 300
		// and 50 give 350.
		totalTake = basePurse + timeBonus;
		
		StartCoroutine(DisplayTake());
	}
	
	// DisplayTake
	public IEnumerator DisplayTake (){
		// Reset values
		markersD = string.Empty;
		timeBonusD = string.Empty;
		basePurseD = string.Empty;
		totalTakeD = string.Empty;
		
		yield return new WaitForSeconds(0.7f);
		GameManager.instance.PlaySFX(0);
		markersD = ": "+markers; 
		
		yield return new WaitForSeconds(0.7f);
		HotDogManager.instance.HotDogSFX(1);
		basePurseD = "$"+basePurse;
		
		yield return new WaitForSeconds(0.7f);
		HotDogManager.instance.HotDogSFX(1);
		timeBonusD = "$"+timeBonus;
		
		yield return new WaitForSeconds(0.7f);
		HotDogManager.instance.HotDogSFX(1);
		totalTakeD = "$"+totalTake;
		
		//Update Noir Score
		StatusManager.instance.UpdateScore(totalTake*2);
		
		// Update Bank
		StatusManager.instance.pBank = StatusManager.instance.pBank+totalTake;
		
		// Save Data
		GameManager.instance.UpdatePlayerData(true,0); // Save score silent
		
		// Buttons appear 0.7 s after the save, about 3.5 s after CalcTake, so the player cannot
		// leave before score and bank are credited.
		yield return new WaitForSeconds(0.7f);
		buttonVis = true;
	}
	
	// OnGUI
	public void OnGUI(){
		if(menuVis){
			GUI.skin = skin;
			// Every control in the group is tinted with guiColorU, so its alpha, driven by the
			// fade coroutines, fades the whole panel.
			GUI.color = guiColorU;
			GUI.depth = -1; // Draw over elements
			// The 336 by 226 group is offset by half its size so it sits centred on screen.
			GUI.BeginGroup(new Rect(Screen.width/2 -168, Screen.height/2-113, 336, 226), raceName, "BoxNoBracket");
			
			GUI.Label(new Rect(20, 30, 180,25), "Markers Hit"+markersD);
			GUI.Label(new Rect(220, 30, 100,25), basePurseD, "TextR");
			
			GUI.Label(new Rect(20, 60, 130,25), "Time Bonus");
			GUI.Label(new Rect(220, 60, 100,25), timeBonusD, "TextR");
			
			GUI.Label(new Rect(20, 90, 130,25), "Total Take");
			GUI.Label(new Rect(220, 90, 100,25), totalTakeD, "TextR");
			
			if(buttonVis){
				if(GUI.Button(new Rect(93, 125, 150,40), "Play Again", "PlayButton")){
					HotDogManager.instance.ResetChallenge();
					PauseOff(true);
				}
				if(GUI.Button(new Rect(93, 175, 150,40), "Main Menu", "PlayButton")){
					buttonVis = false;
					GameManager.instance.FadePaneBlack(true);
					HotDogManager.instance.CleanUpCar();
					// OpenMenu is started on GameManager, so it is not stopped along with this
					// component's coroutines.
					GameManager.instance.StartCoroutine(GameManager.instance.OpenMenu());
					StartCoroutine(FadeOutGUI(0.3f));
				}
			}
			GUI.EndGroup();	
		}
	}
	
	// PauseOn
	public void PauseOn(){
		menuVis = true;
		HotDogManager.instance.AllTextOff();
		StartCoroutine(FadeInGUI(0.3f));
	}
	
	// PauseOff
	public void PauseOff(bool cycle){
		if(cycle) GameManager.instance.FadePaneBlack(true);
		else GameManager.instance.FadePaneOff();
		if(StatusManager.instance.pMute == 0) AudioListener.volume = 1;
		buttonVis = false;
		GameManager.instance.PlaySFX(3);
		StartCoroutine(FadeOutGUI(0.3f));
	}
	
	// IEnumerator FadeInGUI
	public IEnumerator FadeInGUI(float fadeTime){
		float t = 0;
		// The loop stops before t reaches fadeTime, so the line after it sets the exact end alpha;
		// a fadeTime of zero skips straight there.
		while (t < fadeTime) {
			guiColorU.a = Mathf.Lerp(0.0f, 1.0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;  
		}
		guiColorU.a = 1.0f;
	}
	
	// IEnumerator FadeOutGUI
	public IEnumerator FadeOutGUI(float fadeTime){
		float t = 0;
		while (t < fadeTime) {
			guiColorU.a = Mathf.Lerp(1.0f, 0.0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;  
		}
		guiColorU.a = 0;
		menuVis = false;
	}
}
