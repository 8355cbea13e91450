/*
 * Shows an animated game-options panel that opens and closes the same way as the credits panel,
 * but at 740 wide. It has toolbars for graphics quality, camera view, music, easy steer, mute and
 * a low quality mode. Awake copies the current choices from StatusManager into the toolbar
 * indices. Shadow, anti-aliasing, mute and low quality choices are written to StatusManager and
 * applied through GameManager as soon as they change. The other choices are stored only when Done
 * is clicked, through UpdateOptions, and GameManager.UpdatePlayerOptions runs once the close fade
 * has finished.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameOptionsN : MonoBehaviour {
	
	public GUISkin 		mySkin;
	public MainMenu 	mainMenu;
	private Color 		guiColorM		= new Color(1f, 1f, 1f, 0f);
	private Color 		guiColorB		= new Color(1f, 1f, 1f, 0f);
	private Rect 		optionsWindowR;
	private Rect 		selectWindowR;
	public bool 		menuVis 		= false;
	public bool 		buttonVis 		= false;
	public bool 		graphicsOn 		= true;
	private float 		endW 			= 740f;
	private float 		endH 			= 490f;
	private float		startPosX;
	private float		endPosX;
	private float 		startPosY;
	private float 		endPosY;
	
	//GRAPHICS QUALITY------------------
	private int shadowsTB 	= 1;
	/// <summary>
	/// Each ...TB index selects an entry of the matching ...ST label array shown by a toolbar.
	/// InitOptions replaces these starting values.
	/// </summary>
	private string[] shadowsST = new string[] {"Off","Low","Medium", "High"};
	private int aaTB = 0;
	private string[] aaST = new string[] {"Off","2X","4X", "8X"};
	private int fxTB = 1;
	private string[] fxST = new string[] {"Off","Low","High"};
	private int bloomTB = 2;
	private string[] bloomST = new string[] {"Off","Low","High"};
	private int terrainTB = 1;
	private string[] terrainST = new string[] {"Low","Medium","High"};
	private int easySteerTB = 0;
	private string[] easySteerST = new string[] {"Off","On"};
	private int lowqTB = 0;
	private string[] lowqST = new string[] {"Off","On"};
	private int camTB = 0;
	private string[] camST = new string[] {"Far","Close","In Car"};
	private int muteTB = 0;
	private string[] muteST = new string[] {"Off","On"};
	private int musicVTB = 1;
	private string[] musicVST = new string[] {"Off","On"};
	
	public virtual void Awake () {
		mainMenu = GetComponent(typeof(MainMenu)) as MainMenu;
		SetRects();
		InitOptions();
	}
	
	public virtual void Start () {

	}
	
	public virtual void SetRects () {
		// These are integer halves of the screen size. endPosX and endPosY centre the final
		// 740×490 panel, so on a 1280-wide screen endPosX is 640 − 370 = 270.
		startPosX 		= Screen.width/2 - 1;
		endPosX 		= Screen.width/2 - 370;
		startPosY 		= Screen.height/2 - 1;
		endPosY			= Screen.height/2 - 245;
		optionsWindowR 	= new Rect(startPosX, startPosY, 2, 2);		
		selectWindowR 	= new Rect(Screen.width/2 - 150, Screen.height/2 + 250, 300, 32);
		
	}
		
	/// <summary>
	/// Sets the fully open layout directly, without the animation. startPosX and the other position
	/// fields keep their values from SetRects.
	/// </summary>
	public virtual void ReSetRects () {
		selectWindowR 	= new Rect(Screen.width/2 - 150, Screen.height/2 + 250, 300, 32);
		optionsWindowR 	= new Rect(Screen.width/2 - 370, Screen.height/2 - 245, 740, 490);	
	}
	
	public virtual void InitOptions () {
		shadowsTB 	= StatusManager.instance.pShadowQ;
		aaTB 		= StatusManager.instance.pAaQ;
		fxTB 		= StatusManager.instance.pCarFXQ;
		bloomTB 	= StatusManager.instance.pCameraFXQ;
		terrainTB 	= StatusManager.instance.pTerrainQ;
		easySteerTB 	= StatusManager.instance.pMusicV;
		camTB 		= StatusManager.instance.pViewQ;
		lowqTB 		= StatusManager.instance.pLowQ;
		// With low quality mode on, the Graphics section is drawn disabled, so its individual
		// settings cannot be changed.
		if (lowqTB == 1)graphicsOn = false;
		muteTB 		= StatusManager.instance.pMute;
		musicVTB 	= StatusManager.instance.pMusic;
	}
	
	public virtual void OnGUI () {
	
		GUI.skin 	= mySkin;
		GUI.depth 	= -1;
		
		if (menuVis == true){
			GUI.color = guiColorM;
			GUI.BeginGroup(selectWindowR , "" , "Empty");
				if (GUI.Button(new Rect(110, 3, 80, 26), "Done", "ButtonXS")) {		
					// UpdateOptions runs before MenuOff, so StatusManager holds every choice by
					// the time the fade-out ends and UpdatePlayerOptions is called.
					UpdateOptions();
					MenuOff();
				}
			GUI.EndGroup();
			
			GUI.BeginGroup (optionsWindowR, "", "box");
			
				if (buttonVis == true){		
					GUI.color = guiColorB;
			
	
				GUI.Label(new Rect(12, 8, 400, 40), "Game Options", "TitlesL");
				
				//GFX
				
				GUI.BeginGroup(new Rect(20, 50, 340, 422), "Graphics", "SectionBox");
				// Everything up to the matching GUI.enabled = true is greyed out and ignores input
				// while low quality mode is on.
				GUI.enabled = graphicsOn;
				//SHADOWS
					GUI.BeginGroup(new Rect(10, 32, 320, 68), "Shadow Quality", "Panel");
						shadowsTB = GUI.Toolbar (new Rect(10, 28, 300, 30), shadowsTB, shadowsST);
						// GUI.changed stays true for any control edited earlier this frame until
						// it is reset, so each handler clears it. Without the reset, a shadow
						// change would also trigger the later sound and mute handlers.
						if (GUI.changed) {
							StatusManager.instance.pShadowQ = shadowsTB;
							GameManager.instance.SetQualityLevel();
							GameManager.instance.PlaySFX(0);
							GUI.changed = false;
						}
					GUI.EndGroup();
				//AA
				
					GUI.BeginGroup(new Rect(10, 110, 320, 68), "Anti-Aliasing", "Panel");
						aaTB = GUI.Toolbar (new Rect(10, 28, 300, 30), aaTB, aaST);
						
						if (GUI.changed) {
							StatusManager.instance.pAaQ = aaTB;
							GameManager.instance.SetAALevel();
							GameManager.instance.PlaySFX(0);
							GUI.changed = false;
						}
					GUI.EndGroup();
				//CAMERAFX
				
					GUI.BeginGroup(new Rect(10, 188, 320, 68), "Camera FX", "Panel");
						// Camera FX, Car FX and Terrain have no handler of their own. The flag
						// they raise is caught by the shared check after Easy Steer, which only
						// plays the sound, and their values are stored when Done is clicked.
						bloomTB = GUI.Toolbar (new Rect(10, 28, 300, 30), bloomTB, bloomST);	
					
					GUI.EndGroup();
				//CARFX
				
					GUI.BeginGroup(new Rect(10, 266, 320, 68), "Car FX", "Panel");
						fxTB = GUI.Toolbar (new Rect(10, 28, 300, 30), fxTB, fxST);
					GUI.EndGroup();
				//TERRAIN Q
				
					GUI.BeginGroup(new Rect(10, 344, 320, 68), "Terrain Quality", "Panel");
						terrainTB = GUI.Toolbar (new Rect(10, 28, 300, 30), terrainTB, terrainST);			
					GUI.EndGroup();
				
				GUI.enabled = true;
				GUI.EndGroup();
				
				//OTHER----------------------
				
				GUI.BeginGroup(new Rect(380, 50, 340, 422), "Other", "SectionBox");
				
				//DEFAULT CAMERA VIEW
				
					GUI.BeginGroup(new Rect(10, 32, 320, 68), "Default Camera View", "Panel");
						camTB = GUI.Toolbar (new Rect(10, 28, 300, 30), camTB, camST);		
					GUI.EndGroup();
					
				//MUSIC
				
					GUI.BeginGroup(new Rect(175, 110, 155, 68), "Music", "Panel");
					musicVTB = GUI.Toolbar (new Rect(10, 28, 135, 30), musicVTB, musicVST);
					GUI.EndGroup();
					
				//EASY STEER--------------
				
					GUI.BeginGroup(new Rect(10, 188, 320, 116), "Easy Steer", "Panel");
						easySteerTB = GUI.Toolbar (new Rect(10, 28, 300, 30), easySteerTB, easySteerST);	
						GUI.Label(new Rect(10, 57, 300, 60), "Easy steer will make the handling less touchy but your car control won't be as precise so you may have to take some sharp corners slower.", "Panel");
					GUI.EndGroup();
					
					// Catches any change since the last reset, which covers Camera FX, Car FX,
					// Terrain, camera view, music and easy steer. Clearing the flag here keeps the
					// mute and low quality checks below reacting only to their own toolbars.
					if (GUI.changed) {
						GameManager.instance.PlaySFX(0);
						GUI.changed = false;
					}

				
					
				
				//MUTE GAME
				
					GUI.BeginGroup(new Rect(10, 110, 155, 68), "Mute Game", "Panel");
					muteTB = GUI.Toolbar (new Rect(10, 28, 135, 30), muteTB, muteST);
					GUI.EndGroup();
					
					if (GUI.changed) {
						// The click sound plays only on unmuting, after MuteGame(0). Muting plays
						// no sound.
						if (muteTB == 0) {
							GameManager.instance.MuteGame(0);
							StatusManager.instance.pMute = 0;
							GameManager.instance.PlaySFX(0);
						}else{
							StatusManager.instance.pMute = 1;
							GameManager.instance.MuteGame(1);
						}
						GUI.changed = false;
					}
					
				//LOW QUALITY
				
					GUI.BeginGroup(new Rect(10, 314, 320, 98), "Low Quality Mode", "Panel");
						lowqTB = GUI.Toolbar (new Rect(10, 28, 300, 30), lowqTB, lowqST);	
						GUI.Label(new Rect(10, 57, 300, 42), "If you have tried lower graphic settings but still have performance issues try turning this on.", "Panel");
					GUI.EndGroup();
					
					if (GUI.changed) {
						// Turning low quality on forces all five graphics settings to index 0.
						// Turning it off resets them to the defaults, not to the choices made
						// before.
						if (lowqTB == 1){
							SetLowQ();
							graphicsOn = false;
						}else{
							graphicsOn = true;
							RestoreDefaults();
						}
						GameManager.instance.PlaySFX(0);
						GUI.changed = false;
					}
				
				GUI.EndGroup();	
				}
				
				
			GUI.EndGroup();		
		}
	
	}
	
	/// <summary>
	/// Only pLowQ, pShadowQ and pAaQ are stored here. The zeroed Car FX, Camera FX and Terrain
	/// indices reach StatusManager only through UpdateOptions when Done is clicked.
	/// </summary>
	public virtual void SetLowQ () {
		shadowsTB 	= 0;
		aaTB 		= 0;
		fxTB 		= 0;
		bloomTB 	= 0;
		terrainTB 	= 0;
		
		StatusManager.instance.pLowQ = lowqTB;
		StatusManager.instance.pShadowQ = shadowsTB;
		StatusManager.instance.pAaQ = aaTB;
		
		GameManager.instance.SetLowQuality();
	}
	
	/// <summary>
	/// These values match the field initialisers, so switching low quality off gives shadows Low,
	/// AA Off, Car FX Low, Camera FX High and Terrain Medium.
	/// </summary>
	public virtual void RestoreDefaults () {
		shadowsTB 	= 1;
		aaTB 		= 0;
		fxTB 		= 1;
		bloomTB 	= 2;
		terrainTB 	= 1;
		
		StatusManager.instance.pLowQ = lowqTB;
		StatusManager.instance.pShadowQ = shadowsTB;
		StatusManager.instance.pAaQ = aaTB;
		
		GameManager.instance.SetQualityLevel();
	}
	
	/// <summary>
	/// Writes the settings that are not stored when they are edited. Shadow, anti-aliasing, mute
	/// and low quality are already in StatusManager by this point. easySteerTB goes to pMusicV, the
	/// same field InitOptions reads it from.
	/// </summary>
	public virtual void UpdateOptions () {
		
		StatusManager.instance.pCarFXQ 		= fxTB;
    	StatusManager.instance.pCameraFXQ 	= bloomTB;
    	StatusManager.instance.pTerrainQ 	= terrainTB;
    	StatusManager.instance.pMusicV 		= easySteerTB;
    	StatusManager.instance.pViewQ 		= camTB;
    	StatusManager.instance.pMusic 		= musicVTB;
    	
		
	}
	
	/// <summary>
	/// Uses the same two-stage opening as the credits panel. x and width move from the 2×2 centre
	/// rect to endPosX and 740 over time seconds, then OpenFinish grows y and height over 0.4 s.
	/// </summary>
	public virtual IEnumerator OpenStart(float time){
		
		GameManager.instance.PlaySFX(2);
		GameManager.instance.FadePaneTrans();
		
		optionsWindowR = new Rect(startPosX, startPosY, 2, 2);	

		menuVis		= true;
		guiColorM.a	= 1;
	
		float originalTime 	= time;
		float startW 		= optionsWindowR.width;
	
		while (time > 0){
		
		time -= Time.deltaTime;
		
		optionsWindowR.x 		= Mathf.Lerp(endPosX, startPosX, time / originalTime);
		optionsWindowR.width	= Mathf.Lerp(endW, startW, time / originalTime);
	
		yield return null;
		
		}
		
		StartCoroutine(OpenFinish(.4f));
	}
	
	public virtual IEnumerator OpenFinish(float time){
		
		float originalTime 	= time;
		float startH 		= optionsWindowR.height;
	
		while (time > 0){
	
		time -= Time.deltaTime;
		
		optionsWindowR.y 		= Mathf.Lerp(endPosY, startPosY, time / originalTime);
		optionsWindowR.height	= Mathf.Lerp(endH, startH, time / originalTime);
		
		yield return null;
		
		}
		
		MenuOn();
	}
	
	public virtual void MenuOn(){
		buttonVis = true;
		StartCoroutine(FadeInGUI(0.3f));
	}
	
	public virtual void MenuOff(){
		GameManager.instance.PlaySFX(3);
		GameManager.instance.FadePaneOff();
		StartCoroutine(FadeOutGUI(0.3f));
		// canClick is restored immediately, before the 0.3 s fade ends.
		mainMenu.canClick = true;
	}

	
	public virtual IEnumerator FadeInGUI(float fadeTime){
	
		float t = 0;
		while ( t < fadeTime ) {	
		guiColorB.a = Mathf.Lerp(0f,1f, t / fadeTime);
		
		yield return null;
		t += Time.deltaTime;
		}
		
		guiColorB.a = 1;
	
	}
	
	public virtual IEnumerator FadeOutGUI(float fadeTime){
	
		float t = 0;
		while ( t < fadeTime ) {	
		guiColorM.a = Mathf.Lerp(1f,0f, t / fadeTime);
		guiColorB.a = Mathf.Lerp(1f,0f, t / fadeTime);
		
		yield return null;
		t += Time.deltaTime;
		}
		
		guiColorM.a = 0;
		guiColorB.a = 0;
		menuVis = false;
		buttonVis = false;
		

		// Runs only after the fade completes, not on the Done click itself.
		GameManager.instance.UpdatePlayerOptions();


	}
}
