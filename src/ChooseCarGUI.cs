/*
 * Runs a car showroom screen built with Unity's immediate-mode GUI. The player can browse four
 * cars, buy a car, buy speed and pickup upgrades, buy paint, and buy or fit rims, and each
 * purchase takes money from StatusManager.instance.pBank. InitPanel starts OpenStart, then
 * OpenFinish, then MenuOn. Together these grow the bracket panel from a 2x2 point to 700x490, fade
 * in its contents and show the first car. The arrow buttons run CamOut, which calls ChangeCar,
 * which restores the car's saved paint and rim and refreshes every label through ChangeRim and
 * SetCurrent. Select or Back fades the menu out, and FadeOutGUI then opens the player or returns
 * to the previous stage, depending on menuBack.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ChooseCarGUI : MonoBehaviour
{
    /// <summary>
    /// Assigned to GUI.skin on every OnGUI pass. The named styles passed below, such as "Titles",
    /// "ButtonXS", "ArrowL" and "Swatches", are looked up in this skin.
    /// </summary>
    public GUISkin mySkin;

    /// <summary>
    /// Stage helper used for the SetupSFX sound cues and, after Back, for PreviousStage.
    /// </summary>
    public SetupStager stager;

    /// <summary>
    /// Tint for the title and the bottom button bar. It starts transparent, OpenStart sets its
    /// alpha to 1, and FadeOutGUI fades it back to 0.
    /// </summary>
    private Color guiColorM;

    /// <summary>
    /// Tint for the panel contents (name, price, options). FadeInGUI raises its alpha from 0 to 1
    /// after the panel has finished growing.
    /// </summary>
    private Color guiColorB;

    /// <summary>
    /// Found by path in InitPanel. CamToFront, CamOut and CamOutFinal move it between frontPos,
    /// leftPos and rightPos.
    /// </summary>
    public GameObject gameCam;

    /// <summary>
    /// Spawn position, rotation and parent for the rim preview instance made in ChangeRim.
    /// </summary>
    public Transform carHolder;

    /// <summary>
    /// Bracket panel that holds the car details. OpenStart and OpenFinish animate it from a 2x2
    /// rect at the screen centre to the endPosX/endPosY/endW/endH rect.
    /// </summary>
    public Rect cCarWindowR;

    /// <summary>
    /// Title label rect: 300 px wide, centred horizontally, 285 px above the screen centre.
    /// </summary>
    public Rect labelWindowR;

    /// <summary>
    /// Bottom bar rect holding Back, the arrows and Select: 700 px wide, 250 px below the screen
    /// centre.
    /// </summary>
    public Rect selectWindowR;

    /// <summary>
    /// Master switch for all drawing in OnGUI. OpenStart sets it true and FadeOutGUI sets it false
    /// once both tints reach zero.
    /// </summary>
    public bool menuVis;

    /// <summary>
    /// Set true by MenuOn, only after the open animation ends, so the panel shows empty brackets
    /// while it is growing.
    /// </summary>
    public bool buttonVis;

    /// <summary>
    /// Final panel width. It matches the 700 used by endPosX and ReSetRects.
    /// </summary>
    public float endW;

    /// <summary>
    /// Final panel height. It matches the 490 used by endPosY and ReSetRects.
    /// </summary>
    public float endH;

    /// <summary>
    /// X of the 2x2 starting rect: one pixel left of centre, so the tiny rect sits on the centre
    /// point.
    /// </summary>
    public float startPosX;

    /// <summary>
    /// X that centres a 700 px panel (half the screen width minus 350).
    /// </summary>
    public float endPosX;

    /// <summary>
    /// Y of the 2x2 starting rect: one pixel above centre.
    /// </summary>
    public float startPosY;

    /// <summary>
    /// Y that centres a 490 px panel (half the screen height minus 245).
    /// </summary>
    public float endPosY;

    /// <summary>
    /// Selected options tab: 0 Stats, 1 Paint, 2 Rims. It also indexes optionsNote. SetCurrent
    /// forces it to 0 for a car that has not been bought.
    /// </summary>
    public int optionsToolBar;

    /// <summary>
    /// Labels for the three option tabs, in the same order as the optionsToolBar values.
    /// </summary>
    public string[] optionsStrings;

    /// <summary>
    /// Selected paint swatch. It indexes both baseColors and colorMaterial, and BuyPaint compares
    /// it with the saved cColor value.
    /// </summary>
    public int baseColorsToolbar;

    /// <summary>
    /// Swatch images for the paint toolbar, matched by index with colorMaterial.
    /// </summary>
    public Texture[] baseColors;

    /// <summary>
    /// Body materials, indexed by color number. SetPaint uses them for the preview and SetSelection
    /// passes one to GameManager.
    /// </summary>
    public Material[] colorMaterial;

    /// <summary>
    /// Body renderer for each showroom car, indexed by currentCar.
    /// </summary>
    public Renderer[] carBody;

    /// <summary>
    /// Rim preview prefabs for slots 0 to 5. ChangeRim makes one instance at a time.
    /// </summary>
    public GameObject[] rims;

    /// <summary>
    /// Race rim prefabs handed to GameManager by SetSelection, indexed by useRim. carRimLQ is used
    /// instead when lowQ is set.
    /// </summary>
    public GameObject[] carRim;

    public GameObject[] carRimLQ;

    /// <summary>
    /// Rim index last fitted with setToCurrent. A preview click on a rim icon leaves it unchanged,
    /// so only a saved rim reaches SetSelection.
    /// </summary>
    public int useRim;

    /// <summary>
    /// The single live rim preview. It is destroyed and replaced on every ChangeRim.
    /// </summary>
    public GameObject currentRim;

    /// <summary>
    /// Rim prices indexed by slot number 0 to 5. BuyRims compares the bank against these.
    /// </summary>
    private int[] rimPrices;

    /// <summary>
    /// Caption per slot state: 0 shows the price, 1 and 2 show "Own It". rimStringsB to rimStringsF
    /// follow the same pattern.
    /// </summary>
    private string[] rimStringsA;

    private string[] rimStringsB;

    private string[] rimStringsC;

    private string[] rimStringsD;

    private string[] rimStringsE;

    private string[] rimStringsF;

    /// <summary>
    /// State of rim slot A: 0 not owned, 1 owned, 2 currently fitted. SetCurrent fills it, and it
    /// indexes rimStringsA and rimButtons. rimB to rimF follow the same pattern for the other
    /// slots.
    /// </summary>
    public int rimA;

    public int rimB;

    public int rimC;

    public int rimD;

    public int rimE;

    public int rimF;

    /// <summary>
    /// Rim action labels indexed by slot state: 0 Buy, 1 Set, 2 Current.
    /// </summary>
    private string[] rimButtons;

    /// <summary>
    /// Enables the Select/Buy button. SetCurrent sets it false for a locked car, and SetSelection
    /// sets it false once a car has been chosen.
    /// </summary>
    public bool nextActive;

    /// <summary>
    /// Text of the Select/Buy button, set by SetCurrent to "Select", "Buy"/"BUY" or "Locked".
    /// </summary>
    private string nextButtonString;

    /// <summary>
    /// Enables the options area. SetCurrent sets it false while the current car has not been
    /// bought.
    /// </summary>
    public bool optionsActive;

    /// <summary>
    /// Empty bar texture, always drawn at its full 256 px width.
    /// </summary>
    public Texture2D barTicksN;

    /// <summary>
    /// Filled bar texture. It is drawn inside a group as wide as barDisplaySpeed or
    /// barDisplayPickup, so only that many pixels show.
    /// </summary>
    public Texture2D barTicksO;

    /// <summary>
    /// Filled width of the speed bar in pixels: (base + upgrades) * 20. For example, base 4 with 2
    /// upgrades gives 120 of 256.
    /// </summary>
    public int barDisplaySpeed;

    /// <summary>
    /// Filled width of the pickup bar in pixels, using the same (base + upgrades) * 20 rule.
    /// </summary>
    public int barDisplayPickup;

    /// <summary>
    /// Speed upgrades bought for the current car (0 to 3), or 4 for a car not yet bought. It
    /// indexes speedUpgradeStrings.
    /// </summary>
    public int speedUpgrade;

    /// <summary>
    /// Price caption for the next speed level. Index 3 reads "Full", and index 4 repeats the first
    /// price for cars not yet bought.
    /// </summary>
    private string[] speedUpgradeStrings;

    /// <summary>
    /// Speed level prices indexed by the button number 0 to 2. Entries 3 and 4 are zero and cannot
    /// be reached, because no button is enabled at those levels.
    /// </summary>
    private int[] speedPrices;

    /// <summary>
    /// The LV1 to LV3 flags enable only the button for the next speed level, as set at the end of
    /// SetCurrent.
    /// </summary>
    public bool speedLV1;

    public bool speedLV2;

    public bool speedLV3;

    /// <summary>
    /// Pickup upgrades bought for the current car (0 to 3), or 4 for a car not yet bought. It
    /// indexes pickupUpgradeStrings.
    /// </summary>
    public int pickupUpgrade;

    private string[] pickupUpgradeStrings;

    /// <summary>
    /// Pickup level prices indexed by button 0 to 2. Entries 3 and 4 are zero.
    /// </summary>
    private int[] pickupPrices;

    /// <summary>
    /// Only the next pickup level's button is enabled, as set at the end of SetCurrent.
    /// </summary>
    public bool pickupLV1;

    public bool pickupLV2;

    public bool pickupLV3;

    /// <summary>
    /// Icons for the six rim slot buttons, indexed 0 to 5.
    /// </summary>
    public Texture[] rimTXs;

    /// <summary>
    /// Base stats for car 0 as {speed, pickup} in bar points of 20 px each. car1base to car3base
    /// follow the same layout.
    /// </summary>
    public int[] car0base;

    public int[] car1base;

    public int[] car2base;

    public int[] car3base;

    /// <summary>
    /// Showroom car objects indexed 0 to 3. Awake hides them all, and ChangeCar shows only the
    /// current one.
    /// </summary>
    public GameObject[] cars;

    /// <summary>
    /// Display names, indexed by currentCar.
    /// </summary>
    private string[] carNames;

    /// <summary>
    /// Car prices, indexed by currentCar. A purchase needs a bank strictly greater than the price.
    /// </summary>
    private int[] carPrices;

    /// <summary>
    /// Lock hint per car, shown only while that car's cLocked flag is 1.
    /// </summary>
    public string[] noteStrings;

    /// <summary>
    /// Hint line per option tab, indexed by optionsToolBar. The Stats entry is empty.
    /// </summary>
    private string[] optionsNote;

    /// <summary>
    /// Car on show, 0 to 3, wrapping in ChangeCar.
    /// </summary>
    public int currentCar;

    public string currentCarName;

    public string currentPrice;

    public string currentNote;

    /// <summary>
    /// Camera anchors: frontPos faces the car, and leftPos and rightPos are where the camera enters
    /// and leaves during a car change.
    /// </summary>
    public Transform frontPos;

    public Transform leftPos;

    public Transform rightPos;

    /// <summary>
    /// Player race prefabs per car. SetSelection picks the LQ arrays when GameManager.instance.lowQ
    /// is set.
    /// </summary>
    public GameObject[] pCarPrefabs;

    public GameObject[] pCarPrefabsLQ;

    /// <summary>
    /// Opponent prefabs. SetSelection assigns two of them in game mode 0, chosen by the player's
    /// car.
    /// </summary>
    public GameObject[] aiCarPrefabs;

    public GameObject[] aiCarPrefabsLQ;

    public Transform cPosition1;

    public Transform cPosition2;

    public Transform cPosition3;

    /// <summary>
    /// Decides where FadeOutGUI goes: false opens the player, true returns to the previous stage.
    /// Back sets it, and InitPanel clears it.
    /// </summary>
    public bool menuBack;

    /// <summary>
    /// While true, OnGUI draws awardTX with awardMessage over the panel header. CarAward controls
    /// it.
    /// </summary>
    public bool awardVis;

    public Texture2D awardTX;

    public string awardMessage;

    /// <summary>
    /// Hides every showroom car at load, so the only car shown is the one ChangeCar activates
    /// later.
    /// </summary>
    public virtual void Awake()
    {
        for (int i = 0; i < this.cars.Length; i = checked(i + 1))
            this.cars[i].SetActiveRecursively(false);
    }

    /// <summary>
    /// Entry point that lays out the rects for the current screen size and starts the open
    /// animation.
    /// </summary>
    public virtual void InitPanel()
    {
        // The camera is looked up again each time the panel opens. The camera coroutines move this
        // object.
        this.gameCam = UnityEngine.GameObject.Find("/GM/GameCam");
        // On a 1024x768 screen this gives a title at (362, 99). Screen.width is an int, so /2
        // truncates: a width of 1025 also gives 512.
        this.labelWindowR = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150,
            UnityEngine.Screen.height / 2 - 285, 300, 40));
        // On a 1024x768 screen the bottom bar sits at (162, 634), 250 px below centre.
        this.selectWindowR = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 350,
            UnityEngine.Screen.height / 2 + 250, 700, 32));
        // On 1024x768 the start is (511, 383) and the end is (162, 139). These are the top-left
        // corners of the 2x2 and 700x490 panels centred on screen.
        this.startPosX = checked(UnityEngine.Screen.width / 2 - 1);
        this.endPosX = checked(UnityEngine.Screen.width / 2 - 350);
        this.startPosY = checked(UnityEngine.Screen.height / 2 - 1);
        this.endPosY = checked(UnityEngine.Screen.height / 2 - 245);
        // The panel begins as a 2x2 point. OpenStart resets it to this as well.
        this.cCarWindowR = new UnityEngine.Rect(this.startPosX, this.startPosY, 2, 2);
        // Set to the last car so that MenuOn's ChangeCar(true) wraps to car 0 as the first car
        // shown.
        this.currentCar = 3;
        // Cleared so that a Back from an earlier visit does not send the next close to the
        // previous stage.
        this.menuBack = false;
        this.StartCoroutine_Auto(this.OpenStart(0.15f));
    }

    /// <summary>
    /// Jumps all three rects to their final, fully open layout for the current screen size, with no
    /// animation. The panel rect equals the endPosX, endPosY, endW, endH state that the open
    /// animation ends in.
    /// </summary>
    public virtual void ReSetRects()
    {
        this.labelWindowR = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150,
            UnityEngine.Screen.height / 2 - 285, 300, 40));
        this.selectWindowR = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 350,
            UnityEngine.Screen.height / 2 + 250, 700, 32));
        this.cCarWindowR = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 350,
            UnityEngine.Screen.height / 2 - 245, 700, 490));
    }

    /// <summary>
    /// Shows the award banner with aText for two seconds, then clears it. Each call runs on its
    /// own, so the first call to finish hides the banner even if a later call started one.
    /// </summary>
    public virtual IEnumerator CarAward(string aText)
    {
        this.awardMessage = aText;
        this.awardVis = true;
        yield return new UnityEngine.WaitForSeconds(2f);
        this.awardVis = false;
        this.awardMessage = string.Empty;
    }

    /// <summary>
    /// Redraws the whole screen on each GUI event. Everything is gated by menuVis, and the panel
    /// contents are also gated by buttonVis. Button clicks lead to the buy, preview and navigation
    /// methods below.
    /// </summary>
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = this.mySkin;
        // In Unity a lower GUI.depth is drawn on top, so -1 keeps this menu above GUI layers drawn
        // at depth 0.
        UnityEngine.GUI.depth = -1;
        if (this.menuVis)
        {
            // The title and bottom bar use the M tint, which OpenStart sets fully opaque at once,
            // so they appear before the panel contents fade in.
            UnityEngine.GUI.color = this.guiColorM;
            UnityEngine.GUI.Label(this.labelWindowR, "Choose your car . . .", "Titles");
            UnityEngine.GUI.BeginGroup(this.selectWindowR, string.Empty, "Empty");
            // Back: menuBack is set before MenuOff so that FadeOutGUI, when it finishes, returns
            // to the previous stage instead of opening the player.
            if (UnityEngine.GUI.Button(
                new UnityEngine.Rect(10, 3, 50, 26), "Back", "ButtonXS"))
            {
                this.menuBack = true;
                this.StartCoroutine_Auto(this.CamOutFinal(0.3f));
                this.MenuOff();
            }

            // Left arrow: CamOut(false) slides the camera out to the left, then calls
            // ChangeCar(false), which steps down with wraparound from 0 to 3.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(268, 0, 32, 32),
                string.Empty, "ArrowL"))
            {
                this.StartCoroutine_Auto(this.CamOut(0.3f, false));
                this.stager.SetupSFX(0);
            }

            // GUI.enabled stays in force for every later control until it is reset, so it greys
            // out only this button and is restored straight after.
            UnityEngine.GUI.enabled = this.nextActive;
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(310, 3, 80, 26),
                this.nextButtonString, "ButtonXS"))
            {
                // For cars 1 to 3 this button buys the car if it is not owned and selects it if it
                // is. Buying then needs a second click, because SetCurrent relabels the button
                // "Select".
                if (this.currentCar == 1)
                {
                    if (StatusManager.instance.cPurchased1 == 0)
                    {
                        // The check is strict: a bank of exactly 90,000 cannot buy a car priced
                        // 90,000. UpdateScore gets the price before the bank is reduced.
                        if (StatusManager.instance.pBank > this.carPrices[this.currentCar])
                        {
                            StatusManager.instance.UpdateScore(this.carPrices[this.currentCar]);
                            StatusManager.instance.pBank =
                                checked(StatusManager.instance.pBank - this.carPrices[this.currentCar]);
                            StatusManager.instance.cPurchased1 = 1;
                            GameManager.instance.UpdatePlayerData(false, 1);
                            this.stager.SetupSFX(4);
                            StatusManager.instance.AddCar();
                            this.SetCurrent();
                        }
                        else
                        {
                            // Too little money: only a sound plays, and nothing is changed.
                            GameManager.instance.PlaySFX(4);
                        }
                    }
                    else
                    {
                        // The car's saved color is passed, not the swatch being previewed, so
                        // unpaid previews do not carry into the race.
                        this.SetSelection(StatusManager.instance.cColor1);
                    }
                }
                else if (this.currentCar == 2)
                {
                    if (StatusManager.instance.cPurchased2 == 0)
                    {
                        if (StatusManager.instance.pBank > this.carPrices[this.currentCar])
                        {
                            StatusManager.instance.UpdateScore(this.carPrices[this.currentCar]);
                            StatusManager.instance.pBank =
                                checked(StatusManager.instance.pBank - this.carPrices[this.currentCar]);
                            StatusManager.instance.cPurchased2 = 1;
                            GameManager.instance.UpdatePlayerData(false, 2);
                            this.stager.SetupSFX(4);
                            StatusManager.instance.AddCar();
                            this.SetCurrent();
                        }
                        else
                        {
                            GameManager.instance.PlaySFX(4);
                        }
                    }
                    else
                    {
                        this.SetSelection(StatusManager.instance.cColor2);
                    }
                }
                else if (this.currentCar == 3)
                {
                    if (StatusManager.instance.cPurchased3 == 0)
                    {
                        if (StatusManager.instance.pBank > this.carPrices[this.currentCar])
                        {
                            StatusManager.instance.UpdateScore(this.carPrices[this.currentCar]);
                            StatusManager.instance.pBank =
                                checked(StatusManager.instance.pBank - this.carPrices[this.currentCar]);
                            StatusManager.instance.cPurchased3 = 1;
                            GameManager.instance.UpdatePlayerData(false, 3);
                            this.stager.SetupSFX(4);
                            StatusManager.instance.AddCar();
                            this.SetCurrent();
                        }
                        else
                        {
                            GameManager.instance.PlaySFX(4);
                        }
                    }
                    else
                    {
                        this.SetSelection(StatusManager.instance.cColor3);
                    }
                }
                else
                {
                    // Every other index, which here can only be car 0, goes straight to selection
                    // with its saved color. No purchase check is made.
                    this.SetSelection(StatusManager.instance.cColor0);
                }
            }

            // Re-enabled before the right arrow so that a locked car does not also disable
            // navigation.
            UnityEngine.GUI.enabled = true;
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(400, 0, 32, 32),
                string.Empty, "ArrowR"))
            {
                // Right arrow: the camera slides out to the right, and ChangeCar(true) then steps
                // up with wraparound from 3 to 0.
                this.StartCoroutine_Auto(this.CamOut(0.3f, true));
                this.stager.SetupSFX(0);
            }

            UnityEngine.GUI.EndGroup();
            // The group clips its contents to cCarWindowR, so while the panel grows only the
            // bracket outline is visible.
            UnityEngine.GUI.BeginGroup(this.cCarWindowR, string.Empty, "brackets");
            if (this.buttonVis)
            {
                UnityEngine.GUI.color = this.guiColorB;
                UnityEngine.GUI.Label(new UnityEngine.Rect(10, 10, 200, 40),
                    this.currentCarName, "TitlesL");
                UnityEngine.GUI.Label(new UnityEngine.Rect(490, 10, 200, 40),
                    this.currentPrice, "TitlesR");
                // The award banner sits centred in the header, between the car name on the left
                // and the price on the right.
                if (this.awardVis)
                {
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(222, 9, 256, 32),
                        this.awardTX);
                    UnityEngine.GUI.Label(new UnityEngine.Rect(200, 4, 300, 40),
                        this.awardMessage, "Titles");
                }

                // For a car that has not been bought, the whole options area, including the tab
                // grid, is disabled.
                UnityEngine.GUI.enabled = this.optionsActive;
                UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(10, 345, 680, 120),
                    string.Empty);
                // Three tabs in one column. GUI.changed is reset after the click sound so that
                // this tab change cannot trigger the paint check further down.
                this.optionsToolBar = UnityEngine.GUI.SelectionGrid(new UnityEngine.Rect(5, 5, 80, 110),
                    this.optionsToolBar, this.optionsStrings, 1, "Toolbar");
                if (UnityEngine.GUI.changed)
                {
                    GameManager.instance.PlaySFX(1);
                    UnityEngine.GUI.changed = false;
                }

                // Stats tab. Each bar draws the empty texture at full width, then the filled
                // texture inside a narrower group, which crops it to the stat width. For example,
                // car 2's base speed of 7 gives 140 px.
                if (this.optionsToolBar == 0)
                {
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(100, 25, 575, 30),
                        string.Empty, "NewBox");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 5, 50, 20), "Speed",
                        "TextXSR");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(65, 7, 256, 16),
                        this.barTicksN, "Empty");
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(65, 7, this.barDisplaySpeed,
                        16));
                    UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, 256, 16), this.barTicksO,
                        "NewBox");
                    UnityEngine.GUI.EndGroup();
                    UnityEngine.GUI.Label(new UnityEngine.Rect(290, 5, 60, 20), "Upgrade",
                        "TextXSR");
                    // SetCurrent enables at most one of the three level buttons, the next unbought
                    // level, so level and current upgrade count always match in BuySpeed.
                    UnityEngine.GUI.enabled = this.speedLV1;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(360, 2, 45, 26), "LV  1",
                        "ButtonXS"))
                    {
                        this.BuySpeed(0);
                    }

                    UnityEngine.GUI.enabled = this.speedLV2;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(410, 2, 45, 26), "LV  2",
                        "ButtonXS"))
                    {
                        this.BuySpeed(1);
                    }

                    UnityEngine.GUI.enabled = this.speedLV3;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(460, 2, 45, 26), "LV  3",
                        "ButtonXS"))
                    {
                        this.BuySpeed(2);
                    }

                    // Restored to optionsActive, not to true, so the rest of the panel stays
                    // disabled for a car that has not been bought.
                    UnityEngine.GUI.enabled = this.optionsActive;
                    // Caption from speedUpgrade: 0 to 2 show the next price, 3 reads "Full", and 4
                    // (car not bought) shows the first-level price.
                    UnityEngine.GUI.Label(new UnityEngine.Rect(515, 5, 50, 20),
                        this.speedUpgradeStrings[this.speedUpgrade], "TextXSR");
                    UnityEngine.GUI.EndGroup();
                    // The pickup row repeats the speed row's layout 40 px lower, driven by
                    // barDisplayPickup, the pickup flags and BuyPickup.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(100, 65, 575, 30), 
                        string.Empty, "NewBox");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 5, 50, 20), "Pickup",
                        "TextXSR");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(65, 7, 256, 16),
                        this.barTicksN, "Empty");
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(65, 7, this.barDisplayPickup,
                        16));
                    UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, 256, 16), this.barTicksO,
                        "NewBox");
                    UnityEngine.GUI.EndGroup();
                    UnityEngine.GUI.Label(new UnityEngine.Rect(290, 5, 60, 20), "Upgrade",
                        "TextXSR");
                    UnityEngine.GUI.enabled = this.pickupLV1;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(360, 2, 45, 26), "LV  1",
                        "ButtonXS"))
                    {
                        this.BuyPickup(0);
                    }

                    UnityEngine.GUI.enabled = this.pickupLV2;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(410, 2, 45, 26), "LV  2",
                        "ButtonXS"))
                    {
                        this.BuyPickup(1);
                    }

                    UnityEngine.GUI.enabled = this.pickupLV3;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(460, 2, 45, 26), "LV  3",
                        "ButtonXS"))
                    {
                        this.BuyPickup(2);
                    }

                    UnityEngine.GUI.enabled = this.optionsActive;
                    UnityEngine.GUI.Label(new UnityEngine.Rect(515, 5, 50, 20),
                        this.pickupUpgradeStrings[this.pickupUpgrade], "TextXSR");
                    UnityEngine.GUI.EndGroup();
                }
                else if (this.optionsToolBar == 1)
                {
                    // Paint tab. Clicking a swatch only previews it through SetPaint, and the Buy
                    // button charges for and saves it.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(100, 5, 575, 110),
                        string.Empty, "NewBox");
                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 5, 380, 26), "Repaint your car...");
                    // Cleared first so that only a change to the swatch toolbar in this pass
                    // triggers a repaint preview.
                    UnityEngine.GUI.changed = false;
                    this.baseColorsToolbar = UnityEngine.GUI.Toolbar(
                        new UnityEngine.Rect(5, 37, 565, 36),
                        this.baseColorsToolbar, this.baseColors, "Swatches");
                    if (UnityEngine.GUI.changed)
                    {
                        this.SetPaint();
                        GameManager.instance.PlaySFX(0);
                        UnityEngine.GUI.changed = false;
                    }

                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(511, 80, 60, 26), "Buy",
                        "ButtonXS"))
                    {
                        this.BuyPaint();
                    }

                    // Fixed price caption. It matches the 1000 hard-coded in BuyPaint.
                    UnityEngine.GUI.Label(new UnityEngine.Rect(451, 84, 50, 20), "$1,000",
                        "TextXSR");
                    UnityEngine.GUI.EndGroup();
                }
                else if (this.optionsToolBar == 2)
                {
                    // Rims tab: six 74 px slot groups, 96 px apart, starting at x 110. Each slot
                    // has a preview icon, a state caption and an action button.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(110, 0, 74, 120),
                        string.Empty, "NewBox");
                    // The icon click previews the rim without saving it. useRim and the saved rim
                    // stay as they were until ChangeCar restores the saved one.
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 5, 64, 64),
                        this.rimTXs[0], "Swatches"))
                    {
                        this.ChangeRim(0, false);
                        GameManager.instance.PlaySFX(0);
                    }

                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 70, 64, 20),
                        this.rimStringsA[this.rimA], "NoteText");
                    // The action depends on slot state: 0 buys the rim, while 1 (Set) and 2
                    // (Current) both fit and save it through ChangeRim(slot, true).
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 89, 64, 26),
                        this.rimButtons[this.rimA], "ButtonXS"))
                    {
                        if (this.rimA == 0)
                        {
                            this.BuyRims(0);
                        }
                        else
                        {
                            this.stager.SetupSFX(3);
                            this.ChangeRim(0, true);
                        }
                    }

                    UnityEngine.GUI.EndGroup();
                    // Slot B follows the same pattern with rimB, rimStringsB and rim index 1.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(206, 0, 74, 120),
                        string.Empty, "NewBox");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 5, 64, 64),
                        this.rimTXs[1], "Swatches"))
                    {
                        this.ChangeRim(1, false);
                        GameManager.instance.PlaySFX(0);
                    }

                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 70, 64, 20),
                        this.rimStringsB[this.rimB], "NoteText");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 89, 64, 26),
                        this.rimButtons[this.rimB], "ButtonXS"))
                    {
                        if (this.rimB == 0)
                        {
                            this.BuyRims(1);
                        }
                        else
                        {
                            this.stager.SetupSFX(3);
                            this.ChangeRim(1, true);
                        }
                    }

                    UnityEngine.GUI.EndGroup();
                    // Slot C follows the same pattern with rimC, rimStringsC and rim index 2.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(302, 0, 74, 120),
                        string.Empty, "NewBox");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 5, 64, 64),
                        this.rimTXs[2], "Swatches"))
                    {
                        this.ChangeRim(2, false);
                        GameManager.instance.PlaySFX(0);
                    }

                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 70, 64, 20),
                        this.rimStringsC[this.rimC], "NoteText");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 89, 64, 26),
                        this.rimButtons[this.rimC], "ButtonXS"))
                    {
                        if (this.rimC == 0)
                        {
                            this.BuyRims(2);
                        }
                        else
                        {
                            this.stager.SetupSFX(3);
                            this.ChangeRim(2, true);
                        }
                    }

                    UnityEngine.GUI.EndGroup();
                    // Slot D follows the same pattern with rimD, rimStringsD and rim index 3.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(398, 0, 74, 120),
                        string.Empty, "NewBox");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 5, 64, 64),
                        this.rimTXs[3], "Swatches"))
                    {
                        this.ChangeRim(3, false);
                        GameManager.instance.PlaySFX(0);
                    }

                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 70, 64, 20),
                        this.rimStringsD[this.rimD], "NoteText");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 89, 64, 26),
                        this.rimButtons[this.rimD], "ButtonXS"))
                    {
                        if (this.rimD == 0)
                        {
                            this.BuyRims(3);
                        }
                        else
                        {
                            this.stager.SetupSFX(3);
                            this.ChangeRim(3, true);
                        }
                    }

                    UnityEngine.GUI.EndGroup();
                    // Slot E follows the same pattern with rimE, rimStringsE and rim index 4.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(494, 0, 74, 120),
                        string.Empty, "NewBox");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 5, 64, 64),
                        this.rimTXs[4], "Swatches"))
                    {
                        this.ChangeRim(4, false);
                        GameManager.instance.PlaySFX(0);
                    }

                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 70, 64, 20), this.rimStringsE[this.rimE],
                        "NoteText");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 89, 64, 26),
                        this.rimButtons[this.rimE], "ButtonXS"))
                    {
                        if (this.rimE == 0)
                        {
                            this.BuyRims(4);
                        }
                        else
                        {
                            this.stager.SetupSFX(3);
                            this.ChangeRim(4, true);
                        }
                    }

                    UnityEngine.GUI.EndGroup();
                    // Slot F is the last slot, at x 590, with rimF and rim index 5.
                    UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(590, 0, 74, 120),
                        string.Empty, "NewBox");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 5, 64, 64), this.rimTXs[5],
                        "Swatches"))
                    {
                        this.ChangeRim(5, false);
                        GameManager.instance.PlaySFX(0);
                    }

                    UnityEngine.GUI.Label(new UnityEngine.Rect(5, 70, 64, 20),
                        this.rimStringsF[this.rimF], "NoteText");
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 89, 64, 26),
                        this.rimButtons[this.rimF], "ButtonXS"))
                    {
                        if (this.rimF == 0)
                        {
                            this.BuyRims(5);
                        }
                        else
                        {
                            this.stager.SetupSFX(3);
                            this.ChangeRim(5, true);
                        }
                    }

                    UnityEngine.GUI.EndGroup();
                }

                UnityEngine.GUI.EndGroup();
                // Re-enabled so the notes below are not greyed out for a car that has not been
                // bought.
                UnityEngine.GUI.enabled = true;
                // Both notes share one rect. currentNote is only set for a locked car, and that
                // car is held on the Stats tab, whose optionsNote is empty, so the two do not
                // overlap.
                UnityEngine.GUI.Label(new UnityEngine.Rect(150, 465, 400, 20), this.currentNote,
                    "NoteText");
                UnityEngine.GUI.Label(new UnityEngine.Rect(150, 465, 400, 20),
                    this.optionsNote[this.optionsToolBar], "NoteText");
            }

            UnityEngine.GUI.EndGroup();
        }
    }

    /// <summary>
    /// Charges 1000 to save the previewed swatch as the current car's color, but only if the bank
    /// is above 1000 and the swatch differs from the saved color. SetCurrent and PaintAward still
    /// run whenever the balance check passes, even when no charge was made.
    /// </summary>
    public virtual void BuyPaint()
    {
        if (StatusManager.instance.pBank > 1000)
        {
            if (this.currentCar == 0)
            {
                if (StatusManager.instance.cColor0 != this.baseColorsToolbar)
                {
                    StatusManager.instance.pBank = checked(StatusManager.instance.pBank - 1000);
                    StatusManager.instance.cColor0 = this.baseColorsToolbar;
                    GameManager.instance.UpdatePlayerData(false, 0);
                    this.stager.SetupSFX(2);
                }
            }
            else if (this.currentCar == 1)
            {
                if (StatusManager.instance.cColor1 != this.baseColorsToolbar)
                {
                    StatusManager.instance.pBank = checked(StatusManager.instance.pBank - 1000);
                    StatusManager.instance.cColor1 = this.baseColorsToolbar;
                    GameManager.instance.UpdatePlayerData(false, 1);
                    this.stager.SetupSFX(2);
                }
            }
            else if (this.currentCar == 2)
            {
                if (StatusManager.instance.cColor2 != this.baseColorsToolbar)
                {
                    StatusManager.instance.pBank = checked(StatusManager.instance.pBank - 1000);
                    StatusManager.instance.cColor2 = this.baseColorsToolbar;
                    GameManager.instance.UpdatePlayerData(false, 2);
                    this.stager.SetupSFX(2);
                }
            }
            else if (this.currentCar == 3)
            {
                if (StatusManager.instance.cColor3 != this.baseColorsToolbar)
                {
                    StatusManager.instance.pBank = checked(StatusManager.instance.pBank - 1000);
                    StatusManager.instance.cColor3 = this.baseColorsToolbar;
                    GameManager.instance.UpdatePlayerData(false, 3);
                    this.stager.SetupSFX(2);
                }
            }

            // Refreshes the labels after the saved color may have changed.
            this.SetCurrent();
            StatusManager.instance.PaintAward();
        }
        else
        {
            GameManager.instance.PlaySFX(4);
        }
    }

    /// <summary>
    /// Preview only: the current car's body material is swapped for the selected swatch's material,
    /// and nothing is saved. ChangeCar sets baseColorsToolbar first, so the saved color is shown on
    /// arrival.
    /// </summary>
    public virtual void SetPaint()
    {
        this.carBody[this.currentCar].material = this.colorMaterial[this.baseColorsToolbar];
    }

    /// <summary>
    /// Buys the next speed level for the current car. The cSpeed counter goes up by one, not to the
    /// level number. For example, car 1 with cSpeed1 = 1 enables LV2 at 14,000, so the bank must be
    /// over 14,000, and afterwards cSpeed1 = 2 and LV3 is enabled.
    /// </summary>
    public virtual void BuySpeed(int level)
    {
        if (StatusManager.instance.pBank > this.speedPrices[level])
        {
            if (this.currentCar == 0)
            {
                StatusManager.instance.UpdateScore(this.speedPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.speedPrices[level]);
                StatusManager.instance.cSpeed0 = checked(StatusManager.instance.cSpeed0 + 1);
                GameManager.instance.UpdatePlayerData(false, 0);
            }
            else if (this.currentCar == 1)
            {
                StatusManager.instance.UpdateScore(this.speedPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.speedPrices[level]);
                StatusManager.instance.cSpeed1 = checked(StatusManager.instance.cSpeed1 + 1);
                GameManager.instance.UpdatePlayerData(false, 1);
            }
            else if (this.currentCar == 2)
            {
                StatusManager.instance.UpdateScore(this.speedPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.speedPrices[level]);
                StatusManager.instance.cSpeed2 = checked(StatusManager.instance.cSpeed2 + 1);
                GameManager.instance.UpdatePlayerData(false, 2);
            }
            else if (this.currentCar == 3)
            {
                StatusManager.instance.UpdateScore(this.speedPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.speedPrices[level]);
                StatusManager.instance.cSpeed3 = checked(StatusManager.instance.cSpeed3 + 1);
                GameManager.instance.UpdatePlayerData(false, 3);
            }

            // Sound, label refresh and the upgrade count run once after whichever car branch was
            // taken. The refresh recalculates the bar width and moves the enabled level button
            // forward.
            this.stager.SetupSFX(1);
            this.SetCurrent();
            StatusManager.instance.AddUpgrade();
        }
        else
        {
            GameManager.instance.PlaySFX(4);
        }
    }

    /// <summary>
    /// Buys the next pickup level, following the same pattern as BuySpeed with the pickup prices.
    /// For example, LV1 needs a bank over 5,000, and the cPickup counter goes up by one.
    /// </summary>
    public virtual void BuyPickup(int level)
    {
        if (StatusManager.instance.pBank > this.pickupPrices[level])
        {
            if (this.currentCar == 0)
            {
                StatusManager.instance.UpdateScore(this.pickupPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.pickupPrices[level]);
                StatusManager.instance.cPickup0 = checked(StatusManager.instance.cPickup0 + 1);
                GameManager.instance.UpdatePlayerData(false, 0);
            }
            else if (this.currentCar == 1)
            {
                StatusManager.instance.UpdateScore(this.pickupPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.pickupPrices[level]);
                StatusManager.instance.cPickup1 = checked(StatusManager.instance.cPickup1 + 1);
                GameManager.instance.UpdatePlayerData(false, 1);
            }
            else if (this.currentCar == 2)
            {
                StatusManager.instance.UpdateScore(this.pickupPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.pickupPrices[level]);
                StatusManager.instance.cPickup2 = checked(StatusManager.instance.cPickup2 + 1);
                GameManager.instance.UpdatePlayerData(false, 2);
            }
            else if (this.currentCar == 3)
            {
                StatusManager.instance.UpdateScore(this.pickupPrices[level]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.pickupPrices[level]);
                StatusManager.instance.cPickup3 = checked(StatusManager.instance.cPickup3 + 1);
                GameManager.instance.UpdatePlayerData(false, 3);
            }

            this.stager.SetupSFX(1);
            this.SetCurrent();
            StatusManager.instance.AddUpgrade();
        }
        else
        {
            GameManager.instance.PlaySFX(4);
        }
    }

    /// <summary>
    /// Buys rim slot rimNum for the current car: it checks that the bank is strictly over
    /// rimPrices[rimNum], charges it, sets that car's ownership flag for the slot, and fits the rim
    /// with setToCurrent. For example, car 2 buying slot D needs over 25,000 and ends with cRimsD2
    /// = 1 and cCurrentRim2 = 3.
    /// </summary>
    public virtual void BuyRims(int rimNum)
    {
        if (this.currentCar == 0)
        {
            if (StatusManager.instance.pBank > this.rimPrices[rimNum])
            {
                StatusManager.instance.UpdateScore(this.rimPrices[rimNum]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.rimPrices[rimNum]);
                if (rimNum == 1)
                {
                    StatusManager.instance.cRimsB0 = 1;
                    // ChangeRim with true saves the rim as the car's current rim and runs
                    // SetCurrent, so the slot then reads "Current".
                    this.ChangeRim(1, true);
                }
                else if (rimNum == 2)
                {
                    StatusManager.instance.cRimsC0 = 1;
                    this.ChangeRim(2, true);
                }
                else if (rimNum == 3)
                {
                    StatusManager.instance.cRimsD0 = 1;
                    this.ChangeRim(3, true);
                }
                else if (rimNum == 4)
                {
                    StatusManager.instance.cRimsE0 = 1;
                    this.ChangeRim(4, true);
                }
                else if (rimNum == 5)
                {
                    StatusManager.instance.cRimsF0 = 1;
                    this.ChangeRim(5, true);
                }

                this.stager.SetupSFX(3);
                StatusManager.instance.AddRim();
            }
            else
            {
                GameManager.instance.PlaySFX(4);
            }
        }
        else if (this.currentCar == 1)
        {
            if (StatusManager.instance.pBank > this.rimPrices[rimNum])
            {
                StatusManager.instance.UpdateScore(this.rimPrices[rimNum]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.rimPrices[rimNum]);
                if (rimNum == 1)
                {
                    StatusManager.instance.cRimsB1 = 1;
                    this.ChangeRim(1, true);
                }
                else if (rimNum == 2)
                {
                    StatusManager.instance.cRimsC1 = 1;
                    this.ChangeRim(2, true);
                }
                else if (rimNum == 3)
                {
                    StatusManager.instance.cRimsD1 = 1;
                    this.ChangeRim(3, true);
                }
                else if (rimNum == 4)
                {
                    StatusManager.instance.cRimsE1 = 1;
                    this.ChangeRim(4, true);
                }
                else if (rimNum == 5)
                {
                    StatusManager.instance.cRimsF1 = 1;
                    this.ChangeRim(5, true);
                }

                this.stager.SetupSFX(3);
                StatusManager.instance.AddRim();
            }
            else
            {
                GameManager.instance.PlaySFX(4);
            }
        }
        else if (this.currentCar == 2)
        {
            if (StatusManager.instance.pBank > this.rimPrices[rimNum])
            {
                StatusManager.instance.UpdateScore(this.rimPrices[rimNum]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.rimPrices[rimNum]);
                if (rimNum == 1)
                {
                    StatusManager.instance.cRimsB2 = 1;
                    this.ChangeRim(1, true);
                }
                else if (rimNum == 2)
                {
                    StatusManager.instance.cRimsC2 = 1;
                    this.ChangeRim(2, true);
                }
                else if (rimNum == 3)
                {
                    StatusManager.instance.cRimsD2 = 1;
                    this.ChangeRim(3, true);
                }
                else if (rimNum == 4)
                {
                    StatusManager.instance.cRimsE2 = 1;
                    this.ChangeRim(4, true);
                }
                else if (rimNum == 5)
                {
                    StatusManager.instance.cRimsF2 = 1;
                    this.ChangeRim(5, true);
                }

                this.stager.SetupSFX(3);
                StatusManager.instance.AddRim();
            }
            else
            {
                GameManager.instance.PlaySFX(4);
            }
        }
        else if (this.currentCar == 3)
        {
            if (StatusManager.instance.pBank > this.rimPrices[rimNum])
            {
                StatusManager.instance.UpdateScore(this.rimPrices[rimNum]);
                StatusManager.instance.pBank =
                    checked(StatusManager.instance.pBank - this.rimPrices[rimNum]);
                if (rimNum == 1)
                {
                    StatusManager.instance.cRimsB3 = 1;
                    this.ChangeRim(1, true);
                }
                else if (rimNum == 2)
                {
                    StatusManager.instance.cRimsC3 = 1;
                    this.ChangeRim(2, true);
                }
                else if (rimNum == 3)
                {
                    StatusManager.instance.cRimsD3 = 1;
                    this.ChangeRim(3, true);
                }
                else if (rimNum == 4)
                {
                    StatusManager.instance.cRimsE3 = 1;
                    this.ChangeRim(4, true);
                }
                else if (rimNum == 5)
                {
                    StatusManager.instance.cRimsF3 = 1;
                    this.ChangeRim(5, true);
                }

                this.stager.SetupSFX(3);
                StatusManager.instance.AddRim();
            }
            else
            {
                GameManager.instance.PlaySFX(4);
            }
        }
    }

    /// <summary>
    /// Hides the current car, steps currentCar with wraparound (next from 3 gives 0, previous from
    /// 0 gives 3) and shows the new one. It then restores that car's saved paint and rim, and
    /// starts the camera sliding in from the side.
    /// </summary>
    public virtual void ChangeCar(bool next)
    {
        this.cars[this.currentCar].SetActiveRecursively(false);
        if (next)
        {
            if (this.currentCar == 3)
            {
                this.currentCar = 0;
                this.cars[this.currentCar].SetActiveRecursively(true);
            }
            else
            {
                this.currentCar = checked(this.currentCar + 1);
                this.cars[this.currentCar].SetActiveRecursively(true);
            }
        }
        else if (this.currentCar == 0)
        {
            this.currentCar = 3;
            this.cars[this.currentCar].SetActiveRecursively(true);
        }
        else
        {
            this.currentCar = checked(this.currentCar - 1);
            this.cars[this.currentCar].SetActiveRecursively(true);
        }

        // The saved color must be copied to baseColorsToolbar before SetPaint, because SetPaint
        // reads it. ChangeRim with true then saves the same rim again and calls SetCurrent, which
        // refreshes the price, buttons and rim states for the new car.
        this.currentCarName = this.carNames[this.currentCar];
        if (this.currentCar == 0)
        {
            this.baseColorsToolbar = StatusManager.instance.cColor0;
            this.SetPaint();
            this.ChangeRim(StatusManager.instance.cCurrentRim0, true);
        }
        else if (this.currentCar == 1)
        {
            this.baseColorsToolbar = StatusManager.instance.cColor1;
            this.SetPaint();
            this.ChangeRim(StatusManager.instance.cCurrentRim1, true);
        }
        else if (this.currentCar == 2)
        {
            this.baseColorsToolbar = StatusManager.instance.cColor2;
            this.SetPaint();
            this.ChangeRim(StatusManager.instance.cCurrentRim2, true);
        }
        else if (this.currentCar == 3)
        {
            this.baseColorsToolbar = StatusManager.instance.cColor3;
            this.SetPaint();
            this.ChangeRim(StatusManager.instance.cCurrentRim3, true);
        }

        // With next = true the camera enters from leftPos, and otherwise from rightPos, which
        // completes the exit started by CamOut.
        this.StartCoroutine_Auto(this.CamToFront(0.3f, next));
    }

    /// <summary>
    /// Replaces the rim preview with a new instance of rims[rim] at the carHolder's position and
    /// rotation, and parents it to carHolder. When setToCurrent is true it also saves the rim for
    /// the current car, refreshes the labels and updates useRim.
    /// </summary>
    public virtual void ChangeRim(int rim, bool setToCurrent)
    {
        // Unity defers the destruction of an object until after the current update loop, so for a
        // short time the old and new rims both exist.
        UnityEngine.Object.Destroy(this.currentRim);
        this.currentRim = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.rims[rim],
            this.carHolder.position, this.carHolder.rotation);
        this.currentRim.transform.parent = this.carHolder;
        if (setToCurrent)
        {
            if (this.currentCar == 0)
            {
                StatusManager.instance.cCurrentRim0 = rim;
                GameManager.instance.UpdatePlayerData(false, 0);
            }
            else if (this.currentCar == 1)
            {
                StatusManager.instance.cCurrentRim1 = rim;
                GameManager.instance.UpdatePlayerData(false, 1);
            }
            else if (this.currentCar == 2)
            {
                StatusManager.instance.cCurrentRim2 = rim;
                GameManager.instance.UpdatePlayerData(false, 2);
            }
            else if (this.currentCar == 3)
            {
                StatusManager.instance.cCurrentRim3 = rim;
                GameManager.instance.UpdatePlayerData(false, 3);
            }

            this.SetCurrent();
            this.useRim = rim;
        }
    }

    /// <summary>
    /// Rebuilds everything OnGUI shows for currentCar from StatusManager: price or "Purchased", the
    /// Select/Buy/Locked button, the bar widths, the upgrade counters, the rim slot states and
    /// which level buttons are enabled.
    /// </summary>
    public virtual void SetCurrent()
    {
        this.nextActive = true;
        if (this.currentCar == 0)
        {
            this.currentNote = string.Empty;
            // A car that has not been bought: the display is held on the Stats tab with the
            // options disabled, shows only the base bars, and uses upgrade value 4 so that no
            // level button is enabled.
            if (StatusManager.instance.cPurchased0 == 0)
            {
                this.optionsToolBar = 0;
                this.optionsActive = false;
                this.barDisplaySpeed = checked(this.car0base[0] * 20);
                this.speedUpgrade = 4;
                this.barDisplayPickup = checked(this.car0base[1] * 20);
                this.pickupUpgrade = 4;
                // The "n0" format uses the current culture's digit grouping with no decimals. In
                // en-US, 80000 becomes "80,000", and RuntimeServices.op_Addition joins it after
                // "$".
                this.currentPrice = RuntimeServices.op_Addition("$",
                    this.carPrices[this.currentCar].ToString("n0"));
                this.nextButtonString = "BUY";
                // A locked car overrides the Buy button with "Locked", disables it and shows the
                // car's lock hint.
                if (StatusManager.instance.cLocked0 == 1)
                {
                    this.currentNote = this.noteStrings[this.currentCar];
                    this.nextButtonString = "Locked";
                    this.nextActive = false;
                }
            }
            else
            {
                this.optionsActive = true;
                this.speedUpgrade = StatusManager.instance.cSpeed0;
                this.barDisplaySpeed = checked((this.car0base[0] + this.speedUpgrade) * 20);
                this.pickupUpgrade = StatusManager.instance.cPickup0;
                this.barDisplayPickup = checked((this.car0base[1] + this.pickupUpgrade) * 20);
                this.currentPrice = "Purchased";
                this.nextButtonString = "Select";
                // Rim states are copied from the saved ownership flags, and then the fitted slot
                // is overwritten with 2. For example, owning B and C with current rim 2 gives rimB
                // = 1 (Set) and rimC = 2 (Current).
                this.rimA = StatusManager.instance.cRimsA0;
                this.rimB = StatusManager.instance.cRimsB0;
                this.rimC = StatusManager.instance.cRimsC0;
                this.rimD = StatusManager.instance.cRimsD0;
                this.rimE = StatusManager.instance.cRimsE0;
                this.rimF = StatusManager.instance.cRimsF0;
                if (StatusManager.instance.cCurrentRim0 == 0)
                {
                    this.rimA = 2;
                }
                else if (StatusManager.instance.cCurrentRim0 == 1)
                {
                    this.rimB = 2;
                }
                else if (StatusManager.instance.cCurrentRim0 == 2)
                {
                    this.rimC = 2;
                }
                else if (StatusManager.instance.cCurrentRim0 == 3)
                {
                    this.rimD = 2;
                }
                else if (StatusManager.instance.cCurrentRim0 == 4)
                {
                    this.rimE = 2;
                }
                else if (StatusManager.instance.cCurrentRim0 == 5)
                {
                    this.rimF = 2;
                }
            }
        }
        else if (this.currentCar == 1)
        {
            this.currentNote = string.Empty;
            // Car 1 follows the same rules as car 0, using car1base, cSpeed1, cPickup1, cRims*1
            // and cCurrentRim1.
            if (StatusManager.instance.cPurchased1 == 0)
            {
                this.optionsToolBar = 0;
                this.optionsActive = false;
                this.barDisplaySpeed = checked(this.car1base[0] * 20);
                this.speedUpgrade = 4;
                this.barDisplayPickup = checked(this.car1base[1] * 20);
                this.pickupUpgrade = 4;
                this.currentPrice = RuntimeServices.op_Addition("$",
                    this.carPrices[this.currentCar].ToString("n0"));
                this.nextButtonString = "Buy";
                if (StatusManager.instance.cLocked1 == 1)
                {
                    this.currentNote = this.noteStrings[this.currentCar];
                    this.nextButtonString = "Locked";
                    this.nextActive = false;
                }
            }
            else
            {
                this.optionsActive = true;
                this.speedUpgrade = StatusManager.instance.cSpeed1;
                this.barDisplaySpeed = checked((this.car1base[0] + this.speedUpgrade) * 20);
                this.pickupUpgrade = StatusManager.instance.cPickup1;
                this.barDisplayPickup = checked((this.car1base[1] + this.pickupUpgrade) * 20);
                this.currentPrice = "Purchased";
                this.nextButtonString = "Select";
                this.rimA = StatusManager.instance.cRimsA1;
                this.rimB = StatusManager.instance.cRimsB1;
                this.rimC = StatusManager.instance.cRimsC1;
                this.rimD = StatusManager.instance.cRimsD1;
                this.rimE = StatusManager.instance.cRimsE1;
                this.rimF = StatusManager.instance.cRimsF1;
                if (StatusManager.instance.cCurrentRim1 == 0)
                {
                    this.rimA = 2;
                }
                else if (StatusManager.instance.cCurrentRim1 == 1)
                {
                    this.rimB = 2;
                }
                else if (StatusManager.instance.cCurrentRim1 == 2)
                {
                    this.rimC = 2;
                }
                else if (StatusManager.instance.cCurrentRim1 == 3)
                {
                    this.rimD = 2;
                }
                else if (StatusManager.instance.cCurrentRim1 == 4)
                {
                    this.rimE = 2;
                }
                else if (StatusManager.instance.cCurrentRim1 == 5)
                {
                    this.rimF = 2;
                }
            }
        }
        else if (this.currentCar == 2)
        {
            this.currentNote = string.Empty;
            // Car 2 follows the same rules, using car2base and the flags ending in 2.
            if (StatusManager.instance.cPurchased2 == 0)
            {
                this.optionsToolBar = 0;
                this.optionsActive = false;
                this.barDisplaySpeed = checked(this.car2base[0] * 20);
                this.speedUpgrade = 4;
                this.barDisplayPickup = checked(this.car2base[1] * 20);
                this.pickupUpgrade = 4;
                this.currentPrice = RuntimeServices.op_Addition("$",
                    this.carPrices[this.currentCar].ToString("n0"));
                this.nextButtonString = "Buy";
                if (StatusManager.instance.cLocked2 == 1)
                {
                    this.currentNote = this.noteStrings[this.currentCar];
                    this.nextButtonString = "Locked";
                    this.nextActive = false;
                }
            }
            else
            {
                this.optionsActive = true;
                this.speedUpgrade = StatusManager.instance.cSpeed2;
                this.barDisplaySpeed = checked((this.car2base[0] + this.speedUpgrade) * 20);
                this.pickupUpgrade = StatusManager.instance.cPickup2;
                this.barDisplayPickup = checked((this.car2base[1] + this.pickupUpgrade) * 20);
                this.currentPrice = "Purchased";
                this.nextButtonString = "Select";
                this.rimA = StatusManager.instance.cRimsA2;
                this.rimB = StatusManager.instance.cRimsB2;
                this.rimC = StatusManager.instance.cRimsC2;
                this.rimD = StatusManager.instance.cRimsD2;
                this.rimE = StatusManager.instance.cRimsE2;
                this.rimF = StatusManager.instance.cRimsF2;
                if (StatusManager.instance.cCurrentRim2 == 0)
                {
                    this.rimA = 2;
                }
                else if (StatusManager.instance.cCurrentRim2 == 1)
                {
                    this.rimB = 2;
                }
                else if (StatusManager.instance.cCurrentRim2 == 2)
                {
                    this.rimC = 2;
                }
                else if (StatusManager.instance.cCurrentRim2 == 3)
                {
                    this.rimD = 2;
                }
                else if (StatusManager.instance.cCurrentRim2 == 4)
                {
                    this.rimE = 2;
                }
                else if (StatusManager.instance.cCurrentRim2 == 5)
                {
                    this.rimF = 2;
                }
            }
        }
        else if (this.currentCar == 3)
        {
            this.currentNote = string.Empty;
            // Car 3 follows the same rules, using car3base and the flags ending in 3. It is the
            // only car with a lock hint in noteStrings.
            if (StatusManager.instance.cPurchased3 == 0)
            {
                this.optionsToolBar = 0;
                this.optionsActive = false;
                this.barDisplaySpeed = checked(this.car3base[0] * 20);
                this.speedUpgrade = 4;
                this.barDisplayPickup = checked(this.car3base[1] * 20);
                this.pickupUpgrade = 4;
                this.currentPrice = RuntimeServices.op_Addition("$",
                    this.carPrices[this.currentCar].ToString("n0"));
                this.nextButtonString = "Buy";
                if (StatusManager.instance.cLocked3 == 1)
                {
                    this.currentNote = this.noteStrings[this.currentCar];
                    this.nextButtonString = "Locked";
                    this.nextActive = false;
                }
            }
            else
            {
                this.optionsActive = true;
                this.speedUpgrade = StatusManager.instance.cSpeed3;
                this.barDisplaySpeed = checked((this.car3base[0] + this.speedUpgrade) * 20);
                this.pickupUpgrade = StatusManager.instance.cPickup3;
                this.barDisplayPickup = checked((this.car3base[1] + this.pickupUpgrade) * 20);
                this.currentPrice = "Purchased";
                this.nextButtonString = "Select";
                this.rimA = StatusManager.instance.cRimsA3;
                this.rimB = StatusManager.instance.cRimsB3;
                this.rimC = StatusManager.instance.cRimsC3;
                this.rimD = StatusManager.instance.cRimsD3;
                this.rimE = StatusManager.instance.cRimsE3;
                this.rimF = StatusManager.instance.cRimsF3;
                if (StatusManager.instance.cCurrentRim3 == 0)
                {
                    this.rimA = 2;
                }
                else if (StatusManager.instance.cCurrentRim3 == 1)
                {
                    this.rimB = 2;
                }
                else if (StatusManager.instance.cCurrentRim3 == 2)
                {
                    this.rimC = 2;
                }
                else if (StatusManager.instance.cCurrentRim3 == 3)
                {
                    this.rimD = 2;
                }
                else if (StatusManager.instance.cCurrentRim3 == 4)
                {
                    this.rimE = 2;
                }
                else if (StatusManager.instance.cCurrentRim3 == 5)
                {
                    this.rimF = 2;
                }
            }
        }

        // Only the button for the next level is enabled. A value of 3 (all bought) or 4 (car not
        // bought) disables all three, and any other value leaves the flags as they were.
        if (this.speedUpgrade == 0)
        {
            this.speedLV1 = true;
            this.speedLV2 = false;
            this.speedLV3 = false;
        }
        else if (this.speedUpgrade == 1)
        {
            this.speedLV1 = false;
            this.speedLV2 = true;
            this.speedLV3 = false;
        }
        else if (this.speedUpgrade == 2)
        {
            this.speedLV1 = false;
            this.speedLV2 = false;
            this.speedLV3 = true;
        }
        else if (this.speedUpgrade == 3 || this.speedUpgrade == 4)
        {
            this.speedLV1 = false;
            this.speedLV2 = false;
            this.speedLV3 = false;
        }

        // The same enabling rule applies to the pickup level buttons.
        if (this.pickupUpgrade == 0)
        {
            this.pickupLV1 = true;
            this.pickupLV2 = false;
            this.pickupLV3 = false;
        }
        else if (this.pickupUpgrade == 1)
        {
            this.pickupLV1 = false;
            this.pickupLV2 = true;
            this.pickupLV3 = false;
        }
        else if (this.pickupUpgrade == 2)
        {
            this.pickupLV1 = false;
            this.pickupLV2 = false;
            this.pickupLV3 = true;
        }
        else if (this.pickupUpgrade == 3 || this.pickupUpgrade == 4)
        {
            this.pickupLV1 = false;
            this.pickupLV2 = false;
            this.pickupLV3 = false;
        }
    }

    /// <summary>
    /// Sets the tables and starting state. Both tints start transparent, so nothing is visible
    /// until OpenStart runs.
    /// </summary>
    public ChooseCarGUI()
    {
        this.guiColorM = new UnityEngine.Color(1f, 1f, 1f, 0);
        this.guiColorB = new UnityEngine.Color(1f, 1f, 1f, 0);
        this.cCarWindowR = new UnityEngine.Rect(0, 0, 0, 0);
        this.labelWindowR = new UnityEngine.Rect(0, 0, 0, 0);
        this.selectWindowR = new UnityEngine.Rect(0, 0, 0, 0);
        this.endW = 700f;
        this.endH = 490f;
        this.optionsStrings = new string[]
        {
            "Stats",
            "Paint",
            "Rims"
        };
        // Slot prices 0 to 5. BuyRims reads the price from here, while the rimStrings captions
        // supply the displayed price.
        this.rimPrices = new int[] {15000, 15000, 20000, 25000, 30000, 40000};
        this.rimStringsA = new string[] {"$20,000", "Own It", "Own It"};
        this.rimStringsB = new string[] {"$15,000", "Own It", "Own It"};
        this.rimStringsC = new string[] {"$20,000", "Own It", "Own It"};
        this.rimStringsD = new string[] {"$25,000", "Own It", "Own It"};
        this.rimStringsE = new string[] {"$30,000", "Own It", "Own It"};
        this.rimStringsF = new string[] {"$40,000", "Own It", "Own It"};
        this.rimButtons = new string[] {"Buy", "Set", "Current"};
        this.nextActive = true;
        this.nextButtonString = "Select";
        this.optionsActive = true;
        // Indexed by speedUpgrade. Entry 4 repeats the first price so that a car not yet bought
        // still shows what LV1 would cost.
        this.speedUpgradeStrings = new string[]
        {
            "$7,000",
            "$14,000",
            "$24,000",
            "Full",
            "$7,000"
        };
        this.speedPrices = new int[] {7000, 14000, 24000, 0, 0};
        this.pickupUpgradeStrings = new string[]
        {
            "$5,000",
            "$10,000",
            "$20,000",
            "Full",
            "$5,000"
        };
        this.pickupPrices = new int[] {5000, 10000, 20000, 0, 0};
        // {speed, pickup} base points at 20 px each. For example, car 1's speed of 4 gives an 80
        // px bar before upgrades.
        this.car0base = new int[] {2, 2};
        this.car1base = new int[] {4, 5};
        this.car2base = new int[] {7, 6};
        this.car3base = new int[] {6, 7};
        this.carNames = new string[] {"Mako 660", "Dominator", "Wedge GT", "V8 Interceptor"};
        // Prices indexed by car. Car 3 at 300,000 needs a bank of at least 300,001.
        this.carPrices = new int[] {80000, 90000, 180000, 300000};
        this.noteStrings = new string[]
        {
            string.Empty,
            string.Empty,
            string.Empty,
            "Get past round twelve in Interceptor Mode to unlock."
        };
        this.optionsNote = new string[]
        {
            string.Empty,
            "Click on color swatch to preview, click on 'Buy' button to purchase.",
            "Click on rim icon to preview, click on 'Buy' button to purchase & install."
        };
        // The last car index, so the first ChangeCar(true) wraps to car 0.
        this.currentCar = 3;
        this.currentCarName = string.Empty;
        this.currentPrice = string.Empty;
        this.currentNote = string.Empty;
        this.awardMessage = string.Empty;
    }

    /// <summary>
    /// Slides the camera from leftPos (next) or rightPos (previous) to frontPos. time counts down,
    /// so the Lerp factor time/originalTime runs from 1 to 0. Vector3.Lerp clamps the factor, so a
    /// negative time on the last frame still lands exactly on frontPos.
    /// </summary>
    public virtual IEnumerator CamToFront(float time, bool next)
    {
        float originalTime = time;
        if (next)
        {
            while (time > 0)
            {
                time -= UnityEngine.Time.deltaTime;
                this.gameCam.transform.position = UnityEngine.Vector3.Lerp(this.frontPos.position,
                    this.leftPos.position, time / originalTime);
                yield return null;
            }
        }
        else
        {
            while (time > 0)
            {
                time -= UnityEngine.Time.deltaTime;
                this.gameCam.transform.position = UnityEngine.Vector3.Lerp(this.frontPos.position,
                    this.rightPos.position, time / originalTime);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Slides the camera from frontPos out to one side, jumps it to the opposite side and calls
    /// ChangeCar, which then runs CamToFront from that side. With next the camera leaves to the
    /// right and comes back in from the left; without next, the mirror image.
    /// </summary>
    public virtual IEnumerator CamOut(float time, bool next)
    {
        float originalTime = time;
        if (next)
        {
            while (time > 0)
            {
                time -= UnityEngine.Time.deltaTime;
                this.gameCam.transform.position = UnityEngine.Vector3.Lerp(this.rightPos.position,
                    this.frontPos.position, time / originalTime);
                yield return null;
            }

            // The jump to the opposite anchor must happen before ChangeCar, because CamToFront
            // starts its slide from that anchor.
            this.gameCam.transform.position = this.leftPos.position;
            this.ChangeCar(true);
        }
        else
        {
            while (time > 0)
            {
                time -= UnityEngine.Time.deltaTime;
                this.gameCam.transform.position = UnityEngine.Vector3.Lerp(this.leftPos.position,
                    this.frontPos.position, time / originalTime);
                yield return null;
            }

            this.gameCam.transform.position = this.rightPos.position;
            this.ChangeCar(false);
        }
    }

    /// <summary>
    /// Slides the camera from front to rightPos over time, then hides the current car. Both Back
    /// and SetSelection use it as the camera's exit.
    /// </summary>
    public virtual IEnumerator CamOutFinal(float time)
    {
        float originalTime = time;
        while (time > 0)
        {
            time -= UnityEngine.Time.deltaTime;
            this.gameCam.transform.position =
                UnityEngine.Vector3.Lerp(this.rightPos.position, this.frontPos.position, time / originalTime);
            yield return null;
        }

        this.cars[this.currentCar].SetActiveRecursively(false);
    }

    /// <summary>
    /// Passes the chosen car's prefab, color material, saved rim and upgrade counts to GameManager,
    /// picking from the high- or low-quality arrays by lowQ. In game mode 0 it also picks the two
    /// opponent prefabs, then moves the camera away and fades the menu out.
    /// </summary>
    public virtual void SetSelection(int cColor)
    {
        // Select is off from here until SetCurrent, so the player is opened once.
        this.nextActive = false;
        if (!GameManager.instance.lowQ)
        {
            GameManager.instance.pCar = this.pCarPrefabs[this.currentCar];
            GameManager.instance.pCarColor = this.colorMaterial[cColor];
            // useRim is the last rim saved through ChangeRim(..., true), and ChangeCar resets it
            // to the car's saved rim, so rim previews do not leak into this choice.
            GameManager.instance.pCarRim = this.carRim[this.useRim];
        }
        else
        {
            GameManager.instance.pCar = this.pCarPrefabsLQ[this.currentCar];
            GameManager.instance.pCarColor = GameManager.instance.lowQCarColorsAI[cColor];
            GameManager.instance.pCarRim = this.carRimLQ[this.useRim];
        }

        GameManager.instance.pCarSpeedU = this.speedUpgrade;
        GameManager.instance.pCarPickupU = this.pickupUpgrade;
        // Opponent pairs by car: car 0 gets prefabs 0 and 1, car 1 gets 0 and 2, and cars 2 and 3
        // get 1 and 2.
        if (GameManager.instance.gameMode == 0)
        {
            if (this.currentCar == 0)
            {
                if (!GameManager.instance.lowQ)
                {
                    GameManager.instance.aiCars = this.aiCarPrefabs[0];
                    GameManager.instance.aiCarsAlt = this.aiCarPrefabs[1];
                }
                else
                {
                    GameManager.instance.aiCars = this.aiCarPrefabsLQ[0];
                    GameManager.instance.aiCarsAlt = this.aiCarPrefabsLQ[1];
                }
            }
            else if (this.currentCar == 1)
            {
                if (!GameManager.instance.lowQ)
                {
                    GameManager.instance.aiCars = this.aiCarPrefabs[0];
                    GameManager.instance.aiCarsAlt = this.aiCarPrefabs[2];
                }
                else
                {
                    GameManager.instance.aiCars = this.aiCarPrefabsLQ[0];
                    GameManager.instance.aiCarsAlt = this.aiCarPrefabsLQ[2];
                }
            }
            else
            {
                if (!GameManager.instance.lowQ)
                {
                    GameManager.instance.aiCars = this.aiCarPrefabs[1];
                    GameManager.instance.aiCarsAlt = this.aiCarPrefabs[2];
                }
                else
                {
                    GameManager.instance.aiCars = this.aiCarPrefabsLQ[1];
                    GameManager.instance.aiCarsAlt = this.aiCarPrefabsLQ[2];
                }
            }
        }

        this.StartCoroutine_Auto(this.CamOutFinal(0.3f));
        // menuBack is still false here, so FadeOutGUI ends by starting GameManager's OpenPlayer.
        this.MenuOff();
    }

    /// <summary>
    /// First stage of opening: plays a sound, makes the menu visible at full title alpha, then
    /// widens the panel from 2 to 700 px while its x moves from startPosX to endPosX. Mathf.Lerp
    /// clamps, so the panel ends exactly at its end values.
    /// </summary>
    public virtual IEnumerator OpenStart(float time)
    {
        GameManager.instance.PlaySFX(2);
        this.cCarWindowR = new UnityEngine.Rect(this.startPosX, this.startPosY, 2, 2);
        this.menuVis = true;
        this.guiColorM.a = 1f;
        float originalTime = time;
        // The starting width is read from the rect after it has been reset, so it is always 2.
        float startW = this.cCarWindowR.width;
        while (time > 0)
        {
            time -= UnityEngine.Time.deltaTime;
            this.cCarWindowR.x = UnityEngine.Mathf.Lerp(this.endPosX, this.startPosX, time / originalTime);
            this.cCarWindowR.width = UnityEngine.Mathf.Lerp(this.endW, startW, time / originalTime);
            yield return null;
        }

        // Height grows only after the width has finished, which gives a two-step open: first
        // horizontal, then vertical.
        this.StartCoroutine_Auto(this.OpenFinish(0.4f));
    }

    /// <summary>
    /// Second stage of opening: grows the panel height from 2 to 490 while moving y from startPosY
    /// to endPosY over time, then calls MenuOn.
    /// </summary>
    public virtual IEnumerator OpenFinish(float time)
    {
        float originalTime = time;
        float startH = this.cCarWindowR.height;
        while (time > 0)
        {
            time -= UnityEngine.Time.deltaTime;
            this.cCarWindowR.y = UnityEngine.Mathf.Lerp(this.endPosY, this.startPosY, time / originalTime);
            this.cCarWindowR.height = UnityEngine.Mathf.Lerp(this.endH, startH, time / originalTime);
            yield return null;
        }

        this.MenuOn();
    }

    /// <summary>
    /// Reveals the panel contents, fades them in and shows the first car. With currentCar at 3
    /// after InitPanel, ChangeCar(true) selects car 0.
    /// </summary>
    public virtual void MenuOn()
    {
        this.buttonVis = true;
        this.StartCoroutine_Auto(this.FadeInGUI(0.3f));
        this.ChangeCar(true);
    }

    /// <summary>
    /// Plays the close sound and starts the fade. FadeOutGUI decides what happens after the menu is
    /// hidden.
    /// </summary>
    public virtual void MenuOff()
    {
        GameManager.instance.PlaySFX(3);
        this.StartCoroutine_Auto(this.FadeOutGUI(0.3f));
    }

    /// <summary>
    /// Raises the contents' alpha from 0 toward 1 over fadeTime. The last value inside the loop is
    /// below 1, so alpha is set to exactly 1 afterwards.
    /// </summary>
    public virtual IEnumerator FadeInGUI(float fadeTime)
    {
        float t = 0;
        while (t < fadeTime)
        {
            this.guiColorB.a = UnityEngine.Mathf.Lerp(0, 1f, t / fadeTime);
            yield return null;
            t += UnityEngine.Time.deltaTime;
        }

        this.guiColorB.a = 1f;
    }

    /// <summary>
    /// Fades both tints to 0, then stops drawing by clearing menuVis. After that it either starts
    /// OpenPlayer on GameManager (after a selection) or runs the stager's PreviousStage, with
    /// argument 1 in game mode 0 and 0 in any other mode (after Back).
    /// </summary>
    public virtual IEnumerator FadeOutGUI(float fadeTime)
    {
        float t = 0;
        while (t < fadeTime)
        {
            this.guiColorM.a = UnityEngine.Mathf.Lerp(1f, 0, t / fadeTime);
            this.guiColorB.a = UnityEngine.Mathf.Lerp(1f, 0, t / fadeTime);
            yield return null;
            t += UnityEngine.Time.deltaTime;
        }

        this.guiColorM.a = 0;
        this.guiColorB.a = 0;
        this.menuVis = false;
        if (!this.menuBack)
        {
            // The coroutine is started on GameManager, not on this component, so it runs under
            // GameManager's lifetime rather than this menu's.
            GameManager.instance.StartCoroutine_Auto(GameManager.instance.OpenPlayer());
        }
        else if (GameManager.instance.gameMode == 0)
        {
            this.stager.StartCoroutine_Auto(this.stager.PreviousStage(1));
        }
        else
        {
            this.stager.StartCoroutine_Auto(this.stager.PreviousStage(0));
        }
    }

    public virtual void Main()
    {
    }
}
