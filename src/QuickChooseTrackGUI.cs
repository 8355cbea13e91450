/*
 * Track-picking panel for a quick race. InitPanel starts a chain of coroutines: OpenStart widens
 * the bracket window from a point at screen centre, OpenFinish grows its height, and MenuOn
 * selects track 0 and fades the contents in. OnGUI then draws every frame; the arrows step through
 * nine tracks and the three toolbars write per-track choices that SetCurrent restores, each change
 * recomputing the purse through UpdateDisplay and SetBarDisplay. SetSelection takes the buy-in
 * from the player's bank, copies the choices into GameManager and calls MenuOff, whose fade ends
 * by starting the race and closing the panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class QuickChooseTrackGUI : MonoBehaviour
{

    public GUISkin mySkin;
    public Color guiColor;
    public Color guiColorF;
    public Color guiColorM;
    public Color guiColorB;
    public Rect trackWindowR = new Rect(0, 0, 0, 0);
    public Rect labelWindowR = new Rect(0, 0, 0, 0);
    public Rect selectWindowR = new Rect(0, 0, 0, 0);
    public bool menuVis;
    public bool buttonVis;
    public bool options2 = true;
    public bool nextActive = true;
    public bool allStyles = true;
    public string selectButton = "Select";
    public float endW = 700f;
    public float endH = 490f;
    /// <summary>
    /// Choices remembered for each of the nine tracks, indexed like trackStrings; style indices
    /// follow styleStrings and start at 0, Forward.
    /// </summary>
    private int[] trackStyleSet = new int[9];
    /// <summary>
    /// Lap choices are indices into trackLaps, so the default 1 means 3 laps.
    /// </summary>
    private int[] trackLapsSet = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// Opponent skill per track: 0 is Standard, 1 is Expert, and only 1 adds the AI bonus.
    /// </summary>
    private int[] trackAiDiffSet = new int[9];
    public float startPosX;
    public float endPosX;
    public float startPosY;
    public float endPosY;
    public int track;
    public int[] basePay = new int[] { 200, 200, 500 };
    /// <summary>
    /// Maps the laps toolbar index to a lap count, so index 2 gives 5 laps.
    /// </summary>
    public int[] trackLaps = new int[] { 1, 3, 5 };
    public int lapCount;
    public string currentPurse = "";
    public int currentStyle;
    public int styleToolBar;
    public GUIContent[] styleStrings = new GUIContent[] { new GUIContent("Forward", "The default setup."), new GUIContent("Reverse", "On tracks with jumps reverse can sometimes be more difficult. You may need to boost to clear an obstacle, or brake hard upon landing to not go off the track."), new GUIContent("Chicken!", "All you have to do is finish the race under the time limit. With your opponents driving in the opposite direction. And no restarts allowed. Watch out, head-on collisions hurt!") };
    public int styleBonus;
    public string styleBonusString = "";
    public int lapsToolBar = 1;
    public string[] lapsStrings = new string[] { "1  Lap", "3  Laps", "5  Laps" };
    public int lapsBonus;
    public string lapsBonusString = "";
    public int aiToolBar;
    public GUIContent[] aiStrings = new GUIContent[] { new GUIContent("Standard", "Your opponents will be tough, but easilly beatable with some decent driving on your part. The default setup."), new GUIContent("Expert", "Your opponents will show no mercy. Beat them and get twice the cash.") };
    public int aiBonus;
    public string aiBonusString = "";
    /// <summary>
    /// trackStrings, trackTypeStrings and the int tables below are parallel arrays indexed by the
    /// menu track, 0 to 8.
    /// </summary>
    private string[] trackStrings = new string[] { "Easy Does It", "The Big Hill", "What goes up...", "Bunny Hop", "The High Road", "Switchback Attack", "Rollercoaster", "Atomic Drop", "Eye Of The Needle" };
    private string[] trackTypeStrings = new string[] { "Dirt", "Asphalt", "Dirt", "Stunt", "Asphalt", "Dirt", "Stunt", "Stunt", "Stunt" };
    private string[] trackTextStrings = new string[] { "", "", "", "", "", "", "", "", "" };
    public Texture2D barTicksN;
    public Texture2D barTicksO;
    public Texture2D[] trackTX;
    /// <summary>
    /// Difficulty points drive both the purse and the bar; the forward and reverse tables hold
    /// equal values here, so the reverse style bonus works out to 0.
    /// </summary>
    private int[] trackDiff = new int[] { 2, 2, 4, 4, 5, 6, 7, 7, 10 };
    private int[] trackDiffRev = new int[] { 2, 2, 4, 4, 5, 6, 7, 7, 10 };
    private int[] trackLength = new int[] { 3, 4, 4, 4, 6, 5, 7, 5, 10 };
    /// <summary>
    /// Converts the menu index into the track number handed to GameManager; menu track 4 becomes
    /// 10.
    /// </summary>
    private int[] trackBaseNum = new int[] { 0, 3, 6, 9, 10, 13, 16, 17, 18 };
    /// <summary>
    /// Buy-in charged by SetSelection; 0 shows as Free with a Select button, any other price as a
    /// Buy In button.
    /// </summary>
    private int[] trackPrices = new int[] { 0, 200, 200, 400, 500, 500, 600, 700, 900 };
    public string buyIn = "";
    public string[] trackStyleStrings = new string[] { "Forward", "Reverse", "Chicken!" };
    public string[] trackLapStrings = new string[] { "1 Lap", "3 Laps", "5 Laps" };
    public string[] trackAiDiffStrings = new string[] { "Standard", "Expert" };
    /// <summary>
    /// Bar widths in pixels at 20 per point, clipping the 256-pixel tick texture: difficulty 7
    /// shows 140 pixels.
    /// </summary>
    public int barDisplayDiff;
    public int barDisplayLength;

    public virtual void Awake()
    {
        guiColor = Color.white;
        // White at zero alpha, the transparent end of both fades.
        guiColorF = new Color(1f, 1f, 1f, 0);
    }

    public virtual void InitPanel()
    {
        guiColor = Color.white;
        guiColorF = new Color(1f, 1f, 1f, 0);
        // The title sits 285 pixels above screen centre and the arrow bar 250 below, both 300 wide
        // and centred.
        labelWindowR = new Rect(Screen.width / 2 - 150, Screen.height / 2 - 285, 300, 40);
        selectWindowR = new Rect(Screen.width / 2 - 150, Screen.height / 2 + 250, 300, 32);
        // The window starts as a 2x2 rect at the centre; its end position lies half of endW and
        // endH (700x490) left of and above the centre, so it finishes centred.
        startPosX = Screen.width / 2 - 1;
        endPosX = Screen.width / 2 - 350;
        startPosY = Screen.height / 2 - 1;
        endPosY = Screen.height / 2 - 245;
        trackWindowR = new Rect(startPosX, startPosY, 2, 2);
        // 9 lies past the last track index, 8, until MenuOn sets track 0 at the end of the opening
        // animation.
        track = 9;
        // Re-enables Select, which SetSelection turns off after a purchase.
        nextActive = true;
        StartCoroutine(OpenStart(0.15f));
    }

    public virtual IEnumerator OpenStart(float time)
    {
        GameManager.instance.PlaySFX(2);
        trackWindowR = new Rect(startPosX, startPosY, 2, 2);
        menuVis = true;
        guiColorM = guiColor;
        // The contents stay invisible at zero alpha until FadeInGUI raises it.
        guiColorB.a = 0;
        var originalTime = time;
        var startW = trackWindowR.width;
        while (time > 0)
        {
            time -= Time.deltaTime;
            // time / originalTime falls from 1 to 0, and Lerp clamps its factor, so an overshoot
            // below zero lands exactly on endPosX and endW; halfway through, the width is
            // Lerp(700, 2, 0.5) = 351.
            trackWindowR.x = Mathf.Lerp(endPosX, startPosX, time / originalTime);
            trackWindowR.width = Mathf.Lerp(endW, startW, time / originalTime);
            yield return null;
        }
        // The height stage starts only after the width stage ends, so the window first grows
        // sideways as a thin strip.
        StartCoroutine(OpenFinish(0.4f));
    }

    public virtual IEnumerator OpenFinish(float time)
    {
        var originalTime = time;
        var startH = trackWindowR.height;
        while (time > 0)
        {
            time -= Time.deltaTime;
            // The same clamped interpolation on the vertical axis takes the strip from 2 pixels to
            // endH, 490.
            trackWindowR.y = Mathf.Lerp(endPosY, startPosY, time / originalTime);
            trackWindowR.height = Mathf.Lerp(endH, startH, time / originalTime);
            yield return null;
        }
        StartCoroutine(MenuOn());
    }

    public virtual IEnumerator MenuOn()
    {
        // Track 0's stored choices are loaded before the contents fade in, so the first frame with
        // buttonVis already shows valid labels and purse.
        track = 0;
        SetCurrent();
        buttonVis = true;
        StartCoroutine(FadeInGUI(0.15f));
        yield return new WaitForSeconds(0.2f);
    }

    public virtual void MenuOff()
    {
        // Unmutes the listener unless the player's mute setting is on; the visual close happens in
        // FadeOutGUI.
        if (StatusManager.instance.pMute == 0)
            AudioListener.volume = 1;
        GameManager.instance.PlaySFX(3);
        GameManager.instance.FadePaneOff();
        StartCoroutine(FadeOutGUI(0.3f));
    }

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        // A depth of -1 draws this panel above OnGUI layers with higher depth values.
        GUI.depth = -1;
        if (menuVis)
        {
            GUI.color = guiColorM;
            GUI.Label(labelWindowR, "Choose a track . . .", "Titles");
            GUI.BeginGroup(selectWindowR, "", "Empty");
            if (GUI.Button(new Rect(68, 0, 32, 32), "", "ArrowL"))
            {
                // The left arrow wraps from the first track to the last.
                if (track == 0)
                    track = 8;
                else
                    track = track - 1;
                GameManager.instance.PlaySFX(1);
                SetCurrent();
            }
            GUI.enabled = nextActive;
            if (GUI.Button(new Rect(110, 3, 80, 26), selectButton, "ButtonXS"))
                SetSelection();
            GUI.enabled = true;
            if (GUI.Button(new Rect(200, 0, 32, 32), "", "ArrowR"))
            {
                // From 8, or from track 9 while the panel opens, it wraps to track 0.
                if (track >= 8)
                    track = 0;
                else
                    track = track + 1;
                GameManager.instance.PlaySFX(1);
                SetCurrent();
            }
            GUI.EndGroup();
            GUI.BeginGroup(trackWindowR, "", "brackets");
            if (buttonVis)
            {
                GUI.color = guiColorB;
                GUI.Label(new Rect(10, 10, 400, 40), trackStrings[track], "TitlesL");
                GUI.Label(new Rect(490, 10, 200, 40), buyIn, "TitlesR");
                GUI.BeginGroup(new Rect(10, 50, 230, 425), "");
                GUI.Label(new Rect(10, 5, 210, 26), trackTypeStrings[track]);
                GUI.BeginGroup(new Rect(10, 45, 210, 40), "Difficulty", "NewBox");
                GUI.Label(new Rect(5, 22, 256, 16), barTicksN, "Empty");
                // The inner group is barDisplayDiff wide and clips the overlay ticks, so only that
                // much of barTicksO covers barTicksN.
                GUI.BeginGroup(new Rect(5, 22, barDisplayDiff, 16));
                GUI.Label(new Rect(0, 0, 256, 16), barTicksO, "Empty");
                GUI.EndGroup();
                GUI.EndGroup();
                GUI.BeginGroup(new Rect(10, 95, 210, 40), "Length", "NewBox");
                GUI.Label(new Rect(5, 22, 256, 16), barTicksN, "Empty");
                GUI.BeginGroup(new Rect(5, 22, barDisplayLength, 16));
                GUI.Label(new Rect(0, 0, 256, 16), barTicksO, "Empty");
                GUI.EndGroup();
                GUI.EndGroup();
                GUI.Label(new Rect(10, 145, 200, 26), "Purse", "TextXS");
                GUI.Label(new Rect(10, 165, 200, 40), currentPurse, "TitlesL");
                GUI.BeginGroup(new Rect(10, 215, 210, 60), "", "NewBox");
                // The style choice is greyed out on tracks where SetCurrent clears allStyles.
                GUI.enabled = allStyles;
                GUI.Label(new Rect(5, 5, 140, 26), "Race Style", "TextXS");
                GUI.Label(new Rect(5, 5, 200, 26), styleBonusString, "TextXSR");
                styleToolBar = GUI.Toolbar(new Rect(5, 28, 200, 26), styleToolBar, styleStrings, "ButtonXS");
                GUI.enabled = true;
                GUI.EndGroup();
                // Each toolbar block resets GUI.changed after handling it, so the next block
                // reacts only to its own toolbar; without the reset a style click would also rerun
                // the laps and AI handlers and replay their sound.
                if (GUI.changed)
                {
                    trackStyleSet[track] = styleToolBar;
                    currentStyle = styleToolBar;
                    // Chicken locks the race to 3 laps (index 1) and Standard opponents, and
                    // options2 greys out both toolbars.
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
                // options2 also disables the AI toolbar, since GUI.enabled stays false until it is
                // reset after that group.
                GUI.enabled = options2;
                GUI.BeginGroup(new Rect(10, 285, 210, 60), "", "NewBox");
                GUI.Label(new Rect(5, 5, 140, 26), "Race Duration", "TextXS");
                GUI.Label(new Rect(5, 5, 200, 26), lapsBonusString, "TextXSR");
                lapsToolBar = GUI.Toolbar(new Rect(5, 28, 200, 26), lapsToolBar, lapsStrings, "ButtonXS");
                GUI.EndGroup();
                if (GUI.changed)
                {
                    trackLapsSet[track] = lapsToolBar;
                    GameManager.instance.PlaySFX(0);
                    UpdateDisplay();
                    GUI.changed = false;
                }
                GUI.BeginGroup(new Rect(10, 355, 210, 60), "", "NewBox");
                GUI.Label(new Rect(5, 5, 140, 26), "Opponent Skills", "TextXS");
                GUI.Label(new Rect(5, 5, 200, 26), aiBonusString, "TextXSR");
                aiToolBar = GUI.Toolbar(new Rect(5, 28, 200, 26), aiToolBar, aiStrings, "ButtonXS");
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
            GUI.BeginGroup(new Rect(250, 50, 430, 345), "", "NewBox");
            GUI.DrawTexture(new Rect(40, 0, 345, 345), trackTX[track], ScaleMode.ScaleToFit);
            GUI.DrawTexture(new Rect(40, 0, 345, 345), trackTX[track], ScaleMode.ScaleToFit);
            GUI.EndGroup();
            // GUI.tooltip holds the tooltip of the control under the mouse, so hovering a style or
            // skill option shows its description; the laps options are plain strings with none.
            GUI.Label(new Rect(250, 405, 430, 60), GUI.tooltip, "NewBox");
            GUI.EndGroup();
        }
    }

    public virtual void SetCurrent()
    {
        // Restores the toolbars from the newly shown track's remembered choices.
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
            buyIn = "$" + trackPrices[track];
            selectButton = "Buy In";
        }
        // A track left on Chicken keeps the laps and AI toolbars disabled when the player returns
        // to it.
        if (styleToolBar == 2)
            options2 = false;
        else
            options2 = true;
        // Tracks 3, 6, 7 and 8 are the stunt tracks in trackTypeStrings; on them the style toolbar
        // is disabled.
        if (track == 3 || track == 6 || track == 7 || track == 8)
            allStyles = false;
        else
            allStyles = true;
        UpdateDisplay();
    }

    public virtual void UpdateDisplay()
    {
        // Laps come from the stored index: the default 1 gives 3 laps.
        lapCount = trackLaps[trackLapsSet[track]];
        if (styleToolBar == 2)
        {
            // Chicken pays fixed amounts regardless of laps: on track 8, difficulty 10, that is
            // 18,000 plus 12,000, a 30,000 purse.
            styleBonus = 1800 * trackDiff[track];
            // ToString("n0") adds group separators and no decimals, following the current culture.
            styleBonusString = "$" + styleBonus.ToString("n0");
            lapsBonus = 1200 * trackDiff[track];
            lapsBonusString = "$" + lapsBonus.ToString("n0");
            aiBonus = 0;
            aiBonusString = "";
        }
        else
        {
            // Forward and reverse pay 400 per lap per difficulty point: track 4 (difficulty 5)
            // over 3 laps gives 6,000.
            lapsBonus = 400 * lapCount * trackDiff[track];
            if (styleToolBar == 1)
            {
                // Reverse adds the difference between the reverse and forward difficulty per lap;
                // a result of zero or less shows no label.
                styleBonus = (trackDiffRev[track] - trackDiff[track]) * 400 * lapCount;
                if (styleBonus > 0)
                    styleBonusString = "$" + styleBonus.ToString("n0");
                else
                    styleBonusString = "";
                lapsBonusString = "$" + lapsBonus.ToString("n0");
                // Expert opponents pay the style and lap bonuses again, doubling the purse, so
                // 6,000 becomes 12,000; the stored choice read here matches aiToolBar because
                // every AI change writes both.
                if (trackAiDiffSet[track] == 0)
                {
                    aiBonus = 0;
                    aiBonusString = "";
                }
                else
                {
                    aiBonus = styleBonus + lapsBonus;
                    aiBonusString = "$" + aiBonus.ToString("n0");
                }
            }
            else
            {
                // Forward earns no style bonus.
                styleBonus = 0;
                styleBonusString = "";
                lapsBonusString = "$" + lapsBonus.ToString("n0");
                if (trackAiDiffSet[track] == 0)
                {
                    aiBonus = 0;
                    aiBonusString = "";
                }
                else
                {
                    aiBonus = styleBonus + lapsBonus;
                    aiBonusString = "$" + aiBonus.ToString("n0");
                }
            }
        }
        // The purse shown is the same sum that SetSelection passes to GameManager.
        currentPurse = "$" + (styleBonus + lapsBonus + aiBonus).ToString("n0");
        SetBarDisplay();
    }

    public virtual void SetBarDisplay()
    {
        // This uses currentStyle, which only changes when the player clicks the style toolbar, so
        // it may differ from the style stored for the current track. Chicken (2) shows the forward
        // difficulty, as its purse does.
        if (currentStyle != 1)
            barDisplayDiff = trackDiff[track] * 20;
        else if (currentStyle == 1)
            barDisplayDiff = trackDiffRev[track] * 20;
        // Length does not depend on style: track 8, length 10, gives 200 pixels.
        barDisplayLength = trackLength[track] * 20;
    }

    public virtual void SetSelection()
    {
        var baseNum = trackBaseNum[track];
        // The bank must cover the full price; a free track passes whenever the bank is not
        // negative.
        if (StatusManager.instance.pBank >= trackPrices[track])
        {
            StatusManager.instance.pBank = StatusManager.instance.pBank - trackPrices[track];
            // Select is off once the buy-in is taken, so the fee is charged and the race reset once.
            nextActive = false;
            GameManager.instance.UpdatePlayerData(true, 0);
            // Restarting costs half the buy-in, truncated to an int: 900 gives 450.
            GameManager.instance.restartBuyIn = (int)(trackPrices[track] * 0.5f);
            GameManager.instance.track = baseNum;
            // The toolbar values are copied rather than the per-track arrays; the toolbar handlers
            // and SetCurrent keep the two equal.
            GameManager.instance.currentStyle = styleToolBar;
            GameManager.instance.lapCount = lapCount;
            GameManager.instance.aiDifficulty = aiToolBar;
            GameManager.instance.trackName = trackStrings[track];
            GameManager.instance.currentPurse = styleBonus + lapsBonus + aiBonus;
            MenuOff();
        }
        else
            GameManager.instance.PlaySFX(4);
    }

    public virtual IEnumerator FadeInGUI(float fadeTime)
    {
        float t = 0;
        // t goes up after the yield, so the first frame draws fully transparent and the loop ends
        // before reaching full colour; guiColorB is set to guiColor at the end.
        while (t < fadeTime)
        {
            guiColorB = Color.Lerp(guiColorF, guiColor, t / fadeTime);
            yield return null;
            t += Time.deltaTime;
        }
        guiColorB = guiColor;
    }

    public virtual IEnumerator FadeOutGUI(float fadeTime)
    {
        float t = 0;
        while (t < fadeTime)
        {
            // Both the frame and the contents fade from white to transparent over fadeTime.
            guiColorM = Color.Lerp(guiColor, guiColorF, t / fadeTime);
            guiColorB = Color.Lerp(guiColor, guiColorF, t / fadeTime);
            yield return null;
            t += Time.deltaTime;
        }
        // guiColorM is forced fully transparent in case the last interpolation stopped short of
        // zero.
        guiColorM.a = 0;
        // The panel is hidden before the race starts; nextActive stays false until InitPanel
        // reopens it.
        buttonVis = false;
        menuVis = false;
        GameManager.instance.NewRace();
        RaceManager.instance.ChooseTrackOff();
    }

}
