/*
 * Shows a profile picker for three saved players. InitLogin must run first: it centres the window,
 * reads each slot's name and bank from PlayerPrefs, and starts the fade-in that makes the
 * otherwise hidden window visible. OnGUI draws one panel per slot with an editable name and a
 * Select button. Choosing a slot copies that slot's saved data into the game through PPManager,
 * starts the main menu load and fades the window out. guiColorU's alpha is the fade state shared
 * by OnGUI and both fade coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoginGUI : MonoBehaviour {

	public GUISkin mySkin;
	/// <summary>
	/// Alpha starts at 0, so nothing is visible until FadeInGUI raises it.
	/// </summary>
	private Color guiColorU = new Color(1,1,1,0);

	public Rect loginWindowR = new Rect (0,0,0,0);

	public bool menuVis;

	public string dName1 = string.Empty;
	public int dBank1;

	public string dName2 = string.Empty;
	public int dBank2;

	public string dName3 = string.Empty;
	public int dBank3;


	public void InitLogin(){

		SetRects();
		SetDisplayPrefs();
		MenuOn();
	}


	public void SetRects(){	
		// Centres a 660x210 window, e.g. on 1280x720 it sits at x 310, y 255.
		loginWindowR.x = Screen.width /2 - 330;
		loginWindowR.y = Screen.height /2 - 105;
		loginWindowR.width = 660;
		loginWindowR.height = 210;
	}


	/// <summary>
	/// Each profile is stored as name, tab, bank after PPL.Decrypt; a missing tab or a
	/// non-number bank makes int.Parse or the index throw.
	/// </summary>
	public void SetDisplayPrefs(){
		
		string encrypted1 = PlayerPrefs.GetString("Player1");
		string record1 = PPL.Decrypt(encrypted1);   
		string[] fields1 = record1.Split("\t"[0]);
		
		dName1 = fields1[0];
		dBank1 = int.Parse(fields1[1]);
		
		
		string encrypted2 = PlayerPrefs.GetString("Player2");
		string record2 = PPL.Decrypt(encrypted2);   
		string[] fields2 = record2.Split("\t"[0]);
		
		dName2 = fields2[0];
		dBank2 = int.Parse(fields2[1]);
		
		
		string encrypted3 = PlayerPrefs.GetString("Player3");
		string record3 = PPL.Decrypt(encrypted3);   
		string[] fields3 = record3.Split("\t"[0]);
		
		dName3 = fields3[0];
		dBank3 = int.Parse(fields3[1]);

	}


	public void OnGUI () {
		
		GUI.skin = mySkin;
		// A depth of -1 draws this window over OnGUI output with a higher depth.
		GUI.depth = -1;
		if(menuVis)		
		{
		GUI.color = guiColorU;
		GUI.BeginGroup (loginWindowR, string.Empty, "box");
		
		GUI.Label(new Rect(12, 8, 400, 40), "Choose a profile...", "TitlesL");

		
		GUI.BeginGroup (new Rect(10, 50, 640, 150), string.Empty, "SectionBox");
		GUI.BeginGroup (new Rect(10, 10, 200, 130), string.Empty, "Panel");
		
		// While the name is still the literal "Name" the prompt is shown, and Select below does
		// nothing for that slot.
		if (dName1 != "Name")
			GUI.Label(new Rect(10, 6, 100, 20), "Name", "TextXS");
		else
			GUI.Label(new Rect(10, 6, 180, 20), "Enter Your Name...", "TextXS");
			
		// At most 15 characters; the edited text is what PlayerDataToGame receives.
		dName1 = GUI.TextField (new Rect(10, 26, 180, 30), dName1, 15);
		
		GUI.Label(new Rect(10, 65, 40, 30), "Bank", "TextXS");
		GUI.Label(new Rect(60, 58, 130, 30), "$"+dBank1, "TextR");
		
		
		if(GUI.Button (new Rect(10, 88, 180, 30), "Select"))
		{
			if(dName1 != "Name")
			{
				PPManager.instance.PlayerDataToGame(1, dName1);
				
				// The first argument steps through 0 to 3, and the second is the chosen slot.
				PPManager.instance.CarPrefsToGame(0,1);
				PPManager.instance.CarPrefsToGame(1,1);
				PPManager.instance.CarPrefsToGame(2,1);
				PPManager.instance.CarPrefsToGame(3,1);
				
				// Secrets are copied only when StatusManager's pSecrets is above zero.
				if(StatusManager.instance.pSecrets > 0)
				PPManager.instance.SecretsToGame(1);
				
				PPManager.instance.OptionsToGame(1);
				
				PPManager.instance.AwardsToGame(1);
				
				PPManager.instance.SetLastPlayerProfile(1);
				
				// Runs on GameManager's object rather than this one.
				GameManager.instance.StartCoroutine(GameManager.instance.LoadMainMenu());
				// menuVis stays true until the 0.3-second fade ends, so the panels stay drawn
				// until then.
				MenuOff();
			}
		}
		GUI.EndGroup (); //panel end for profile 1
		

		
		// Panels are 200 wide at x 10, 220 and 430, leaving 10-pixel gaps inside the 640-wide
		// section.
		GUI.BeginGroup (new Rect(220, 10, 200, 130), string.Empty, "Panel");

		
			if (dName2 != "Name")
				GUI.Label(new Rect(10, 6, 100, 20), "Name", "TextXS");
			else
				GUI.Label(new Rect(10, 6, 180, 20), "Enter Your Name...", "TextXS");
			
			dName2 = GUI.TextField (new Rect(10, 26, 180, 30), dName2, 15);
			
			GUI.Label(new Rect(10, 65, 40, 30), "Bank", "TextXS");
			GUI.Label(new Rect(60, 58, 130, 30), "$"+dBank2, "TextR");
		
		
		if(GUI.Button (new Rect(10, 88, 180, 30), "Select"))
		{
			// Same steps as slot 1, all with slot 2.
			if(dName2 != "Name")
			{
				PPManager.instance.PlayerDataToGame(2, dName2);
				
				PPManager.instance.CarPrefsToGame(0,2);
				PPManager.instance.CarPrefsToGame(1,2);
				PPManager.instance.CarPrefsToGame(2,2);
				PPManager.instance.CarPrefsToGame(3,2);
				
				if(StatusManager.instance.pSecrets > 0)
				PPManager.instance.SecretsToGame(2);
				
				PPManager.instance.OptionsToGame(2);
				
				PPManager.instance.AwardsToGame(2);
				
				PPManager.instance.SetLastPlayerProfile(2);
				
				GameManager.instance.StartCoroutine(GameManager.instance.LoadMainMenu());
				MenuOff();
			}
		}
		GUI.EndGroup (); //panel end for profile 2
		

		GUI.BeginGroup (new Rect(430, 10, 200, 130), string.Empty, "Panel");
		

		
			if (dName3 != "Name")
				GUI.Label(new Rect(10, 6, 100, 20), "Name", "TextXS");
			else
				GUI.Label(new Rect(10, 6, 180, 20), "Enter Your Name...", "TextXS");
			
			dName3 = GUI.TextField (new Rect(10, 26, 180, 30), dName3, 15);
			
			GUI.Label(new Rect(10, 65, 40, 30), "Bank", "TextXS");
			GUI.Label(new Rect(60, 58, 130, 30), "$"+dBank3, "TextR");
			
		if(GUI.Button (new Rect(10, 88, 180, 30), "Select"))
		{
			if(dName3 != "Name")
			{
				PPManager.instance.PlayerDataToGame(3, dName3);
				
				PPManager.instance.CarPrefsToGame(0,3);
				PPManager.instance.CarPrefsToGame(1,3);
				PPManager.instance.CarPrefsToGame(2,3);
				PPManager.instance.CarPrefsToGame(3,3);
				
				if(StatusManager.instance.pSecrets > 0)
				PPManager.instance.SecretsToGame(3);
				
				PPManager.instance.OptionsToGame(3);
				
				PPManager.instance.AwardsToGame(3);
				
				PPManager.instance.SetLastPlayerProfile(3);
				
				GameManager.instance.StartCoroutine(GameManager.instance.LoadMainMenu());
				MenuOff();
			}
		}
		GUI.EndGroup (); //panel end for profile 3
		GUI.EndGroup (); //groupBox end  1
		
		
		// Closes the outer window group opened with the title.
		GUI.EndGroup ();
		
		}
			
	}



	public void MenuOn()
	{	menuVis = true;
		StartCoroutine(FadeInGUI(0.5f));
	}


	public void MenuOff()
	{	GameManager.instance.PlaySFX(3);
		StartCoroutine(FadeOutGUI(0.3f));
	}


	/// <summary>
	/// Alpha is t/fadeTime, e.g. 0.25 s into a 0.5 s fade it is 0.5; the first frame shows 0
	/// because t grows after the yield.
	/// </summary>
	public IEnumerator FadeInGUI(float fadeTime) {
	         float t = 0.0f;
	         while(t < fadeTime) {
	                 guiColorU.a = Mathf.Lerp(0, 1, t/fadeTime);
	                 yield return null;
	                 t+=Time.deltaTime;
	         }
	         // The loop stops just short of fadeTime, so full opacity is set here.
	         guiColorU.a = 1.0f;
	 }
	 
	 public IEnumerator FadeOutGUI(float fadeTime) {
	         float t = 0.0f;
	         while(t < fadeTime) {
	                 guiColorU.a = Mathf.Lerp(1, 0, t/fadeTime);
	                 yield return null;
	                 t+=Time.deltaTime;
	         }
	          guiColorU.a = 0;
	          menuVis = false;
	          // Disabling the component stops OnGUI, so the window is no longer drawn or
	          // clickable.
	          enabled = false;
	 }
}
