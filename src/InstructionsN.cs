/*
 * Draws an instructions window with Unity's immediate-mode GUI: a "General" tab of scrolling help
 * text and pictures, and a "Controls" tab with a keyboard map whose captions switch between ground
 * and air functions. OpenStart grows the window sideways from a 2x2 dot at screen center, then
 * starts OpenFinish to grow it downward, and OpenFinish calls MenuOn to fade the contents in. The
 * frame and Done button are tinted by guiColorM and the contents by guiColorB. MenuOff fades both
 * out through FadeOutGUI, which finally clears menuVis and buttonVis so OnGUI stops drawing.
 * InitPanel, run from Awake, must set the start and end positions before OpenStart reads them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class InstructionsN : MonoBehaviour {

	public GUISkin mySkin;

	//TRANSITIONING VARIABLES
	Color guiColorM, guiColorB;

	/// <summary>
	/// Filled from the same GameObject in Awake; MenuOff writes canClick on it, so it must be found
	/// there.
	/// </summary>
	public MainMenu mainMenu;

	//WINDOW VARIABLES
	Rect instructionsWindowR, selectWindowR;
	/// <summary>
	/// Scroll offsets for the two scroll views; they are fields so each view keeps its position
	/// between OnGUI calls.
	/// </summary>
	Vector2 scrollViewVector, scrollViewVectorB;
	/// <summary>
	/// menuVis gates all drawing in OnGUI; buttonVis gates only the contents inside the window box.
	/// </summary>
	public bool menuVis, buttonVis;

	/// <summary>
	/// Final window size, the same 740x490 that ReSetRects uses.
	/// </summary>
	float endW, endH;

	/// <summary>
	/// Start positions are one pixel left of and above center, so the 2x2 starting rect sits
	/// centered; end positions are half the final size (370 = 740/2, 245 = 490/2) away from center.
	/// </summary>
	float startPosX, endPosX;
	float startPosY, endPosY;

	public Texture2D axesTX, pMarkerTX, 
					 greenTX, redTX;

	//TOOLBAR VARIABLES
	public int panelTB;
	/// <summary>
	/// Labels for the top toolbar; panelTB 0 shows the General tab and any other value shows
	/// Controls.
	/// </summary>
	public string[] panelST;

	string drivingST1, drivingST2;
	string boostST1, boostST2;
	string cashST1, cashST2;

	/// <summary>
	/// Index into keyViewST: 0 is the ground view, anything else is the air view.
	/// </summary>
	public int keyViewTB;	
	public string[] keyViewST;
	/// <summary>
	/// Parallel arrays indexed by control slot; OnGUI reads only currentST, which FlipStrings fills
	/// from groundST or airST. An empty entry is a slot whose caption is not drawn in that view.
	/// </summary>
	string[] groundST, airST, currentST;

	//INITIALIZATION 
	public InstructionsN() {

		// Alpha starts at 0, so nothing is visible until OpenStart and the fades raise it.
		guiColorM = new Color(1, 1, 1, 0);	guiColorB = new Color(1, 1, 1, 0);

		instructionsWindowR = new Rect(0, 0, 0, 0);	selectWindowR = new Rect(0, 0, 0, 0);
		scrollViewVector = Vector2.zero;		scrollViewVectorB = Vector2.zero;

	    endW = 740;			endH = 490;

	    panelST = new string[]{"General", "Controls"};
	        
	    drivingST1 = "The vehicles in Super Auto Cross " +
	    	   "work similar to most racing games except for one aspect: they can be manipulated " +
	    	   "in mid-air. When airborne the engine power is diverted to the gimbaling system " +
	    	   "which allows full control of the yaw, roll and pitch of the vehicle. This is used " +
	    	   "to perform stunts which can earn boost & cash, and to level out the car for a safe " +
	    	   "landing. It is recommended that beginners use only the roll and pitch controls at first.";

	    drivingST2 = "When comfortable with these, the yaw controls should then be experimented with. They " +
	    	   "can be very useful for correcting landing angles and performing complex acrobatics when used together " +
	    	   "with the other gimbal controls. The complete key layouts can be viewed by clicking the 'Controls' tab on the upper right.";    
	        
	    //BOOST
	    boostST1 = "Earning boost and making good use of it can be essential to winning a race, especially on the harder tracks. The primary way to gain boost is by manipulating the vehicle when airborne. You need to gimbal over a minumim amount before boost will accrue - and the more you flip, twist & turn the more boost will be earned. Even if the boost meter is full, it is still useful to continue earning boost as any surplus gained will be coverted to cash and added to your purse if you win the race.";

		boostST2 = "In race mode stunt markers are optional goals placed around the track for expert drivers who want more of a challenge. Hitting a marker will automatically add 100% to your boost. Some markers will be much tougher to reach than others, and on some tracks you may not be able to reach them all in one lap. "
				+ "You must win the race to earn the Stunt Marker Bonus, getting them all will double it! " 
				+ "In 'Hot Dog' mode stunt markers are scattered around the map for you to collect against the clock.";

		//CASH
		cashST1 = "You will need cash to buy in to some races, as well as to purchase new vehicles & upgrades. The races are all or nothing - you must place first to earn the cash. The cash prize listed for each race is only the default purse, you can go into track options and raise or lower that amount based on your settings. In addition to the Stunt Markers there are other optional goals in race mode you can achieve that will raise your purse significantly:";
  
	    cashST2 = "You can also earn a bunch of cash by competing in the 'Hot Dog' and 'Interceptor' modes. Instructions for each can be viewed from the mode select screen.";

		keyViewST = new string[] { "Ground Control", "Air Control" };

		groundST 	= new string[] { "Power Brake", string.Empty, "Rear View", string.Empty, "Reset Car", "Cam View", "Boost", "Pause Menu", "Turn Left", "Turn Right", "Gas", "Rev. Brake" };
		airST 		= new string[] { string.Empty, "Yaw Left",  "Rear View",  "Yaw Right" , "Reset Car", "Cam View", "Boost", "Pause Menu", "Roll Left", "Roll Right", "Pitch Down", "Pitch Up" };
		// Starts with the same text as groundST, to match the default keyViewTB of 0; it is a
		// separate array because FlipStrings overwrites it element by element.
		currentST 	= new string[] { "Power Brake", string.Empty, "Rear View", string.Empty, "Reset Car", "Cam View", "Boost", "Pause Menu", "Turn Left", "Turn Right", "Gas", "Rev. Brake" };

	}

	public virtual void Awake () {

		// GetComponent returns null when no MainMenu is on this GameObject, and MenuOff would then
		// fail on mainMenu.canClick.
		mainMenu = (MainMenu) GetComponent(typeof(MainMenu));

		InitPanel();
	}

	public virtual void InitPanel () {

		// A 300-wide strip centered horizontally and placed 250 below center, just under the
		// finished window's bottom edge at center + 245.
		selectWindowR = new Rect(Screen.width / 2 - 150, Screen.height / 2 + 250, 300, 32);

		// Screen.width is an int, so this is integer division; at 1280x720 the values are
		// startPosX 639, endPosX 270, startPosY 359, endPosY 115.
		startPosX = Screen.width/2 - 1;			
		endPosX = Screen.width/2 - 370;
		
		startPosY = Screen.height/2 - 1;		
		endPosY = Screen.height/2 - 245;
		
		// The window begins as a 2x2 dot that OpenStart and OpenFinish grow.
		instructionsWindowR = new Rect(startPosX, startPosY, 2, 2);

	}

	/// <summary>
	/// Puts both rects at their finished open positions at once, with the same values the open
	/// animation ends on.
	/// </summary>
	public virtual void ReSetRects () {

		selectWindowR = new Rect(Screen.width/2 - 150, Screen.height/2 + 250, 300, 32);
		instructionsWindowR = new Rect(Screen.width/2 - 370, Screen.height/2 - 245, 740, 490);
	}

	public virtual void OnGUI() {

		GUI.skin = mySkin;
		// A lower depth draws this GUI on top of OnGUI scripts with a higher depth.
		GUI.depth = -1;

		if (menuVis) {

			// GUI.color tints every control drawn after it, so the Done button and the window box
			// fade with guiColorM.
			GUI.color = guiColorM;

			GUI.BeginGroup(selectWindowR, string.Empty, "Empty");
			    
			// The button sits at x 110 with width 80, centered in the 300-wide group. MenuOff only
			// starts the fade, so the window keeps drawing until FadeOutGUI clears menuVis.
			if (GUI.Button(new Rect(110, 3, 80, 26), "Done", "ButtonXS"))	MenuOff();
				      
			GUI.EndGroup();

			// Contents are clipped to instructionsWindowR, so while the rect grows during opening
			// only the box shows.
			GUI.BeginGroup(instructionsWindowR, string.Empty, "box");

				if (buttonVis) {

					// Set after the box is drawn, so only the contents fade in with guiColorB.
					GUI.color = guiColorB; //FADE-IN BUTTONS


					//INSTRUCTIONS
					GUI.Label(new Rect(12, 8, 400, 40), "Instructions", "TitlesL");

					// GUI.Toolbar returns the clicked index and sets GUI.changed on a click.
					panelTB = GUI.Toolbar (new Rect(530, 10, 200, 30), panelTB, panelST, "Toolbar");

					//CHANGED
					if (GUI.changed) 	{

						GameManager.instance.PlaySFX(1);
						
						// Cleared so the GUI.changed check in the Controls branch does not also
						// fire in the same frame when the tab switches to Controls, which would
						// run FlipStrings and play a second sound.
						GUI.changed = false;
					}

					//DRIVER'S MANUAL
					if (panelTB == 0) {  

						//BASICS
					    GUI.BeginGroup(new Rect(20, 50, 400, 420), "The Basics", "SectionBox");

							// Backing panel a few pixels larger than the scroll view it frames.
							GUI.Box(new Rect( 10, 32, 380, 378), string.Empty, "Panel");

							// Content is 1475 tall against a 366-pixel view, so it scrolls
							// vertically. The last label ends at 1405 + 60 = 1465; text added
							// below it needs this height and the box under it raised.
							scrollViewVector = GUI.BeginScrollView(new Rect(12, 38, 373, 366), scrollViewVector, new Rect(0, 0, 356, 1475));
						            	
								GUI.Box(new Rect(0, 0, 360, 1475), string.Empty, "BasicBlue");

						        GUI.Label(new Rect(10, 4, 340, 25), "Your Vehicle", "TextBox");
						        GUI.Label(new Rect(10, 30, 340, 155), drivingST1, "Panel");

						        // A 256-pixel image placed between the first text block (ending at
						        // 185) and the second (starting at 465).
						        GUI.Label(new Rect(52, 195, 256, 256), axesTX);

						        GUI.Label(new Rect(10, 465, 340, 110), drivingST2, "Panel");

						        //BOOST
						        GUI.Label(new Rect(10, 585, 340, 25), "Boost & Stunt Markers", "TextBox");
						        GUI.Label(new Rect(10, 610, 340, 170), boostST1, "Panel");

						        // Rects inside a group are relative to it, so the image and
						        // caption below are placed from the group's corner at (100, 790).
						        GUI.BeginGroup(new Rect(100, 790, 160, 74), string.Empty, "BasicBlueD");

							        GUI.Label(new Rect(5, 5, 64, 64), pMarkerTX);
							        GUI.Label(new Rect(70, 28, 80, 20), "Stunt Marker", "NoteText");

						        GUI.EndGroup();

						        GUI.Label(new Rect(10, 870, 340, 170), boostST2, "Panel");

						        //CASH
						        GUI.Label(new Rect(10, 1050, 340, 25), "Earning Cash", "TextBox");
						        GUI.Label(new Rect(10, 1075, 340, 155), cashST1, "Panel");

						        // Three bonus rows spaced 30 pixels for the title and 25 more for
						        // the detail line.
						        GUI.BeginGroup(new Rect(35, 1235, 290, 165), string.Empty, "TextBox");

						            GUI.Label(new Rect(5, 5, 280, 20), "Air Control Bonus", "NoteText");
						            GUI.Label(new Rect(5, 30, 280, 20), "$100 X Vehicle Pitch & Roll + $150 X Vehicle Yaw.", "TextXS");

						            GUI.Label(new Rect(5, 60, 280, 20), "Stunt Marker Bonus", "NoteText");
						            GUI.Label(new Rect(5, 85, 280, 20), "$500 Per Marker - Nail them all to get the bonus.", "TextXS");

						            GUI.Label(new Rect(5, 115, 280, 20), "Boost Bonus", "NoteText");
						            GUI.Label(new Rect(5, 140, 280, 20), "$100 X Surplus Boost.", "TextXS");

						        GUI.EndGroup();

						        GUI.Label(new Rect(10, 1405, 340, 60), cashST2, "Panel");    

						    GUI.EndScrollView();

					    GUI.EndGroup();

						//TIPS & TRICKS
					    GUI.BeginGroup(new Rect(440, 50, 280, 420), "Tips & Tricks", "SectionBox");

							GUI.Box(new Rect( 10, 32, 260, 378), string.Empty, "Panel");

							// Content is 1224 tall; the last tip ends at 1109 + 105 = 1214.
							scrollViewVectorB = GUI.BeginScrollView(new Rect(12, 38, 253, 366), scrollViewVectorB, new Rect(0, 0, 236, 1224));
						            	
								GUI.Box(new Rect(0, 0, 240, 1224), string.Empty, "BasicBlue");


							    //RACE MODE
						        GUI.Label(new Rect(10, 4, 220, 25), "Race Mode", "TextBox");

						        // Tips are laid out by hand: each rect's y is the previous y plus
						        // its height plus a 10-pixel gap, for example 32 + 75 + 10 = 117.
						        GUI.Label(new Rect(10, 32, 220, 75), "The tracks are freestyle - as long as you "
						        				+ "hit your checkpoints you can drive wherever you want. If you can find a "
						        				+ "better route, use it!", "Panel");

						        GUI.Label(new Rect(10, 117, 220, 75), "Your car will slow down when sliding around turns - " 
						        				+ "braking is usually needed only on the sharp corners of the tougher tracks.", "Panel");

						        GUI.Label(new Rect(10, 202, 220, 75), "Reset will return your car to the track & give you boost "
						        				+ "to get you back in the race - but you only have 3 so use them wisely.", "Panel");

						        GUI.Label(new Rect(10, 287, 220, 75), "To be competitive in 'Chicken' races make sure you have "
						        				+ "a decent car - a stock Mako won't get you to the finish fast enough.", "Panel");

						        //HOTDOG MODE
						        GUI.Label(new Rect(10, 369, 220, 25), "Hot Dog Mode", "TextBox");

						        GUI.Label(new Rect(10, 397, 220, 105), "With enough speed and boost your car will go anywhere on the terrain - "
						        				+ "no hill is too steep! It is recommended that you have good car "
						        				+ "control before playing this mode.", "Panel");

						        GUI.Label(new Rect(10, 512, 220, 105), "Green markers may be easy to get but they only add 15 seconds to "
						        				+ "your time - try to get some yellow and red markers for more time and money. "
						        				+ "You will need the extra time as you progress in rounds!", "Panel");

						        GUI.Label(new Rect(10, 627, 220, 105), "While there may be multiple ways to grab yellow & red markers, "
						        				+ "there is always one designed solution. If you are having trouble try approaching "
						        				+ "it from different directions to find what works.", "Panel");

						        //INTERCEPTOR MODE
						        GUI.Label(new Rect(10, 737, 220, 25), "Interceptor Mode", "TextBox");

						        GUI.Label(new Rect(10, 764, 220, 105), "It is recommended that you have good car control and know the terrain "
						        				+ "well before playing this mode (practicing in Free Roam is an easy way to learn "
						        				+ "the layout of the map). This is hard!", "Panel");

						        GUI.Label(new Rect(10, 879, 220, 105), "If you need to get across the map quickly make sure to use existing "
						        				+ "tracks and smooth portions of the hills - driving straight across a bumpy "
						        				+ "section may be more direct but it will slow your car down.", "Panel");

						        GUI.Label(new Rect(10, 994, 220, 105), "When a new round starts it can help to stop for a second and "
						        				+ "figure out which direction the enemy cars are going - that way you can "
						        				+ "try to cut them off instead of chasing them around the map.", "Panel");

						        GUI.Label(new Rect(10, 1109, 220, 105), "If you flip an enemy car onto its roof or knock it into an obstacle and it "
						        				+ "stops moving there's no need to go back and hit it again as it will "
						        				+ "self-destruct after a few seconds.", "Panel");

						    GUI.EndScrollView();

					    GUI.EndGroup();
					
					//KEY CONFIGURATION
					} else {

						GUI.BeginGroup(new Rect(20, 50, 700, 430), "Controls", "SectionBox");

							GUI.BeginGroup(new Rect(10, 32, 680, 388), string.Empty, "Panel");

							GUI.Label(new Rect(35, 4, 640, 30), "The functions of some controls change when your car leaves the ground ( click to toggle control view ).", "Panel");

							// Toggles between the ground and air caption sets.
							keyViewTB   = GUI.Toolbar (new Rect(190, 33, 300, 30), keyViewTB, keyViewST);

							GUI.Label(new Rect(2, 340, 678, 45), "Red keys are optional, advanced controls for more experienced drivers. NOTE: If your keyboard is not accepting certain key combinations with the spacebar ( ex. forward, left & space ) you can also use the 'W' key for boost.", "Panel");

							//CHANGED
							if (GUI.changed) 	{

								// Runs before the key labels below read currentST, so the new
								// captions show in the same frame as the click.
								FlipStrings();

								GameManager.instance.PlaySFX(0);
								
								// Cleared so the change is handled once.
								GUI.changed = false;
							}

							GUI.Label(new Rect(5, 70, 670, 265), string.Empty, "SectionBox");

							// The key labels below are placed relative to this group, each with
							// its caption 40 pixels above or below the key.
							GUI.BeginGroup(new Rect(10, 65, 660, 280));

					    		//RESET & ALT. BOOST
					    		GUI.Label(new Rect(190, 50, 40, 40), "R", "KeysBasic");
					    		// Slot 4 in both caption arrays, so this caption is the same in
					    		// either view.
					    		GUI.Label(new Rect(190, 10, 40, 40), currentST[4] , "NoteText");
					    		
					    		GUI.Label(new Rect(100, 50, 40, 40), "W", "Keys");
					    		GUI.Label(new Rect(100, 10, 40, 40), "Alt. Boost", "NoteText");

						        //CAMERA VIEW
						        GUI.Label(new Rect(235, 50, 40, 40), "T", "KeysBasic");
						        GUI.Label(new Rect(235, 10, 40, 40), currentST[5], "NoteText");

						        //PAUSE MENU
						        GUI.Label(new Rect(450, 95, 60, 40), "Enter", "KeysBasic");
						        GUI.Label(new Rect(450, 55, 60, 40), currentST[7], "NoteText");

						        //BOOST
						        GUI.Label(new Rect(185, 185, 240, 40), "SpaceBar", "KeysBasic");
						        GUI.Label(new Rect(185, 225, 240, 40), currentST[6], "NoteText");

						        //REAR VIEW
						        GUI.Label(new Rect(105, 95, 40, 40), "S", "Keys");
						        GUI.Label(new Rect(105, 135, 40, 40), currentST[2], "NoteText");

						        //GAS
						        GUI.Label(new Rect(570, 140, 40, 40), "^", "KeysBasic");
						        GUI.Label(new Rect(570, 100, 40, 40), currentST[10], "NoteText");

						        //TURN & REVERSE
						        GUI.Label(new Rect(525, 185, 40, 40), "<", "KeysBasic");
						        GUI.Label(new Rect(525, 225, 40, 40), currentST[8], "NoteText");

						        // Middle arrow key drawn with no text; its caption comes from slot
						        // 11.
						        GUI.Label(new Rect(570, 185, 40, 40), string.Empty, "KeysBasic");
						        GUI.Label(new Rect(570, 225, 40, 40), currentST[11], "NoteText");

						        GUI.Label(new Rect(615, 185, 40, 40), ">", "KeysBasic");
						        GUI.Label(new Rect(615, 225, 40, 40), currentST[9], "NoteText");

								//GROUND CONTROL
								if (keyViewTB == 0) {

									// In the ground view A and D use the "KeysD" style with no
									// caption, while Shift shows slot 0.
									GUI.Label(new Rect(60, 95, 40, 40), "A", "KeysD");
									GUI.Label(new Rect(150, 95, 40, 40), "D", "KeysD");

									GUI.Label(new Rect(5, 140, 60, 40), "Shift", "Keys");
									GUI.Label(new Rect(5, 180, 60, 40), currentST[0], "NoteText");
								
								//AERIAL CONTROL
								} else {

									// In the air view Shift uses "KeysD" with no caption, while A
									// and D show slots 1 and 3.
									GUI.Label(new Rect(5, 140, 60, 40), "Shift", "KeysD");

									GUI.Label(new Rect(60, 95, 40, 40), "A", "Keys");
									GUI.Label(new Rect(60, 135, 40, 40), currentST[1], "NoteText");

									GUI.Label(new Rect(150, 95, 40, 40), "D", "Keys");
									GUI.Label(new Rect(150, 135, 40, 40), currentST[3], "NoteText");
								}

						        GUI.Label(new Rect(407, 13, 16, 16), greenTX);
						        GUI.Label(new Rect(419, 13, 90, 16), "Basic Controls", "NoteText");

						        GUI.Label(new Rect(523, 13, 16, 16), redTX);
						        GUI.Label(new Rect(533, 13, 121, 16), "Advanced Controls", "NoteText");

					    	GUI.EndGroup();

					    	GUI.EndGroup();

						GUI.EndGroup();

					}

		        }

		    GUI.EndGroup();
		}

	}


	public virtual void FlipStrings () {

		// keyViewTB 0 copies the ground captions and any other value copies the air captions.
		if (keyViewTB == 0) {

			// Bounded by currentST.Length, so groundST and airST must be at least as long; all
			// three hold 12 entries.
			for (int n = 0; n < currentST.Length; n++)  currentST[n] = groundST[n]; 

		} else {

			for (int n = 0; n < currentST.Length; n++)  currentST[n] = airST[n];

		}

	}   

	public virtual IEnumerator OpenStart (float time) {

		GameManager.instance.PlaySFX(2);

		GameManager.instance.FadePaneTrans();

		// Reset to the dot so each opening starts from center, whatever state the last one left.
		instructionsWindowR = new Rect(startPosX, startPosY, 2, 2);

		// The frame is shown at full alpha at once; the contents stay hidden until MenuOn sets
		// buttonVis.
		menuVis = true; guiColorM.a = 1;

		//STORE THE STARTING TIME TO LERP AGAINST
		float originalTime = time;  
		// Always 2, the width set just above.
		float startW = instructionsWindowR.width;

		while (time > 0) {

			time -= Time.deltaTime;
			// time / originalTime runs from 1 down toward 0, so the Lerp moves from start to end.
			// With time 0.5, after 0.25 s the ratio is 0.5 and the width is (740 + 2) / 2 = 371.
			// Mathf.Lerp clamps a negative ratio to 0, so the last frame lands exactly on endPosX
			// and endW. If time is 0 or less the loop is skipped and no division happens.
			instructionsWindowR.x = Mathf.Lerp(endPosX, startPosX, time / originalTime);
			instructionsWindowR.width = Mathf.Lerp(endW, startW, time / originalTime);

			yield return null;
		}

		// The vertical phase always takes 0.4 s and starts only after the horizontal phase ends.
		StartCoroutine(OpenFinish (0.4f));

	}

	public virtual IEnumerator OpenFinish (float time) {

		//STORE THE STARTING TIME TO LERP AGAINST
		float originalTime = time;  
		// Always 2, since only the width was changed in OpenStart.
		float startH = instructionsWindowR.height;

		while (time > 0) {

			time -= Time.deltaTime;
			instructionsWindowR.y = Mathf.Lerp(endPosY, startPosY, time / originalTime);
			instructionsWindowR.height = Mathf.Lerp(endH, startH, time / originalTime);

			yield return null;
		}

		// Contents fade in only after both growth phases are done.
		MenuOn();

	}


	/// <summary>
	/// Setting buttonVis lets the contents draw while guiColorB rises from 0 to 1 over 0.3 s.
	/// </summary>
	public virtual void MenuOn ()			{	buttonVis = true;	StartCoroutine(FadeInGUI (0.3f));	}
	public virtual void MenuOff ()			{  	GameManager.instance.PlaySFX(3);																										
												GameManager.instance.FadePaneOff();																										
												StartCoroutine(FadeOutGUI (0.3f));	
												// The flag on mainMenu is set right away, before the
												// 0.3 s fade-out finishes.
												mainMenu.canClick = true;	}

	public virtual IEnumerator FadeInGUI (float fadeTime) { 

		float t = 0;
		while (t < fadeTime){
			// t grows after the yield, so the first frame draws at alpha 0.
			guiColorB.a = Mathf.Lerp(0.0f, 1.0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		// The loop exits before the ratio reaches 1, so full alpha is set here.
		guiColorB.a = 1;

	}

	public virtual IEnumerator FadeOutGUI (float fadeTime) { 

		float t = 0;
		while (t < fadeTime){
			// Both alphas restart from 1 whatever their current value.
			guiColorM.a = Mathf.Lerp(1.0f, 0.0f, t/fadeTime);		guiColorB.a = Mathf.Lerp(1.0f, 0.0f, t/fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorM.a = 0;	guiColorB.a = 0;
		// Clearing menuVis stops OnGUI drawing the window; clearing buttonVis makes the next
		// opening keep the contents hidden until MenuOn.
		menuVis = false;	buttonVis = false;

	}

}
