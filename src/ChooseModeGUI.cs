/*
 * Draws a mode-selection panel with Unity's immediate-mode GUI. A bracket window grows from a 2x2
 * point at screen centre, first widening and then growing in height. Then a two-column grid of
 * mode images fades in, with a description and rule lines for the highlighted mode. InitPanel
 * starts the chain OpenStart, OpenFinish, MenuOn, FadeInGUI; Back and Select both lead through
 * MenuOff to FadeOutGUI. The shared index modeSet picks the text lines, the HUD, and the step that
 * runs once the fade ends: a stager stage, or car prefabs handed to GameManager.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ChooseModeGUI : MonoBehaviour
{
	public GUISkin mySkin;
	
	public SetupStager stager;
	
	private Color guiColorM = Color.white;
	private Color guiColorB = Color.white;
	
	private Rect modeWindowR = new Rect(0, 0, 0, 0);
	private Rect labelWindowR = new Rect(0, 0, 0, 0);
	private Rect selectWindowR = new Rect(0, 0, 0, 0);
	
	public int modeSelectTB;
	public Texture[] modeTXs;
	public int modeSet;
	
	/// <summary>
	/// These six four-entry arrays are indexed by modeSet, so the grid needs no more than four
	/// textures in modeTXs to keep the index inside them.
	/// </summary>
	private string[] modeInstStrings = new String[]{
		"Race against opponents on dirt, asphalt and stunt tracks. Includes options to set length, difficulty and race style.",
		"Race against the clock to collect stunt markers for cash. Each marker hit will also add valuable seconds to your timer. Make it to round 12 to receive a $100,000 bonus. Difficult!",
		"There are illegally modified cars in the circuit and its your job to stop them before time runs out. Ram their vehicles until the fuel cells explode to earn cash & add time to your clock. Make it to round 12 to unlock the V8 Interceptor for puchase. Very difficult!",
		"Pracice your driving and air control skills, search for secrets or just explore the map. Find all 20 secrets to receive a $100,000 bonus."
	};
	private string[] resetStrings = new String[]{
		"- Car Resets To Track",
		"- Car Resets In Place",
		"- Car Resets In Place",
		"- Car Resets In Place"
	};
	private string[] damageStrings = new String[]{
		"- Car Collisions Cause Damage",
		"- Your Car Is Invincible",
		"- Your Car Is Invincible",
		"- Your Car Is Invincible"
	};
	private string[] boostStrings = new String[]{
		"- Earn Boost With Pro Markers & In Air Control",
		"- Boost Recharges When Low",
		"- Boost Recharges When Low",
		"- Boost Recharges When Low"
	};
	private string[] airCStrings = new String[]{
		"- Earn Cash With In Air Control",
		"- Green Marker: $150 & 15 Seconds",
		"- Car Destroyed: $200-2000 & 60 Seconds",
		""
	};
	
	/// <summary>
	/// An empty string leaves that rule line blank for modes that have fewer rules.
	/// </summary>
	private string[] rule5Strings = new String[]{
		"",
		"- Yellow Marker: $200 & 30 Seconds",
		"",
		""
	};
	private string[] rule6Strings = new String[]{
		"",
		"- Red Marker: $500 & 60 Seconds",
		"",
		""
	};
	
	public bool menuVis;
	public bool buttonVis;
	public bool nextActive = true;
	
	/// <summary>
	/// The final window size. endPosX is set to centre minus 271, which is half of 542, so the
	/// opened window sits centred horizontally.
	/// </summary>
	private float endW = 542;
	private float endH = 490;
	
	public float startPosX;
	public float endPosX;
	public float startPosY;
	public float endPosY;
	
	public GameObject playerCam;
	public GameObject[] playerHUDs;
	public GameObject[] intCars;
	public GameObject[] intCarsLQ;
	public GameObject intRim;
	public GameObject intRimLQ;
	public GameObject jRabbit;
	public GameObject jRabbitLQ;
	
	public bool menuBack;
	
	/// <summary>
	/// For a 1920x1080 screen, the window starts at (959, 539) and ends at (689, 295), which is
	/// centre minus half of 542x490.
	/// </summary>
	public virtual void  InitPanel (){
		labelWindowR = new Rect(Screen.width/2-150, Screen.height/2-285, 300, 40);
		selectWindowR = new Rect(Screen.width/2-350, Screen.height/2+250, 700, 32);
		
		startPosX = Screen.width/2-1;
		endPosX = Screen.width/2-271;
		startPosY = Screen.height/2-1;
		endPosY = Screen.height/2-245;
		modeWindowR = new Rect(startPosX, startPosY, 2, 2);
		
		menuBack = false;
		nextActive = true;
		StartCoroutine(OpenStart(0.15f));
	}
	
	/// <summary>
	/// Sets the rectangles straight to the layout the opening animation ends on, with no animation.
	/// </summary>
	public virtual void  ReSetRects (){
		labelWindowR = new Rect(Screen.width/2-150, Screen.height/2-285, 300, 40);
		selectWindowR = new Rect(Screen.width/2-350, Screen.height/2+250, 700, 32);
		modeWindowR = new Rect(Screen.width/2-271, Screen.height/2-245, 542, 490);
	}
	
	public virtual void  OnGUI (){
		GUI.skin = mySkin;
		
		// A lower depth draws this GUI over GUI scripts that use a higher depth.
		GUI.depth = -1;
			
		if (menuVis) {
			GUI.color = guiColorM;
			GUI.Label(labelWindowR, "Choose your mode . . .", "Titles");
			
			GUI.BeginGroup(selectWindowR, "", "Empty");
			// Back and Select are off from the first click until the panel opens again, so the
			// fade-out and the next step run once.
			GUI.enabled = nextActive;
			if (GUI.Button(new Rect(10, 3, 50, 26), "Back", "ButtonXS")){
				menuBack = true;
				MenuOff();
			}
				
			if (GUI.Button(new Rect(310, 3, 80, 26), "Select", "ButtonXS")){
				SetSelection();
			}
			GUI.enabled = true;
			GUI.EndGroup();
			
			GUI.BeginGroup(modeWindowR, "", "brackets");
		
				if (buttonVis) {
				GUI.color = guiColorB;
					// The grid uses two columns. Only a change made by the user updates modeSet
					// and plays sound 0, and GUI.changed is then cleared.
					modeSelectTB = GUI.SelectionGrid(new Rect(10, 10, 522, 276), modeSelectTB, modeTXs, 2, "SelectPanes");
					if (GUI.changed){
						modeSet = modeSelectTB;
						GameManager.instance.PlaySFX(0);
						GUI.changed = false;
					}
				
					GUI.BeginGroup(new Rect(10, 295, 522, 194), "", "Empty");
						
						GUI.BeginGroup(new Rect(0, 0, 220, 184), " Description", "BoxNoBracket");
							GUI.Label(new Rect(10, 27, 200, 130), modeInstStrings[modeSet], "TextXS");
						GUI.EndGroup();
						
						GUI.BeginGroup(new Rect(230, 0, 292, 184), " Rules", "BoxNoBracket");
							GUI.Label(new Rect(10, 27, 272, 20), resetStrings[modeSet], "TextXS");
							GUI.Label(new Rect(10, 52, 272, 20), damageStrings[modeSet], "TextXS");
							GUI.Label(new Rect(10, 77, 272, 20), boostStrings[modeSet], "TextXS");
							GUI.Label(new Rect(10, 102, 272, 20), airCStrings[modeSet], "TextXS");
							GUI.Label(new Rect(10, 127, 272, 20), rule5Strings[modeSet], "TextXS");
							GUI.Label(new Rect(10, 152, 272, 20), rule6Strings[modeSet], "TextXS");
						GUI.EndGroup();
						
					GUI.EndGroup();
				}
				
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Writes camera, mode and HUD into GameManager before the fade, so playerHUDs needs an entry
	/// for every selectable mode.
	/// </summary>
	public virtual void  SetSelection (){
		GameManager.instance.playerCam = playerCam;
		GameManager.instance.gameMode = modeSet;
		GameManager.instance.playerHUD = playerHUDs[modeSet];
		MenuOff();
	}
	
	/// <summary>
	/// time/originalTime falls from 1 to 0, so each Lerp moves from the start value to the end
	/// value. For 0.15 s at 0.05 s per frame, the width goes to about 182, then 362, then 542. Once
	/// time is negative, Lerp clamps the width to endW.
	/// </summary>
	public virtual IEnumerator OpenStart ( float time  ){
		GameManager.instance.PlaySFX(2);
		modeWindowR = new Rect(startPosX, startPosY, 2, 2);
		menuVis = true;
		guiColorM.a = 1;
		
		float originalTime = time;
		float startW = modeWindowR.width;
		
		while(time > 0){
			time -= Time.deltaTime;
			modeWindowR.x = Mathf.Lerp(endPosX, startPosX, time / originalTime);
			modeWindowR.width = Mathf.Lerp(endW, startW, time / originalTime);
			
			yield return null;
		}
		StartCoroutine(OpenFinish(0.4f));
	}
	
	/// <summary>
	/// y rises by 244 while height grows by 488, so the window opens evenly above and below the
	/// centre line.
	/// </summary>
	public virtual IEnumerator OpenFinish ( float time  ){
			
		float originalTime = time;
		float startH = modeWindowR.height;
		
		while(time > 0){
			time -= Time.deltaTime;
			modeWindowR.y = Mathf.Lerp(endPosY, startPosY, time / originalTime);
			modeWindowR.height = Mathf.Lerp(endH, startH, time / originalTime);
			
			yield return null;
		}
		MenuOn();
	}
	
	/// <summary>
	/// Only guiColorB fades in here; the title and button row already use guiColorM, whose alpha
	/// OpenStart set to 1.
	/// </summary>
	public virtual void MenuOn (){
		buttonVis = true;
		StartCoroutine(FadeInGUI(0.3f));
	}
	
	public virtual void MenuOff (){
		nextActive = false;
		GameManager.instance.PlaySFX(3);
		StartCoroutine(FadeOutGUI(0.3f));
	}
	
	/// <summary>
	/// t grows only after the yield, so the first frame draws at alpha 0. The last line makes the
	/// alpha exactly 1 even if the loop ends short.
	/// </summary>
	public virtual IEnumerator FadeInGUI ( float fadeTime  ){
		float t = 0;
		while (t < fadeTime) {
			guiColorB.a = Mathf.Lerp(0, 1, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorB.a = 1;
	}
	
	/// <summary>
	/// Both colours fade together. menuVis goes false only after the fade, and only then does the
	/// next setup step begin.
	/// </summary>
	public virtual IEnumerator FadeOutGUI ( float fadeTime  ){
		float t = 0;
		while (t < fadeTime) {
			guiColorM.a = Mathf.Lerp(1, 0, t / fadeTime);
			guiColorB.a = Mathf.Lerp(1, 0, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorM.a = 0;
		guiColorB.a = 0;
		menuVis = false;
		// menuBack is set only by Back, and InitPanel resets it, so Select always reaches the mode
		// branches.
		if(!menuBack){
			// Mode 0 moves the stager to stage 1.
			if(modeSet == 0){
				stager.StartCoroutine(stager.NextStage(1));
			}
			else if(modeSet == 1){
				// lowQ swaps in the LQ prefabs; the rest of the branch is the same.
				if(!GameManager.instance.lowQ){
					GameManager.instance.pCarRim = intRim;
					GameManager.instance.pCar = jRabbit;
					GameManager.instance.StartCoroutine(GameManager.instance.OpenPlayer());
				}
				else{
					GameManager.instance.pCarRim = intRimLQ;
					GameManager.instance.pCar = jRabbitLQ;
					GameManager.instance.StartCoroutine(GameManager.instance.OpenPlayer());
				}
			}
			else if(modeSet == 2){
				if(!GameManager.instance.lowQ){
					GameManager.instance.pCarRim = intRim;
					// intCars and intCarsLQ hold the player car at index 0 and three AI cars at 1
					// to 3, so each array needs at least four entries.
					GameManager.instance.pCar = intCars[0];
					GameManager.instance.aiCars = intCars[1];
					GameManager.instance.aiCarsAlt = intCars[2];
					GameManager.instance.aiCarsAlt2 = intCars[3];
					GameManager.instance.StartCoroutine(GameManager.instance.OpenPlayer());
				}
				else{
					GameManager.instance.pCarRim = intRimLQ;
					GameManager.instance.pCar = intCarsLQ[0];
					GameManager.instance.aiCars = intCarsLQ[1];
					GameManager.instance.aiCarsAlt = intCarsLQ[2];
					GameManager.instance.aiCarsAlt2 = intCarsLQ[3];
					GameManager.instance.StartCoroutine(GameManager.instance.OpenPlayer());
				}
			}
			else{
				// Any modeSet other than 0, 1 or 2 goes to stage 2.
				stager.StartCoroutine(stager.NextStage(2));
			}		
		}
		else{
			// Back returns through GameManager's OpenMenuBack instead of any stage.
			GameManager.instance.StartCoroutine(GameManager.instance.OpenMenuBack());
		}
	}
	
	public virtual void Main (){}
}
