/*
 * Shows an animated credits panel. OpenStart plays a sound, fades in a backdrop and widens the box
 * from a 2×2 rect at screen centre, then chains OpenFinish to grow it vertically, and OpenFinish
 * calls MenuOn to fade the contents in. OnGUI draws only while menuVis is set, and draws the logos
 * and labels only once buttonVis is also set. The Done button calls MenuOff, which fades
 * everything out through FadeOutGUI and hands clicks back to the MainMenu component found in
 * Awake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Credits : MonoBehaviour {
	
	public GUISkin 		mySkin;
	public MainMenu 	mainMenu;
	/// <summary>
	/// The alpha of guiColorM drives the Done bar and the panel frame, and guiColorB drives the
	/// panel contents. Both start at 0, so nothing shows before the fades run.
	/// </summary>
	private Color 		guiColorM	= new Color(1f, 1f, 1f, 0f);
	private Color 		guiColorB	= new Color(1f, 1f, 1f, 0f);
	private Rect 		creditsWindowR;
	private Rect 		selectWindowR;
	public Texture2D	harkenLogo;
	public Texture2D 	unityLogo;
	public bool 		menuVis 	= false;
	public bool 		buttonVis 	= false;
	private float 		endW 		= 280f;
	private float 		endH 		= 490f;
	public float		startPosX;
	public float		endPosX;
	public float 		startPosY;
	public float 		endPosY;
	
	
	public virtual void Awake () {
		// Replaces any value set in the Inspector with the MainMenu on the same GameObject.
		// MenuOff dereferences it, so the object needs one.
		mainMenu = GetComponent(typeof(MainMenu)) as MainMenu;
		SetRects();
	}
	
	public virtual void SetRects () {
		// Screen.width is an int, so these halves use integer division. On a 1280×720 screen
		// startPosX is 639 and endPosX is 500, which centres the final 280-wide panel.
		startPosX 		= Screen.width/2 - 1;
		endPosX 		= Screen.width/2 - 140;
		startPosY 		= Screen.height/2 - 1;
		endPosY			= Screen.height/2 - 245;
		creditsWindowR 	= new Rect(startPosX, startPosY, 2, 2);		
		selectWindowR 	= new Rect(Screen.width/2 - 150, Screen.height/2 + 250, 300, 32);	
	}
	
	/// <summary>
	/// Jumps straight to the fully open layout, matching endPosX, endPosY, endW and endH for the
	/// current screen size. The start and end position fields are not recomputed here.
	/// </summary>
	public virtual void ReSetRects () {
		selectWindowR 	= new Rect(Screen.width/2 - 150, Screen.height/2 + 250, 300, 32);
		creditsWindowR 	= new Rect(Screen.width/2 - 140, Screen.height/2 - 245, 280, 490);	
	}
	
	
	public virtual void OnGUI () {
	
		GUI.skin 	= mySkin;
		GUI.depth 	= -1;
		
		if (menuVis == true){
			GUI.color = guiColorM;
			GUI.BeginGroup(selectWindowR , "" , "Empty");
				if (GUI.Button(new Rect(110, 3, 80, 26), "Done", "ButtonXS")) {		
					MenuOff();
				}
			GUI.EndGroup();
			
			GUI.BeginGroup (creditsWindowR, "", "box");
			
				if (buttonVis == true){		
					GUI.color = guiColorB;
			
					GUI.DrawTexture(new Rect(12, 10, 256, 256), harkenLogo);
						GUI.BeginGroup(new Rect(10, 276, 260, 30), "", "SectionBox");
							GUI.Label(new Rect(10 , 8, 240, 30), "Design & Production", "TextXS");
							GUI.Label(new Rect(10 , 0, 240, 30), "Lena Brooks", "TextR");
						GUI.EndGroup();
						
						GUI.BeginGroup(new Rect(10, 318, 260, 30), "", "SectionBox");
							GUI.Label(new Rect(10 , 8, 240, 30), "Design & Support", "TextXS");
							GUI.Label(new Rect(10 , 0, 240, 30), "Victor Hale", "TextR");
						GUI.EndGroup();
						
						
						GUI.Label(new Rect(44, 358, 192, 20), "Powered by Unity", "NoteText");
					
						GUI.DrawTexture(new Rect(44, 383, 192, 96), unityLogo);
				}
			GUI.EndGroup();		
		}
	
	}
	
	public virtual IEnumerator OpenStart(float time){

		GameManager.instance.PlaySFX(2);
		GameManager.instance.FadePaneTrans();
		
		creditsWindowR = new Rect(startPosX, startPosY, 2, 2);	

		menuVis		= true;
		guiColorM.a	= 1;
	
		float originalTime 	= time;
		float startW 		= creditsWindowR.width;
	
		while (time > 0){
		
		time -= Time.deltaTime;
		
		// time counts down from originalTime, so the ratio falls from 1 toward 0 and x moves from
		// startPosX to endPosX. Mathf.Lerp clamps a negative ratio, so the last frame lands
		// exactly on the end values. For example, with 0.4 s and 0.1 s elapsed, the ratio is 0.75.
		creditsWindowR.x 		= Mathf.Lerp(endPosX, startPosX, time / originalTime);
		creditsWindowR.width	= Mathf.Lerp(endW, startW, time / originalTime);
	
		yield return null;
		
		}
		
		// The vertical stage starts only after the horizontal one ends, so the box first widens
		// and then grows taller.
		StartCoroutine(OpenFinish(.4f));
	}
	
	public virtual IEnumerator OpenFinish(float time){
		
		float originalTime 	= time;
		float startH 		= creditsWindowR.height;
	
		while (time > 0){
	
		time -= Time.deltaTime;
		
		creditsWindowR.y 		= Mathf.Lerp(endPosY, startPosY, time / originalTime);
		creditsWindowR.height	= Mathf.Lerp(endH, startH, time / originalTime);
		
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
		// Clicks are handed back at once, while the 0.3 s fade-out is still running.
		mainMenu.canClick = true;
	}

	
	public virtual IEnumerator FadeInGUI(float fadeTime){
	
		float t = 0;
		while ( t < fadeTime ) {	
		guiColorB.a = Mathf.Lerp(0f,1f, t / fadeTime);
		
		// The yield comes before t grows, so the first frame draws at alpha 0. The assignment
		// after the loop makes the final alpha exactly 1.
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
		// The flags clear only after the fade, so OnGUI keeps drawing the fading panel until its
		// alpha reaches 0.
		menuVis = false;
		buttonVis = false;
	}

}
