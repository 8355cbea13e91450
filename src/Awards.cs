/*
 * Shows an animated awards panel that lists 30 awards, each with a status icon. Awake caches the
 * MainMenu and runs InitPanel, which works out the window's centred start and end positions and
 * copies the award states from StatusManager. OpenStart grows the window from a 2x2 point into a
 * horizontal bar, then hands off to OpenFinish to grow it vertically, and then MenuOn fades in the
 * contents. OnGUI draws the window only while menuVis is set, and its contents only while
 * buttonVis is set. Each of those layers has its own tint colour, and the fade coroutines drive
 * that colour's alpha. The Done button calls MenuOff, which fades everything out and gives clicks
 * back to MainMenu.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Awards : MonoBehaviour
{
    public GUISkin mySkin;                          

    /// <summary>
    /// Both colours start fully transparent, and the coroutines change only their alpha. guiColorM
    /// tints the frame and the Done button. guiColorB tints the contents drawn once buttonVis is
    /// true.
    /// </summary>
    private Color guiColorM = new Color(1,1,1,0);	//menus
	private Color guiColorB = new Color(1,1,1,0);	//buttons

	public MainMenu mainMenu;

    /// <summary>
    /// OpenStart and OpenFinish animate this rect, and OnGUI reads it every frame, so the window's
    /// size changes as the coroutines run.
    /// </summary>
    private Rect awardsWindowR = new Rect(0,0,0,0);
    private Rect selectWindowR = new Rect(0,0,0,0);

    /// <summary>
    /// The scroll position is kept in a field so it survives between frames. Nothing resets it, so
    /// it also carries over from one opening of the panel to the next.
    /// </summary>
    private Vector2 scrollViewVector = Vector2.zero;

    public bool menuVis = false;                    //menu visibility
    public bool buttonVis = false;                  //visibility
    	
	/// <summary>
	/// These are the final window size. endPosX and endPosY subtract half of them (370 and 245)
	/// from the screen centre.
	/// </summary>
	private float endW = 740.0f;					//static end window sizes                     
	private float endH = 490.0f;					

    /// <summary>
    /// The start positions sit one pixel left of and above the screen centre, so the 2x2 starting
    /// rect is centred. The end positions centre the 740x490 window.
    /// </summary>
    private float startPosX;							//start an end pos for start up animation
	private float endPosX;
	private float startPosY;
	private float endPosY;

    /// <summary>
    /// This is a snapshot of StatusManager.instance.pAwards taken in InitPanel. Each value is used
    /// directly as an index into awardTXs, so every value must be a valid index of that array.
    /// </summary>
    int[] awardStatus = new int[30];			
    public Texture2D[] awardTXs;			//button textures: intro, earned, locked

    string awardsInfo = string.Empty;       //make sure it's empty


	public virtual void Awake()
	{
		// The MainMenu is looked up on the same GameObject. MenuOff dereferences mainMenu, so if
		// the component is missing the failure shows up there.
		mainMenu = GetComponent(typeof(MainMenu)) as MainMenu;
		InitPanel();
	}

	//start up things
	public virtual void InitPanel()
	{  
		// The Done bar is 300x32 and centred horizontally. Its top is 250 px below the centre,
		// which is 5 px below the bottom edge of the fully opened window (centre + 245).
		selectWindowR = new Rect(Screen.width/2-150,Screen.height/2+250,300,32);

		// Screen.width/2 is integer division. For example, on a 1280-wide screen startPosX is 639
		// and endPosX is 270. Since 270 + 740 = 1010 = 1280 - 270, the open window is centred.
		startPosX = Screen.width/2-1;
		endPosX = Screen.width/2-370;
		
		startPosY = Screen.height/2-1;
        endPosY = Screen.height / 2 - 245;
        
		// The window stays collapsed to a 2x2 rect at the centre until OpenStart animates it.
		awardsWindowR = new Rect(startPosX,startPosY,2,2);

        // The ints are copied element by element, so later changes to pAwards are not seen here
        // until InitPanel runs again. pAwards needs at least 30 entries, or this loop throws.
        for (int i = 0; i < 30; i++)
        {
            awardStatus[i] = StatusManager.instance.pAwards[i];
        }
	}

	//reset rects from menu
	public virtual void ReSetRects()
	{
		// Sets the final open geometry at once from the current screen size. It does not recompute
		// the startPos and endPos fields, so a later OpenStart still animates between the
		// positions computed in InitPanel.
		selectWindowR = new Rect(Screen.width/2-150,Screen.height/2+250,300,32);
		awardsWindowR = new Rect(Screen.width/2-370,Screen.height/2-245,740,490);
	}


    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        // A depth of -1 draws this GUI over the OnGUI output of scripts with a higher depth.
        GUI.depth = -1;

        //menu visible
        if (menuVis == true)
        {
            // The frame colour is applied before drawing the Done bar and the window box.
            GUI.color = guiColorM;

            // This group uses selectWindowR, which is not animated. The Done button therefore
            // appears at full size while the window is still growing, tinted by guiColorM, which
            // OpenStart makes opaque.
            GUI.BeginGroup(selectWindowR, string.Empty, "Empty");

            //done
			if (GUI.Button(new Rect(110,3,80,26),"Done","ButtonXS"))
			{
				MenuOff();
			}
            
            GUI.EndGroup();

            //main window
            GUI.BeginGroup(awardsWindowR, string.Empty, "box");

            if (buttonVis == true)
            {
                // The contents switch to guiColorB. Its alpha is still 0 when MenuOn sets
                // buttonVis, and FadeInGUI raises it to 1.
                GUI.color = guiColorB;

                //set label
                GUI.Label(new Rect(12, 8, 400, 40), "Awards", "TitlesL");

                //main rect
                GUI.BeginGroup(new Rect(20, 50, 700, 420), string.Empty, "SectionBox");

                GUI.Label(new Rect(10, 10, 680, 35), "These are progress awards and optional achievments you can complete to earn more points. If specified please make sure your race settings match the notes listed below when choosing the track. Otherwise use the defaults.", "NoteText");

                GUI.Box(new Rect(10, 52, 680, 358), string.Empty, "Panel");

                // The viewport is 346 px tall over 1803 px of content. Rows are 50 px tall at 60
                // px spacing starting at y 6, so row i sits at 6 + 60*i. The last row, index 29,
                // spans 1746 to 1796, inside the content height. A new row needs its own y and
                // possibly a larger content height.
                scrollViewVector = GUI.BeginScrollView(new Rect(12, 58, 673, 346), scrollViewVector, new Rect(0, 0, 656, 1803));
                GUI.Box(new Rect(0, 0, 660, 1475), string.Empty, "BasicBlue");

                ///////////////////////////// Bling I
                GUI.BeginGroup(new Rect(10, 6, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Bling I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Repaint your car.  2500 Points", "TextXS");
                
			    // The icon texture is chosen by the award's status value. At x 599 with a width of
			    // 32, it ends 9 px from the right edge of the 640-wide row. Every row below
			    // repeats this pattern, with the awardStatus index following the row order.
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[0]]);
                GUI.EndGroup();

                ///////////////////////////// Explorer I
                GUI.BeginGroup(new Rect(10, 66, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Explorer I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "FREE ROAM: Find a secret.  5000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[1]]);
                GUI.EndGroup();
                
                ///////////////////////////// Smart Shopper I
                GUI.BeginGroup(new Rect(10, 126, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Smart Shopper I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Purchase a speed or pickup upgrade for your" +
                " car.  7000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[2]]);
                GUI.EndGroup();

                ///////////////////////////// Rookie I
                GUI.BeginGroup(new Rect(10, 186, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Rookie I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Easy Does It'" + 
                    ": Reverse, 1-Lap, Standard.  10,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[3]]);
                GUI.EndGroup();

                //////////////////////////// Rookie II
                GUI.BeginGroup(new Rect(10, 246, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Rookie II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "HOT DOG: Make it past the first round." +
                "  15,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[4]]);
                GUI.EndGroup();
                
                ///////////////////////////// Bling II
                GUI.BeginGroup(new Rect(10, 306, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Bling II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Purchase a set of rims for your car.  15,000 Points", "TextXS");

			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[5]]);
                GUI.EndGroup();

                ///////////////////////////// Rookie III
                GUI.BeginGroup(new Rect(10, 366, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Rookie III", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "INTERCEPTOR: Make it past the first round.  20,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[6]]);
                GUI.EndGroup();
                
                ///////////////////////////// Low Rider I
                GUI.BeginGroup(new Rect(10, 426, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Low Rider I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Easy Does It'" + 
                    " with 'In Car' camera - change with 'T' before" +
                    " cars move.  50,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[7]]);
                GUI.EndGroup();

                ///////////////////////////// Big Spender I
                GUI.BeginGroup(new Rect(10, 486, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Big Spender I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Purchase your first car.  75,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[8]]);
                GUI.EndGroup();
                
                ///////////////////////////// Rising Star
                GUI.BeginGroup(new Rect(10, 546, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Rising Star", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Switchback Attack'" + 
                ": Reverse, 1-Lap, Expert.  90,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[9]]);
                GUI.EndGroup();
                
                ///////////////////////////// Daredevil
                GUI.BeginGroup(new Rect(10, 606, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Daredevil", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'The Big Hill" + 
                "': Chicken style.  100,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[10]]);
                GUI.EndGroup();

                ///////////////////////////// Easy Rider
                GUI.BeginGroup(new Rect(10, 666, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Easy Rider", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Bunny Hop' with NO damage" + 
                ": 3-Laps, Expert.  125,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[11]]);
                GUI.EndGroup();
                
                ///////////////////////////// Dead Weight
                GUI.BeginGroup(new Rect(10, 726, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Dead Weight", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Atomic Drop" + 
                "' with NO air control bonus.  150,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[12]]);
                GUI.EndGroup();

                ///////////////////////////// Going Pro
               GUI.BeginGroup(new Rect(10, 786, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Going Pro", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Eye Of The Needle'" + 
                ": 1-Lap, Expert.  175,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[13]]);
                GUI.EndGroup();

                ///////////////////////////// Speed Demon I
                GUI.BeginGroup(new Rect(10, 846, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Speed Demon I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'What Goes Up" + 
                "' in less than 0:58 seconds: Forward, 1-Lap, Expert.  200,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[14]]);
                GUI.EndGroup();
                
                ///////////////////////////// Precision
                GUI.BeginGroup(new Rect(10, 906, 640, 50), string.Empty, "TextBox");
    
                GUI.Label(new Rect(8, 5, 400, 20), "Precision", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Bunny Hop'" + 
                " hitting all Stunt Markers: 1-Lap, Expert.  250,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[15]]);
                GUI.EndGroup();

                ///////////////////////////// Low Rider II
                GUI.BeginGroup(new Rect(10, 966, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Low Rider II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Rollercoaster" + 
                    "' with 'In Car' camera - change with 'T'" +
                    " before cars move.  300,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[16]]);
                GUI.EndGroup();
                
                ///////////////////////////// Showoff I
                GUI.BeginGroup(new Rect(10, 1026, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Showoff I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Atomic Drop' with at least $3000 air control bonus" + 
                ": 3-Laps, Expert.  350,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[17]]);
                GUI.EndGroup();

                ///////////////////////////// Explorer II
                GUI.BeginGroup(new Rect(10, 1086, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Explorer II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "FREE ROAM: Find all 20 secrets.  400,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[18]]);
                GUI.EndGroup();
                
                ///////////////////////////// Big Spender II
                GUI.BeginGroup(new Rect(10, 1146, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Big Spender II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Purchase all cars.  500,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[19]]);
                GUI.EndGroup();

                ///////////////////////////// Showoff II
               GUI.BeginGroup(new Rect(10, 1206, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Showoff II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "HOT DOG: Get to round 5 hitting ONLY yellow" +
                    " and red stunt markers.  600,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[20]]);
                GUI.EndGroup();

                ///////////////////////////// Speed Demon II
                GUI.BeginGroup(new Rect(10, 1266, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Speed Demon II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'The High Road' in less than 1:10" + 
                ": Forward, 1-Lap, Expert.  650,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[21]]);
                GUI.EndGroup();
                
                ///////////////////////////// Smart Shopper II
                GUI.BeginGroup(new Rect(10, 1326, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Smart Shopper II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Purchase all speed and pickup upgrades for" +
                " all four cars.  750,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[22]]);
                GUI.EndGroup();
                
                ///////////////////////////// Fingers of Steel I
                GUI.BeginGroup(new Rect(10, 1386, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Fingers of Steel I", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "RACE: Win 'Eye of the Needle'" + 
                ": 5-Laps, Expert.  800,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[23]]);
                GUI.EndGroup();
                
                ///////////////////////////// Low Rider III
                GUI.BeginGroup(new Rect(10, 1446, 640, 50), string.Empty, "TextBox");
    
                GUI.Label(new Rect(8, 5, 400, 20), "Low Rider III", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "INTERCEPTOR: Get to round 6 with 'In Car' camera " +
                    "- change with 'T' before" +
                    " cars move.  900,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[24]]);
                GUI.EndGroup();
                
                ///////////////////////////// Bling III
                GUI.BeginGroup(new Rect(10, 1506, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Bling III", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Purchase all rims for all four cars.  1,000,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[25]]);
                GUI.EndGroup();
                
                ///////////////////////////// Low Rider IV
                GUI.BeginGroup(new Rect(10, 1566, 640, 50), string.Empty, "TextBox");

                GUI.Label(new Rect(8, 5, 400, 20), "Low Rider IV", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "HOT DOG: Get to round 6 with 'In Car' camera -" +
                " change with 'T' before" +
                " cars move.  1,500,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[26]]);
                GUI.EndGroup();

                ///////////////////////////// Fingers of Steel II
                GUI.BeginGroup(new Rect(10, 1626, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Fingers of Steel II", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "INTERCEPTOR: Get to round 25.  2,000,000" +
                " Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[27]]);
                GUI.EndGroup();
                
                ///////////////////////////// Fingers of Steel III
                GUI.BeginGroup(new Rect(10, 1686, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Fingers of Steel III", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "HOT DOG: Get to round 20.  5,000,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[28]]);
                GUI.EndGroup();
                
                ///////////////////////////// Shogun
                GUI.BeginGroup(new Rect(10, 1746, 640, 50), string.Empty, "TextBox");
                
                GUI.Label(new Rect(8, 5, 400, 20), "Shogun", "BasicText");
                GUI.Label(new Rect(8, 26, 624, 16), "Earn all of the awards above.  10,000,000 Points", "TextXS");
			    GUI.DrawTexture(new Rect(599, 9, 32, 32), awardTXs[awardStatus[29]]);
                GUI.EndGroup();

                // The Begin and End calls must balance and close in reverse order: first the
                // scroll view, then the SectionBox group, then the window group below.
                GUI.EndScrollView();

                GUI.EndGroup();
            }

            // The window group is closed outside the buttonVis check, so the empty box is drawn
            // during the opening animation while the contents are hidden.
            GUI.EndGroup();
        }
    }

    //Start Up
    public virtual IEnumerator OpenStart(float time)
    {
        // The sound and the pane transition start together with the opening animation.
        GameManager.instance.PlaySFX(2);
        GameManager.instance.FadePaneTrans();

        // The rect is reset to 2x2 at the centre, so every opening starts from the point even if
        // an earlier one left the window at full size.
        awardsWindowR = new Rect(startPosX, startPosY, 2, 2);

        menuVis = true;
        // The frame becomes opaque at once; only the contents fade in later.
        guiColorM.a = 1;

        float originalTime = time;
        float startW = awardsWindowR.width;

        while (time > 0)
        {
            time -= Time.deltaTime;

            // Lerp(end, start, time/originalTime) runs backwards. On the first frame the ratio is
            // near 1, giving values near the start, and as time falls to 0 the values reach the
            // end. Mathf.Lerp clamps the ratio, so overshooting below 0 on the last frame still
            // lands exactly on endPosX and endW. For time 0.4, after 0.1 s the ratio is 0.75 and
            // the width is 740 + (2 - 740) * 0.75 = 186.5. If time starts at 0 or below, the loop
            // is skipped and the width stays 2.
            awardsWindowR.x = Mathf.Lerp(endPosX, startPosX, time / originalTime);
            awardsWindowR.width = Mathf.Lerp(endW, startW, time / originalTime);

            yield return null;
        }

        // During this phase y and height stay at startPosY and 2, so the window shows as a thin
        // horizontal bar. OpenFinish then expands it vertically over a fixed 0.4 s.
        StartCoroutine(OpenFinish(0.4f));
    }

    //Start Up
    public virtual IEnumerator OpenFinish(float time)
    {
        float originalTime = time;
        // The start height is read from the rect, which OpenStart left at 2.
        float startH = awardsWindowR.height;

        while (time > 0)
        {
            time -= Time.deltaTime;

			// This uses the same reversed lerp. y moves from 1 px above the centre to 245 above
			// while the height grows to 490, so the window stays vertically centred as it opens.
			awardsWindowR.y = Mathf.Lerp(endPosY,startPosY,time/originalTime);
			awardsWindowR.height = Mathf.Lerp(endH,startH,time/originalTime);

            yield return null;
        }

        // The contents are revealed only after both growth phases are done.
        MenuOn();
    }

    public virtual void MenuOn()
    {
	    buttonVis = true;
	
	    // buttonVis is set before the fade starts. guiColorB's alpha is still 0, from its initial
	    // value or the last fade-out, so the contents rise from transparent rather than flashing
	    // on.
	    StartCoroutine(FadeInGUI(0.3f));
    }

    public virtual void MenuOff()
    {
        GameManager.instance.PlaySFX(3);
        GameManager.instance.FadePaneOff();

        StartCoroutine(FadeOutGUI(0.3f));

        // canClick is restored at once, while the fade-out is still running, not when it ends.
        mainMenu.canClick = true;
    }

    public virtual IEnumerator FadeInGUI(float fadeTime)
    {
        float t = 0;

        // The alpha is computed before deltaTime is added, so the first frame draws at alpha 0.
        // The loop exits before the ratio reaches 1, which is why alpha is set to exactly 1
        // afterwards. A fadeTime of 0 or less skips the loop and jumps straight to 1.
        while (t < fadeTime)
        {
            guiColorB.a = Mathf.Lerp(0.0f, 1.0f, t / fadeTime);

            yield return null;

            t += Time.deltaTime;
        }

        guiColorB.a = 1;
    }

    public virtual IEnumerator FadeOutGUI(float fadeTime)
    {
        float t = 0;

        while (t < fadeTime)
        {
            // Both alphas restart from 1 whatever their current value, and they fall together over
            // fadeTime. For example, with 0.3 s, after 0.15 s both are 0.5.
            guiColorM.a = Mathf.Lerp(1.0f, 0.0f, t / fadeTime);
            guiColorB.a = Mathf.Lerp(1.0f, 0.0f, t / fadeTime);

            yield return null;

            t += Time.deltaTime;
        }
        
        guiColorM.a = 0;
        guiColorB.a = 0;

        // menuVis is cleared only after the fade finishes, so the window stays drawn, and Done
        // stays clickable, until then. The contents wait for the next open to finish.
        menuVis = false;
        buttonVis = false;
    }
	
	public virtual void Main () { }
}
