/*
 * Runs an animated track-selection menu. InitPanel refunds any earlier buy-in and starts
 * OpenStart, which widens the track window from a 2-pixel square at the screen centre and then
 * chains into OpenFinish, which grows it to full height and calls MenuOn to show track 0. OnGUI
 * lets the player cycle tracks 0–8 and choose race style, laps and opponent skill, and every
 * change goes through UpdateDisplay to recompute the purse. Select pays the buy-in and copies the
 * choices to GameManager, and both Select and Back fade the panel out before the stager moves on
 * or back.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

[Serializable]
public class ChooseTrackGUI : MonoBehaviour
{
    public GUISkin mySkin;
    public SetupStager stager;
    /// <summary>
    /// Alpha of the title and the Back/arrow/Select row; OpenStart sets it to 1 and FadeOutGUI
    /// lowers it to 0.
    /// </summary>
    private Color guiColorM = new Color(1, 1, 1, 0);
    /// <summary>
    /// Alpha of the track details drawn while buttonVis is set; FadeInGUI raises it after the
    /// window has finished opening.
    /// </summary>
    private Color guiColorB = new Color(1, 1, 1, 0);
    /// <summary>
    /// OpenStart and OpenFinish animate this from a 2x2 square at the screen centre to endW by
    /// endH, centred at (Screen.width/2 - 350, Screen.height/2 - 245).
    /// </summary>
    public Rect trackWindowR = new Rect(0, 0, 0, 0);
    public Rect labelWindowR = new Rect(0, 0, 0, 0);
    public Rect selectWindowR = new Rect(0, 0, 0, 0);
    /// <summary>
    /// menuVis gates all drawing in OnGUI; buttonVis gates only the detail panel inside the track
    /// window and is set by MenuOn.
    /// </summary>
    public bool menuVis;
    public bool buttonVis;
    /// <summary>
    /// Cleared when Chicken is the style, which disables the lap and opponent toolbars.
    /// </summary>
    public bool options2 = true;
    public bool nextActive = true;
    /// <summary>
    /// SetCurrent sets this false for tracks 3, 6, 7 and 8, which disables the race style toolbar
    /// on them.
    /// </summary>
    public bool allStyles = true;
    public string selectButton = "Select";
    public float endW = 700f;
    public float endH = 490f;
    /// <summary>
    /// Start and end corners for the opening animation; the start is the screen centre less one
    /// pixel, so the 2x2 window sits centred.
    /// </summary>
    public float startPosX;
    public float endPosX;
    public float startPosY;
    public float endPosY;
    public Texture2D barTicksN;
    public Texture2D barTicksO;
    /// <summary>
    /// Per-track memory of the toolbar choices for tracks 0–8, restored by SetCurrent when the
    /// arrows change track. Laps default to index 1, which trackLaps maps to 3 laps.
    /// </summary>
    private int[] trackStyleSet = new int[9];
    private int[] trackLapsSet = {1, 1, 1, 1, 1, 1, 1, 1, 1};
    private int[] trackAiDiffSet = new int[9];
    public int track;
    public int[] basePay = {200, 200, 500};
    /// <summary>
    /// Indexed by lapsToolBar, so indices 0, 1 and 2 give 1, 3 and 5 laps, matching lapsStrings.
    /// </summary>
    public int[] trackLaps = {1, 3, 5};
    public int lapCount;
    public string currentPurse = string.Empty;
    public int currentStyle;
    public int styleToolBar;
    /// <summary>
    /// The second text of each entry is a tooltip, shown through GUI.tooltip in the box under the
    /// track image.
    /// </summary>
    private GUIContent[] styleStrings = {
        new GUIContent("Forward",
            "The default setup."),
        new GUIContent("Reverse",
            "On tracks with jumps reverse can sometimes be more difficult. You may need to boost to clear an obstacle, or brake hard upon landing to not go off the track."),
        new GUIContent("Chicken!",
            "All you have to do is finish the race under the time limit. With your opponents driving in the opposite direction. And no resets allowed. You will need a fast car to beat this!")
    };

    public int styleBonus;
    public string styleBonusString = string.Empty;
    public int lapsToolBar = 1;
    public string[] lapsStrings = {"1  Lap", "3  Laps", "5  Laps"};
    public int lapsBonus;
    public string lapsBonusString = string.Empty;
    public int aiToolBar;

    public GUIContent[] aiStrings = {
        new GUIContent("Standard",
            "Your opponents will be tough, but easilly beatable with some decent driving on your part. The default setup."),
        new GUIContent("Expert",
            "Your opponents will show no mercy. Beat them and get twice the cash.")
    };

    public int aiBonus;
    public string aiBonusString = string.Empty;
    /// <summary>
    /// The tenth, empty entry in this table and in the per-track tables below is track 9, the blank
    /// slot InitPanel selects while the window opens.
    /// </summary>
    private string[] trackStrings = {
        "Easy Does It", "The Big Hill", "What goes up...", "Bunny Hop", "The High Road",
        "Switchback Attack", "Rollercoaster", "Atomic Drop", "Eye Of The Needle", string.Empty
    };

    private string[] trackTypeStrings = {
        "Dirt", "Asphalt", "Dirt", "Stunt", "Asphalt", "Dirt", "Stunt", "Stunt", "Stunt",
        string.Empty
    };

    private string[] trackTextStrings = {
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty
    };

    public Texture2D[] trackTX;
    /// <summary>
    /// Difficulty per track scales both the bar (20 pixels per unit) and every purse amount;
    /// trackDiffRev is the reverse-direction value used for the reverse bonus and bar.
    /// </summary>
    private int[] trackDiff = {2, 2, 4, 4, 5, 6, 7, 7, 10, 0};
    private int[] trackDiffRev = {2, 2, 4, 4, 5, 6, 7, 7, 10, 0};
    /// <summary>
    /// Length per track, drawn at 20 pixels per unit, so track 8 shows 200 of the 256-pixel tick
    /// texture.
    /// </summary>
    private int[] trackLength = {3, 4, 4, 4, 6, 5, 7, 5, 10, 0};
    /// <summary>
    /// Track number handed to GameManager.track on selection; it differs from the menu position, so
    /// menu track 1 sends 3.
    /// </summary>
    private int[] trackBaseNum = {0, 3, 6, 9, 10, 13, 16, 17, 18, 0};
    /// <summary>
    /// Buy-in per track. Track 0 alone costs 0 and shows "Free", and half of each price becomes
    /// GameManager.restartBuyIn.
    /// </summary>
    private int[] trackPrices = {0, 200, 200, 400, 500, 500, 600, 700, 900, 0};
    public string buyIn = string.Empty;
    public string[] trackStyleStrings = {"Forward", "Reverse", "Chicken!"};
    public string[] trackLapStrings = {"1 Lap", "3 Laps", "5 Laps"};
    public string[] trackAiDiffStrings = {"Standard", "Expert"};
    public int barDisplayDiff;
    public int barDisplayLength;
    public bool menuBack;
    /// <summary>
    /// Amount charged by the last successful Select; InitPanel returns it to the bank on the next
    /// visit.
    /// </summary>
    public int moneySpent;

    /// <summary>
    /// Lays out the rects around the screen centre and selects the blank track 9, so no track is
    /// shown until MenuOn picks track 0. The checked block makes an int overflow in the layout
    /// arithmetic throw instead of wrapping.
    /// </summary>
    public void InitPanel()
    {
        checked
        {
            labelWindowR = new Rect(
                Screen.width / 2 - 150,
                Screen.height / 2 - 285, 300f, 40f);

            selectWindowR = new Rect(
                Screen.width / 2 - 350,
                Screen.height / 2 + 250, 700f, 32f);

            startPosX = Screen.width / 2 - 1;
            endPosX = Screen.width / 2 - 350;
            startPosY = Screen.height / 2 - 1;
            endPosY = Screen.height / 2 - 245;

            trackWindowR = new Rect(startPosX, startPosY, 2f, 2f);
            track = 9;
            menuBack = false;
            nextActive = true;

            // A buy-in paid on the previous visit is returned here and then zeroed, so reopening
            // the panel refunds it only once.
            if (moneySpent > 0)
            {
                StatusManager.instance.pBank += moneySpent;
                moneySpent = 0;
            }

            // The window opens in two timed phases: 0.15 s horizontally here, then 0.4 s
            // vertically in OpenFinish.
            StartCoroutine(OpenStart(0.15f));
        }
    }

    /// <summary>
    /// Puts all three rects straight at their fully open positions, the same end values the opening
    /// animation reaches, without animating.
    /// </summary>
    public void ReSetRects()
    {
        checked
        {
            labelWindowR = new Rect(
                Screen.width / 2 - 150,
                Screen.height / 2 - 285, 300f, 40f);

            selectWindowR = new Rect(
                Screen.width / 2 - 350,
                Screen.height / 2 + 250, 700f, 32f);

            trackWindowR = new Rect(
                Screen.width / 2 - 350,
                Screen.height / 2 - 245, 700f, 490f);
        }
    }

    /// <summary>
    /// Unity calls this for every GUI event, and depth -1 draws it above GUI with a higher depth.
    /// Button presses and toolbar changes are handled inline, on the same pass that draws them.
    /// </summary>
    public void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.depth = -1;

        if (!menuVis)
            return;

        // The title and button row use guiColorM and the detail panel switches to guiColorB;
        // whichever colour was set last stays in force for the track image and tooltip drawn
        // afterwards.
        GUI.color = guiColorM;
        GUI.Label(labelWindowR, "Choose a track . . .", "Titles");

        GUI.BeginGroup(selectWindowR, string.Empty, "Empty");
        if (GUI.Button(new Rect(10f, 3f, 50f, 26f), "Back", "ButtonXS"))
        {
            menuBack = true;
            MenuOff();
        }

        if (GUI.Button(new Rect(268f, 0.0f, 32f, 32f), string.Empty, "ArrowL"))
        {
            // Wraps left from track 0 to track 8, so only tracks 0–8 are reachable with the
            // arrows.
            if (track == 0)
                track = 8;
            else
                checked {track--;}

            GameManager.instance.PlaySFX(1);
            // Loads the saved choices and price for the new track, then recomputes the purse.
            SetCurrent();
        }

        // nextActive is cleared once a buy-in is taken, so the fee is charged once.
        GUI.enabled = nextActive;
        if (GUI.Button(new Rect(310f, 3f, 80f, 26f), selectButton, "ButtonXS"))
            SetSelection();

        GUI.enabled = true;
        if (GUI.Button(new Rect(400f, 0.0f, 32f, 32f), string.Empty, "ArrowR"))
        {
            // From 8, or from blank slot 9 while the panel opens, it wraps to track 0.
            if (track >= 8)
                track = 0;
            else
                checked {track++;}

            GameManager.instance.PlaySFX(1);
            SetCurrent();
        }

        GUI.EndGroup();

        GUI.BeginGroup(trackWindowR, string.Empty, "brackets");

        if (buttonVis)
        {
            GUI.color = guiColorB;
            // Track title and its buy-in label, set by SetCurrent, share one line.
            GUI.Label(new Rect(10f, 10f, 400f, 40f), trackStrings[track], "TitlesL");
            GUI.Label(new Rect(490f, 10f, 200f, 40f), buyIn, "TitlesR");

            GUI.BeginGroup(new Rect(10f, 50f, 230f, 425f), string.Empty);

            GUI.Label(new Rect(10f, 5f, 210f, 26f), trackTypeStrings[track]);

            GUI.BeginGroup(new Rect(10f, 45f, 210f, 40f), "Difficulty", "NewBox");
            GUI.Label(new Rect(5f, 22f, 256f, 16f), barTicksN, "Empty");
            // The inner group clips the overlay tick texture to barDisplayDiff pixels, so a
            // difficulty of 5 shows 100 of its 256 pixels over the unfilled ticks.
            GUI.BeginGroup(new Rect(5f, 22f, barDisplayDiff, 16f));
            GUI.Label(new Rect(0.0f, 0.0f, 256f, 16f), barTicksO, "Empty");
            GUI.EndGroup();
            GUI.EndGroup();

            GUI.BeginGroup(new Rect(10f, 95f, 210f, 40f), "Length", "NewBox");
            GUI.Label(new Rect(5f, 22f, 256f, 16f), barTicksN, "Empty");
            GUI.BeginGroup(new Rect(5f, 22f, barDisplayLength, 16f));
            GUI.Label(new Rect(0.0f, 0.0f, 256f, 16f), barTicksO, "Empty");
            GUI.EndGroup();
            GUI.EndGroup();

            GUI.Label(new Rect(10f, 145f, 200f, 26f), "Purse", "TextXS");
            GUI.Label(new Rect(10f, 165f, 200f, 40f), currentPurse, "TitlesL");

            GUI.BeginGroup(new Rect(10f, 215f, 210f, 60f), string.Empty, "NewBox");
            // Dims and blocks the style toolbar on the tracks where SetCurrent cleared allStyles.
            GUI.enabled = allStyles;
            GUI.Label(new Rect(5f, 5f, 140f, 26f), "Race Style", "TextXS");
            GUI.Label(new Rect(5f, 5f, 200f, 26f), styleBonusString, "TextXSR");
            GUI.changed = false;
            styleToolBar = GUI.Toolbar(new Rect(5f, 28f, 200f, 26f), styleToolBar, styleStrings,
                "ButtonXS");
            GUI.enabled = true;
            GUI.EndGroup();

            // GUI.changed is cleared before the style toolbar (a click on Back, an arrow or Select
            // sets it too) and after each toolbar check, so each block reacts only to its own toolbar.
            if (GUI.changed)
            {
                trackStyleSet[track] = styleToolBar;
                currentStyle = styleToolBar;
                // Chicken forces the middle lap option (3 laps) and Standard opponents, saves both
                // for this track and locks their toolbars through options2.
                if (styleToolBar == 2)
                {
                    options2 = false;
                    lapsToolBar = 1;
                    trackLapsSet[track] = lapsToolBar;
                    aiToolBar = 0;
                    trackAiDiffSet[track] = aiToolBar;
                }
                else
                    options2 = true;

                GameManager.instance.PlaySFX(0);
                UpdateDisplay();
                GUI.changed = false;
            }

            GUI.enabled = options2;

            GUI.BeginGroup(new Rect(10f, 285f, 210f, 60f), string.Empty, "NewBox");
            GUI.Label(new Rect(5f, 5f, 140f, 26f), "Race Duration", "TextXS");
            GUI.Label(new Rect(5f, 5f, 200f, 26f), lapsBonusString, "TextXSR");
            lapsToolBar = GUI.Toolbar(new Rect(5f, 28f, 200f, 26f), lapsToolBar, lapsStrings,
                "ButtonXS");
            GUI.EndGroup();

            if (GUI.changed)
            {
                trackLapsSet[track] = lapsToolBar;
                GameManager.instance.PlaySFX(0);
                UpdateDisplay();
                GUI.changed = false;
            }

            GUI.BeginGroup(new Rect(10f, 355f, 210f, 60f), string.Empty, "NewBox");
            GUI.Label(new Rect(5f, 5f, 140f, 26f), "Opponent Skills", "TextXS");
            GUI.Label(new Rect(5f, 5f, 200f, 26f), aiBonusString, "TextXSR");
            aiToolBar = GUI.Toolbar(new Rect(5f, 28f, 200f, 26f), aiToolBar, aiStrings, "ButtonXS");
            GUI.EndGroup();

            if (GUI.changed)
            {
                trackAiDiffSet[track] = aiToolBar;
                GameManager.instance.PlaySFX(0);
                UpdateDisplay();
                GUI.changed = false;
            }

            GUI.enabled = true;
            GUI.EndGroup();
        }

        GUI.BeginGroup(new Rect(250f, 50f, 430f, 345f), string.Empty, "NewBox");
        // The preview is trackTX[track], so during the opening animation it draws entry 9.
        GUI.DrawTexture(new Rect(40f, 0.0f, 345f, 345f), trackTX[track], ScaleMode.ScaleToFit);
        GUI.DrawTexture(new Rect(40f, 0.0f, 345f, 345f), trackTX[track], ScaleMode.ScaleToFit);
        GUI.EndGroup();

        // GUI.tooltip holds the second text of whichever GUIContent button the pointer is over, so
        // the style and opponent descriptions appear here.
        GUI.Label(new Rect(250f, 405f, 430f, 60f), GUI.tooltip, "NewBox");

        GUI.EndGroup();
    }

    /// <summary>
    /// Runs after each track change and from MenuOn. It restores the three toolbars from the
    /// per-track arrays, so choices survive leaving and returning to a track, then sets the buy-in
    /// text and which controls are enabled.
    /// </summary>
    public void SetCurrent()
    {
        styleToolBar = trackStyleSet[track];
        lapsToolBar = trackLapsSet[track];
        aiToolBar = trackAiDiffSet[track];

        if (trackPrices[track] == 0)
        {
            buyIn = "Free";
            selectButton = "Select";
        }
        else
        {
            buyIn = new StringBuilder().Append("$").Append(trackPrices[track]).ToString();
            selectButton = "Buy In";
        }

        if (styleToolBar == 2)
            options2 = false;
        else
            options2 = true;

        // These are exactly the four tracks whose type is "Stunt".
        if (track == 3 || track == 6 || track == 7 || track == 8)
            allStyles = false;
        else
            allStyles = true;

        UpdateDisplay();
    }

    /// <summary>
    /// Derives the purse from track difficulty, lap count and the three toolbars. For example,
    /// track 4 (difficulty 5) on Forward with 3 laps gives lapsBonus 5 × 400 × 3 = 6,000, and
    /// Expert adds an aiBonus equal to styleBonus + lapsBonus, doubling the purse to $12,000.
    /// </summary>
    public void UpdateDisplay()
    {
        // Reads laps from the per-track array rather than lapsToolBar; both hold the same index
        // once a toolbar change or SetCurrent has run.
        lapCount = trackLaps[trackLapsSet[track]];

        // Chicken pays fixed amounts that ignore laps and opponents: for track 0 (difficulty 2) it
        // is 3,600 + 2,400 = $6,000.
        if (styleToolBar == 2)
        {
            checked
            {
                styleBonus = trackDiff[track] * 1800;
                styleBonusString = new StringBuilder().Append("$")
                    .Append(styleBonus.ToString("n0")).ToString();

                lapsBonus = trackDiff[track] * 1200;
                lapsBonusString = new StringBuilder().Append("$")
                    .Append(lapsBonus.ToString("n0")).ToString();

                aiBonus = 0;
                aiBonusString = string.Empty;
            }
        }
        else
        {
            checked
            {
                lapsBonus = trackDiff[track] * 400 * lapCount;

                if (styleToolBar == 1)
                {
                    // Reverse pays only the extra difficulty over forward, times 400 per lap; when
                    // trackDiff and trackDiffRev hold equal entries the result is 0 and no label
                    // is shown.
                    styleBonus = (trackDiffRev[track] - trackDiff[track]) * 400 * lapCount;
                    if (styleBonus > 0)
                        styleBonusString = new StringBuilder().Append("$")
                            .Append(styleBonus.ToString("n0")).ToString();
                    else
                        styleBonusString = string.Empty;

                    lapsBonusString = new StringBuilder().Append("$")
                        .Append(lapsBonus.ToString("n0")).ToString();

                    // Expert is read from trackAiDiffSet, which the opponent toolbar updates
                    // before calling this.
                    if (trackAiDiffSet[track] == 0)
                    {
                        aiBonus = 0;
                        aiBonusString = string.Empty;
                    }
                    else
                    {
                        aiBonus = styleBonus + lapsBonus;
                        aiBonusString = new StringBuilder().Append("$")
                            .Append(aiBonus.ToString("n0")).ToString();
                    }
                }
                else
                {
                    // Forward has no style bonus, so Expert simply doubles the laps amount.
                    styleBonus = 0;
                    styleBonusString = string.Empty;
                    lapsBonusString = new StringBuilder().Append("$")
                        .Append(lapsBonus.ToString("n0")).ToString();

                    if (trackAiDiffSet[track] == 0)
                    {
                        aiBonus = 0;
                        aiBonusString = string.Empty;
                    }
                    else
                    {
                        aiBonus = styleBonus + lapsBonus;
                        aiBonusString = new StringBuilder().Append("$")
                            .Append(aiBonus.ToString("n0")).ToString();
                    }
                }
            }
        }

        checked
        {
            // "n0" formats with group separators and no decimals, so 12000 shows as 12,000 under a
            // culture that uses commas.
            currentPurse = new StringBuilder().Append("$")
                .Append((styleBonus + lapsBonus + aiBonus).ToString("n0")).ToString();
            SetBarDisplay();
        }
    }

    /// <summary>
    /// Chicken (style 2) shows the forward difficulty, as its purse does.
    /// </summary>
    public void SetBarDisplay()
    {
        checked
        {
            // Uses currentStyle, which only the style toolbar sets, rather than styleToolBar;
            // Reverse takes its value from trackDiffRev.
            if (currentStyle != 1)
                barDisplayDiff = trackDiff[track] * 20;
            else if (currentStyle == 1)
                barDisplayDiff = trackDiffRev[track] * 20;

            barDisplayLength = trackLength[track] * 20;
        }
    }

    /// <summary>
    /// Charges the buy-in only if the bank covers it; otherwise it plays sound 4 and the menu stays
    /// open.
    /// </summary>
    public void SetSelection()
    {
        checked
        {
            int baseNum = trackBaseNum[track];

            if (StatusManager.instance.pBank >= trackPrices[track])
            {
                StatusManager.instance.pBank -= trackPrices[track];
                moneySpent = trackPrices[track];
                // Clearing nextActive disables Select until InitPanel runs again, and moneySpent
                // lets InitPanel refund the fee.
                nextActive = false;
                GameManager.instance.UpdatePlayerData(true, 0);

                // The restart fee is half the buy-in, truncated to an int, so $900 gives 450.
                GameManager.instance.restartBuyIn = (int) (trackPrices[track] * 0.5);
                GameManager.instance.track = baseNum;
                GameManager.instance.currentStyle = styleToolBar;
                GameManager.instance.lapCount = lapCount;
                GameManager.instance.aiDifficulty = aiToolBar;
                GameManager.instance.trackName = trackStrings[track];
                // The purse passed on is the numeric sum shown on screen, not the formatted
                // string.
                GameManager.instance.currentPurse = styleBonus + lapsBonus + aiBonus;

                MenuOff();
            }
            else
                GameManager.instance.PlaySFX(4);
        }
    }

    /// <summary>
    /// As time counts down, the Lerp fraction falls from 1 to 0, moving x from startPosX to endPosX
    /// and width from 2 to endW. Mathf.Lerp clamps the fraction, so an overshoot below zero on the
    /// last frame lands exactly on the end values.
    /// </summary>
    public IEnumerator OpenStart(float time)
    {
        checked
        {
            GameManager.instance.PlaySFX(2);
            trackWindowR = new Rect(startPosX, startPosY, 2f, 2f);
            menuVis = true;
            // The title row appears at once; only the detail panel fades in later.
            guiColorM.a = 1f;
            float originalTime = time;
            float startW = trackWindowR.width;

            while (time > 0)
            {
                time -= Time.deltaTime;
                trackWindowR.x = Mathf.Lerp(endPosX, startPosX, time / originalTime);
                trackWindowR.width = Mathf.Lerp(endW, startW, time / originalTime);

                yield return null;
            }

            // Height stays at 2 during this phase, and OpenFinish grows it from there.
            StartCoroutine(OpenFinish(0.4f));
        }
    }

    /// <summary>
    /// Grows y and height the same way as OpenStart, then hands over to MenuOn.
    /// </summary>
    public IEnumerator OpenFinish(float time)
    {
        checked
        {
            float originalTime = time;
            float startH = trackWindowR.height;

            while (time > 0)
            {
                time -= Time.deltaTime;
                trackWindowR.y = Mathf.Lerp(endPosY, startPosY, time / originalTime);
                trackWindowR.height = Mathf.Lerp(endH, startH, time / originalTime);

                yield return null;
            }

            MenuOn();
        }
    }

    /// <summary>
    /// Runs only after both opening phases. It swaps the blank slot for track 0 and starts the 0.3
    /// s fade-in of the details.
    /// </summary>
    public void MenuOn()
    {
        track = 0;
        SetCurrent();
        buttonVis = true;
        StartCoroutine(FadeInGUI(0.3f));
    }

    /// <summary>
    /// Both Back and a successful Select end here, and menuBack decides where FadeOutGUI sends the
    /// stager.
    /// </summary>
    public void MenuOff()
    {
        GameManager.instance.PlaySFX(3);
        StartCoroutine(FadeOutGUI(0.3f));
    }

    /// <summary>
    /// The loop yields before adding Time.deltaTime, so alpha starts at 0; the final assignment
    /// pins it at 1 because the last value set in the loop stays below 1.
    /// </summary>
    public IEnumerator FadeInGUI(float fadeTime)
    {
        float t = 0;
        while (t < fadeTime)
        {
            guiColorB.a = Mathf.Lerp(0.0f, 1f, t / fadeTime);
            yield return null;
            checked
            {
                t += Time.deltaTime;
            }
        }

        guiColorB.a = 1f;
    }

    /// <summary>
    /// Fades both colours together and hides the panel, and only then starts the stager's next or
    /// previous stage, so the new stage begins after the fade.
    /// </summary>
    public IEnumerator FadeOutGUI(float fadeTime)
    {
        float t = 0;
        while (t < fadeTime)
        {
            guiColorM.a = Mathf.Lerp(1f, 0.0f, t / fadeTime);
            guiColorB.a = Mathf.Lerp(1f, 0.0f, t / fadeTime);
            yield return null;
            checked
            {
                t += Time.deltaTime;
            }
        }

        guiColorM.a = 0;
        guiColorB.a = 0;
        menuVis = false;

        if (!menuBack)
            stager.StartCoroutine(stager.NextStage(2));
        else
            stager.StartCoroutine(stager.PreviousStage(0));
    }

    public void Main()
    {
    }
}
