/*
 * Shows a track options window where the player picks race style, duration and opponent strength
 * and sees the cash bonus each choice adds. StartValues seeds the choices. OpenStart grows the
 * window from a 2x2 point at screen centre, first in width and then in height through OpenFinish,
 * and MenuOn then fades in its contents. OnGUI copies each toolbar choice into the base fields and
 * refreshes the bonus labels. Done sends the base choices to ChooseTrack.UpdateTrackOptions.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode]
public class TrackOptions : MonoBehaviour {
	public GUISkin mySkin;
	public ChooseTrack trackChooser;
	/// <summary>
	/// guiColor is GUI.color captured in Awake, and guiColorF is the same colour fully transparent.
	/// guiColorM tints the window box and guiColorB its contents, and the fades lerp between the
	/// two colours.
	/// </summary>
	public Color guiColor;
	public Color guiColorF;
	public Color guiColorM;
	public Color guiColorB;

	public Rect optionsWindowR = new Rect(0,0,0,0);
	public bool menuVis;
	public bool buttonVis;
	
	public bool options2=true;

	public float endW=420;
	public float endH=500;
	
	public float startPosX;
	public float endPosX;
	public float startPosY;
	public float endPosY;

	public int baseDifficulty;
	public int baseDifficultyRev;
	public int baseStyle;
	public int baseLaps;
	public int baseAiDiff;
	
	public int styleToolBar;
	public GUIContent[] styleStrings = new GUIContent[] {new GUIContent("Forward","The default setup."),
	                                   new GUIContent("Reverse","On tracks with jumps reverse can sometimes be more difficult. You may need to boost to clear an obstacle, or brake hard upon landing to not go off the track."),
	                                   new GUIContent("Chicken Run","All you have to do is finish the race under the time limit. With your opponents driving in the opposite direction. And no restarts allowed. Good luck!")};
	public string styleBonus=string.Empty;
	
	public int lapsToolBar=1;
	public string[] lapsStrings = new string[] {"1 Lap", "3 Laps", "5 Laps"};
	public string lapsBonus=string.Empty;
	
	public int aiToolBar;
	public GUIContent[] aiStrings = new GUIContent[] {new GUIContent("Standard Ability","Your opponents will be tough, but easilly beatable with some decent driving on your part. The default setup."),
	                                 new GUIContent("Expert Skills","Your opponents will show no mercy. Beat them and get twice the cash.")};
	public string aiBonus=string.Empty;
	
	public void Awake () {
		trackChooser = (ChooseTrack)GetComponent(typeof(ChooseTrack));
		guiColor = GUI.color;
		guiColorF = new Color(guiColor.r,guiColor.g,guiColor.b,0);

		SetRects();
	}
	/// <summary>
	/// Subtracting half of endW and endH (210 and 250) centres the fully opened 420x500 window.
	/// These values are computed once from Awake, so a later screen resize needs another call.
	/// </summary>
	public void SetRects () {
		startPosX = Screen.width/2-1;
		endPosX = Screen.width/2-210;
		startPosY = Screen.height/2-1;
		endPosY = Screen.height/2-250;
		
		optionsWindowR = new Rect(startPosX,startPosY,2,2);
	}

	/// <summary>
	/// The difficulty values feed only the bonus amounts in UpdateDisplay. Style, laps and aiDiff
	/// are toolbar indices and seed both the base fields and the toolbars.
	/// </summary>
	public void StartValues (int difficulty, int difficultyRev, int style, int laps, int aiDiff) {
		baseDifficulty = difficulty;
		baseDifficultyRev = difficultyRev;
		baseStyle = style;
		baseLaps = laps;
		baseAiDiff = aiDiff;

		styleToolBar = style;
		lapsToolBar = laps;
		aiToolBar = aiDiff;
		// Chicken Run keeps the laps and opponent panels disabled, as choosing it does.
		options2 = style != 2;
	}

	public void OnGUI () {
		GUI.skin = mySkin;
		GUI.depth = -1;
		
		if (menuVis) {
			GUI.color = guiColorM;
			GUI.BeginGroup(optionsWindowR, string.Empty, "box");
			
			if (buttonVis) {
				GUI.color = guiColorB;
				GUI.Label(new Rect(12,8, 340, 40), "Track Options", "TitlesL");
				
				GUI.BeginGroup(new Rect(20, 50, 380, 400), string.Empty, "box");
					//Race Style
					GUI.BeginGroup(new Rect(10, 10, 360, 75), string.Empty, "Panel");
					GUI.Label( new Rect (20,5,150,30),"Race Style");
				
					//Bonus
					GUI.Label(new Rect(240,5,100,30), styleBonus, "TextR");
				
					styleToolBar = GUI.Toolbar( new Rect(10,35,340,30), styleToolBar, styleStrings );
					GUI.EndGroup();
				
					// GUI.changed is cleared after each panel, so each check reacts only to the
					// toolbar drawn just before it.
					if (GUI.changed) {//on Style selection
						baseStyle = styleToolBar;
						// Chicken Run (index 2) forces laps index 1 and standard opponents, and
						// the panels below are disabled so these choices stay fixed.
						if (styleToolBar == 2) {
							options2 = false;
							lapsToolBar = 1;
							baseLaps = lapsToolBar;
							aiToolBar = 0;
							baseAiDiff = 0;
						}
						else {
							options2 = true;
						}
						GUI.changed = false;
					}
					
					//Disable for Chicken Run
					GUI.enabled = options2;
					//Laps
					GUI.BeginGroup(new Rect(10, 90, 360, 75), string.Empty, "Panel");
					GUI.Label( new Rect (20,5,150,30),"Race Duration");
				
					//Bonus
					GUI.Label(new Rect(240,5,100,30), lapsBonus, "TextR");
				
					lapsToolBar = GUI.Toolbar( new Rect(10,35,340,30), lapsToolBar, lapsStrings );
					GUI.EndGroup();
				
					if (GUI.changed) {//on Laps selection
						baseLaps = lapsToolBar;
						GUI.changed = false;
					}
				
					//Opponent Strength
					GUI.BeginGroup(new Rect(10, 170, 360, 75), string.Empty, "Panel");
					GUI.Label(new Rect (20,5,150,30),"Opponent Strength");
				
					//Bonus
					GUI.Label(new Rect(240,5,100,30), aiBonus, "TextR");
				
					aiToolBar = GUI.Toolbar( new Rect(10,35,340,30), aiToolBar, aiStrings );
					GUI.EndGroup();

					if (GUI.changed) {//on Opponent selection
						baseAiDiff = aiToolBar;
						GUI.changed = false;
					}
				GUI.enabled = true;

				//Tooltip
				GUI.Label(new Rect(10,255,360,100),GUI.tooltip,"TextXS");
				
				// This runs after the labels are drawn, so new bonus text appears on the next
				// OnGUI pass, which IMGUI runs several times each frame.
				UpdateDisplay();
				GUI.EndGroup();
				
				//Done Buttons
				if (GUI.Button(new Rect(170, 460, 80, 30), "Done")) {
					SetTrackOptions();//Send back to calling script
					MenuOff();
				}
			}
			GUI.EndGroup();
		}
	}

	public void UpdateDisplay () { 
		// Chicken Run bonuses depend only on baseDifficulty: at 2, style shows +$1800 and duration
		// +$1200, with no opponent bonus. In the normal branch, baseDifficulty 2 and a trackLaps
		// entry of 3 give racePayBase 200*3*2 = 1200.
		if (styleToolBar == 2) {//Styles & Costs
			styleBonus = "+ $"+(900*baseDifficulty);
			lapsBonus = "+ $"+(600*baseDifficulty);
			aiBonus = string.Empty;
		}
		else {
			int racePayBase = 200*trackChooser.trackLaps[baseLaps]*baseDifficulty;
			if (styleToolBar == 1) {
				// Reverse pays for the difficulty gap: baseDifficultyRev 3 against baseDifficulty
				// 2 with a trackLaps entry of 3 gives (3-2)*200*3 = 600. A gap of zero or less
				// shows no style bonus.
				int revCost = (baseDifficultyRev-baseDifficulty)*200*trackChooser.trackLaps[baseLaps];
				if (revCost > 0) styleBonus = "+ $"+revCost;
				else styleBonus = string.Empty;
				lapsBonus = "+ $"+racePayBase;
				if (baseAiDiff == 0) aiBonus = string.Empty; 
				else aiBonus = "+ $"+(racePayBase+revCost);
			}
			else {
				styleBonus = string.Empty;
				lapsBonus = "+ $"+racePayBase;
				if (baseAiDiff == 0) aiBonus = string.Empty; 
				else aiBonus = "+ $"+racePayBase;
			}
		}
	}
	
	public void SetTrackOptions () {	
		trackChooser.UpdateTrackOptions(baseStyle,baseLaps,baseAiDiff);
		menuVis = false;
	}
	
	public IEnumerator OpenStart (float time) {//Opening sequence
		optionsWindowR = new Rect(startPosX,startPosY,2,2);
		menuVis = true;
		guiColorM = guiColor;
		guiColorB.a = 0;
		float originalTime = time;
		float startW = optionsWindowR.width;
		//Move Horizontal
		while (time > 0) {
			time -= Time.deltaTime;
			// time counts down, so the ratio falls from 1 to 0 and x moves from startPosX to
			// endPosX. Lerp clamps the ratio, so the last frame, where time drops below 0, lands
			// exactly on the end values.
			optionsWindowR.x = Mathf.Lerp(endPosX,startPosX,time/originalTime);
			optionsWindowR.width = Mathf.Lerp(endW,startW,time/originalTime);
			yield return null;
		}
		StartCoroutine(OpenFinish(0.4f));
	}
	public IEnumerator OpenFinish (float time) {
		
		float originalTime = time;
		float startH = optionsWindowR.height;
		//Move Vertical
		while (time > 0) {
			time -= Time.deltaTime;
			optionsWindowR.y = Mathf.Lerp(endPosY,startPosY,time/originalTime);
			optionsWindowR.height = Mathf.Lerp(endH,startH,time/originalTime);
			yield return null;
		}
		StartCoroutine(MenuOn());
	}
	public IEnumerator MenuOn () {//Fade in GUI
		// buttonVis lets OnGUI draw the contents, which start transparent because OpenStart set
		// the guiColorB alpha to 0.
		buttonVis = true;
		StartCoroutine(FadeInGUI(0.15f));
		yield return new WaitForSeconds(0.2f);
	}
	
	public void MenuOff () {
		GameManager.instance.FadePaneOff();
		StartCoroutine(FadeOutGUI(0.3f));
		trackChooser.canClick = true;
	}
	
	public IEnumerator FadeInGUI (float fadeTime) {//Fade In
		float t=0;
		while (t < fadeTime) {
			guiColorB = Color.Lerp(guiColorF,guiColor,t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
	}
	
	public IEnumerator FadeOutGUI (float fadeTime) {//Fade Out
		float t=0;
		while (t < fadeTime) {
			// Both tints fade together. Afterwards the guiColorM alpha is forced to exactly 0 and
			// menuVis is cleared, which stops drawing.
			guiColorM = Color.Lerp(guiColor,guiColorF,t/fadeTime);
			guiColorB = Color.Lerp(guiColor,guiColorF,t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorM.a=0;
		menuVis = false;
	}
}
