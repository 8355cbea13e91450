/*
 * Results panel for the interceptor challenge, laid out like the hot-dog panel but counting
 * destroyed cars. CalcTake stores the counts and starts DisplayTake, which reveals one line every
 * 0.7 seconds with an interceptor sound, credits score and bank, saves, and then enables the
 * buttons. PauseOn turns drawing on and fades the panel in. PauseOff or Main Menu fades it out and
 * clears menuVis at the end.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndMenuInterceptor : MonoBehaviour {

	public GUISkin skin;
	/// <summary>
	/// Alpha starts at 0, so the panel is invisible until FadeInGUI raises it.
	/// </summary>
	private Color guiColorU = new Color (1.0f, 1.0f, 1.0f, 0.0f);
	public bool menuVis = false;
	public bool buttonVis = false;
	
	// Race Results
	public string raceName = " Interceptor Mode";
	public int cars;
	public int timeBonus;
	public int basePurse;
	public int totalTake;
	public string carsD = string.Empty;
	public string timeBonusD = string.Empty;
	public string basePurseD = string.Empty;
	public string totalTakeD = string.Empty;

	
	// Start
	public void Start(){
		Time.timeScale = 1;
	}
	
	
	// CalcTake
	public void CalcTake (int cCount, int tCount, int cash){
		cars = cCount;
		basePurse = cash;
		timeBonus = tCount;
		// The destroyed-car count is only displayed. The payout is cash plus time bonus, e.g. 200
		// and 40 give 240, which later adds 480 to the score and 240 to the bank.
		totalTake = basePurse + timeBonus;
		
		StartCoroutine(DisplayTake());
	}
	
	// DisplayTake
	public IEnumerator DisplayTake(){
		// Reset values
		carsD = string.Empty;
		timeBonusD = string.Empty;
		basePurseD = string.Empty;
		totalTakeD = string.Empty;
		
		yield return new WaitForSeconds(0.7f);
		GameManager.instance.PlaySFX(0);
		carsD = ": "+cars; 
		
		yield return new WaitForSeconds(0.7f);
		InterceptorManager.instance.InterceptorSFX();
		basePurseD = "$"+basePurse;
		
		yield return new WaitForSeconds(0.7f);
		InterceptorManager.instance.InterceptorSFX();
		timeBonusD = "$"+timeBonus;
		
		yield return new WaitForSeconds(0.7f);
		InterceptorManager.instance.InterceptorSFX();
		totalTakeD = "$"+totalTake;
		
		//Update Noir Score
		StatusManager.instance.UpdateScore(totalTake*2);
		// Update Bank
		StatusManager.instance.pBank = StatusManager.instance.pBank+totalTake;
		// Save Data
		GameManager.instance.UpdatePlayerData(true, 0); // Save score silent
		
		yield return new WaitForSeconds(0.7f);
		buttonVis = true;
	}
	
	// OnGUI
	public void OnGUI(){
		if(menuVis){
			GUI.skin = skin;
			// The alpha of guiColorU, animated by the fade coroutines, tints every control drawn
			// in the group.
			GUI.color = guiColorU;
			GUI.depth = -1; // Draw over elements
			GUI.BeginGroup(new Rect(Screen.width/2 -168, Screen.height/2-113, 336, 226), raceName,"BoxNoBracket");
			
			GUI.Label(new Rect(20, 30, 180,30), "Cars Destroyed"+carsD);
			GUI.Label(new Rect(220, 30, 100,25), basePurseD, "TextR");
			
			GUI.Label(new Rect(20, 60, 130,25), "Time Bonus");
			GUI.Label(new Rect(220, 60, 100,25), timeBonusD, "TextR");
			
			GUI.Label(new Rect(20, 90, 130,25), "Total Take");
			GUI.Label(new Rect(220, 90, 100,25), totalTakeD, "TextR");
			
			if(buttonVis){
				if(GUI.Button(new Rect(93, 125, 150,40), "Play Again", "PlayButton")){
					InterceptorManager.instance.ResetChallenge();
					// Play Again resets the challenge, then PauseOff(true) fades the screen to
					// black and fades the panel out.
					PauseOff(true);
				}
				if(GUI.Button(new Rect(93, 175, 150,40), "Main Menu", "PlayButton")){
					buttonVis = false;
					GameManager.instance.FadePaneBlack(true);
					InterceptorManager.instance.CleanUpCars();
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
		InterceptorManager.instance.AllTextOff();
		StartCoroutine(FadeInGUI(0.3f));
	}
	
	// PauseOff
	public void PauseOff(bool cycle){
		// cycle chooses between fading the screen pane to black, as Play Again does, and removing
		// the pane.
		if(cycle) GameManager.instance.FadePaneBlack(true);
		else GameManager.instance.FadePaneOff();
		if(StatusManager.instance.pMute == 0) AudioListener.volume = 1;
		buttonVis = false;
		GameManager.instance.PlaySFX(3);
		StartCoroutine(FadeOutGUI(0.3f));
	}
	
	// FadeInGUI
	public IEnumerator FadeInGUI(float fadeTime){
		float t = 0;
		while (t < fadeTime) {
			guiColorU.a = Mathf.Lerp(0.0f, 1.0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;  
		}
		guiColorU.a = 1.0f;
	}
	
	// FadeOutGUI
	public IEnumerator FadeOutGUI(float fadeTime){
		float t = 0;
		// t/fadeTime runs from 0 toward 1, e.g. 0.15 of 0.3 s gives alpha 0.5; the code after the
		// loop sets the final 0 and stops drawing.
		while (t < fadeTime) {
			guiColorU.a = Mathf.Lerp(1.0f, 0.0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;  
		}
		guiColorU.a = 0;
		menuVis = false;
	}
}
