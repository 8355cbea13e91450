/*
 * Runs one race from track creation to result. CreateTrack builds the track, finds its three start
 * points and picks a possible award; SetPlayerCar, SetAICar1, SetAICar2 and SetCarColors fill
 * activeCars, and InitRace then spawns camera, HUD and minimap and runs the StartRace countdown.
 * During the race, other objects report back through SetGimbalBonus, SetBoost, the marker and lap
 * display methods and the destroyed-car handlers. EndRace stops the cars, checks the award and
 * opens either the pause screen or the end screen. ResetRace reruns on the same track. An
 * activeCars slot holding placeHolder counts as empty, and the chicken flag picks which timer
 * every timer helper drives.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RaceManager : MonoBehaviour
{

    /// <summary>
    /// Assigned only in Main, not in Awake.
    /// </summary>
    public static RaceManager instance;

    public RaceTimer timer;
    /// <summary>
    /// Timer used instead of timer when chicken is true.
    /// </summary>
    public RaceTimerChicken cTimer;
    public PauseRace pauseRace;
    public EndRace endRace;
    public QuickChooseTrackGUI cTrackGUI;

    public AudioClip[] raceSFX;
    /// <summary>
    /// Volumes for each index passed to RaceSFX, so raceSFX needs at least seven clips for sNum 0
    /// to 6.
    /// </summary>
    private float[] raceSFXVolume = new float[] {0.7f, 0.7f, 0.5f, 0.3f, 1.0f, 0.7f, 0.7f};

    public GameObject activePlayerCam;
    public MiniMap miniMap;
    public GameObject activeRaceHUD;
    public GameObject followCamHolder;
    /// <summary>
    /// Marker for an empty activeCars slot and for "no track yet" in currentTrack; it is never
    /// destroyed by this class.
    /// </summary>
    public GameObject placeHolder;
    /// <summary>
    /// Indexed by rdType: 0 normally, 1 in low quality.
    /// </summary>
    public GameObject[] ragDolls;
    public int rdType = 0;

    /// <summary>
    /// Index 0 is used for the player car and indexes 1 and 2 for the AI cars, matching activeCars.
    /// </summary>
    public GameObject[] explosionRigs;

    public GUIText centerMessageO;
    public GUIText centerMessageBK1;
    public GUIText lowMessage;

    public GameObject[] tracks;
    public GameObject currentTrack;
    public Transform[] startPoints;
    public GameObject[] activeCars;
    /// <summary>
    /// True while resets are not allowed: before GO, after the race ends, and whenever
    /// FullScreenCheck sets it.
    /// </summary>
    public bool noReset = true;
    public bool chicken = false;

    public string trackName = string.Empty;
    public int basePurse = 0;
    public float boostSurplus = 0.0f;
    public int airControlBonus = 0;
    /// <summary>
    /// Award id chosen by CreateTrack; 0 means no award is possible for this race.
    /// </summary>
    public int currentAward = 0;

    public int trackNum = 0;
    public int laps = 0;
    /// <summary>
    /// Static so other classes can read the lap count without the instance; Awake puts it back to
    /// 3.
    /// </summary>
    public static int totalLaps = 3;
    public bool markerAll = false;
    public float raceTime = 0.0f;
    public bool carHit = false;
    public bool fpCam = false;

    void Awake()
    {
        // Destroy takes effect after the current frame, so the rest of Awake still runs on this
        // object.
        if (GameManager.instance.gameMode != 0)
        {
            Destroy(gameObject);
        }

        // All race screens start off; later calls enable them as the race reaches each stage.
        pauseRace.enabled = false;
        endRace.enabled = false;
        timer.enabled = false;
        cTimer.enabled = false;
        cTrackGUI.enabled = false;

        // The three texts are found by full scene path, so renaming or moving them under /GM/GUI
        // Texts makes Find return null.
        GameObject centerMessageOObj = GameObject.Find("/GM/GUI Texts/A-CenterMessageO");
        centerMessageO = (GUIText)centerMessageOObj.GetComponent(typeof(GUIText));
        centerMessageO.material.color = new Color(0.84f, 0.98f, 1.0f, 1.0f);

        GameObject centerMessageBK1Obj = GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1");
        centerMessageBK1 = (GUIText)centerMessageBK1Obj.GetComponent(typeof(GUIText));
        centerMessageBK1.material.color = Color.black;

        GameObject lowMessageObj = GameObject.Find("/GM/GUI Texts/C-LowMessage");
        lowMessage = (GUIText)lowMessageObj.GetComponent(typeof(GUIText));
        lowMessage.material.color = new Color(0.84f, 0.98f, 1.0f, 1.0f);
        
        totalLaps = 3;
    }

    void Start()
    {
        StartCoroutine(InitRagdoll());
    }

    public IEnumerator InitRagdoll()
    {
        if (GameManager.instance.lowQ)
        {
            // Low quality switches to ragdoll 1 for this spawn and for later crashes in
            // PlayerCarDestroyed.
            rdType = 1;
        }

        // Spawns a ragdoll at a fixed point and removes it half a second later.
        GameObject ragdoll = (GameObject)Instantiate(ragDolls[rdType], new Vector3(10, 102, 10), Quaternion.identity);

        yield return new WaitForSeconds(0.5f);

        Destroy(ragdoll);
    }

    public void SetRes()
    {
        // Rebuilds the track panel only while it is shown.
        if (cTrackGUI.enabled == true)
        {
            cTrackGUI.InitPanel();
        }
    }

    public void SetTrackData(string track, int purse)
    {
        trackName = track;
        basePurse = purse;
    }

    public void CreateTrack(int track, int lapCount)
    {
        // The award is cleared first, so every branch below sets it anew.
        currentAward = 0;

        trackNum = track;
        laps = lapCount;
        totalLaps = lapCount;

        // placeHolder is the empty value, so the first call destroys nothing.
        if (currentTrack != placeHolder)
        {
            Destroy(currentTrack);
        }
        currentTrack = (GameObject)Instantiate(tracks[track], this.transform.position, this.transform.rotation);

        // Start points are found by child names SP1 to SP3; a track prefab without them leaves a
        // null slot that the Set*Car methods then read.
        startPoints[0] = currentTrack.transform.Find("SP1");
        startPoints[1] = currentTrack.transform.Find("SP2");
        startPoints[2] = currentTrack.transform.Find("SP3");

        // The award depends on track, lap count and AI difficulty; for example track 9 with
        // lapCount 3 and aiDifficulty 1 skips the first test and gives 11. Track 5 gives 10
        // whatever the laps or difficulty.
        if (track == 0)
        {
            if (lapCount == 3 && GameManager.instance.aiDifficulty == 0)
            {
                currentAward = 7;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 1)
        {
            if (lapCount == 1 && GameManager.instance.aiDifficulty == 0)
            {
                currentAward = 3;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 5)
        {
            currentAward = 10;
        }
        else if (track == 6)
        {
            if (lapCount == 1 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 14;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 9)
        {
            if (lapCount == 1 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 15;
            }
            else if (lapCount == 3 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 11;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 10)
        {
            if (lapCount == 1 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 21;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 14)
        {
            if (lapCount == 1 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 9;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 16)
        {
            if (lapCount == 3 && GameManager.instance.aiDifficulty == 0)
            {
                currentAward = 16;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 17)
        {
            if (lapCount == 3 && GameManager.instance.aiDifficulty == 0)
            {
                currentAward = 12;
            }
            else if (lapCount == 3 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 17;
            }
            else
            {
                currentAward = 0;
            }
        }
        else if (track == 18)
        {
            if (lapCount == 1 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 13;
            }
            else if (lapCount == 5 && GameManager.instance.aiDifficulty == 1)
            {
                currentAward = 23;
            }
            else
            {
                currentAward = 0;
            }
        }
        else
        {
            currentAward = 0;
        }
    }

    public void SetPlayerCar(GameObject car, GameObject rim)
    {
        // Slot 0 is always the player; the messages are sent in this order right after the car is
        // spawned at SP1.
        activeCars[0] = (GameObject)Instantiate(car, startPoints[0].position, startPoints[0].rotation);
        activeCars[0].name = "PlayerCar";
        activeCars[0].SendMessage("InitRacing");
        activeCars[0].SendMessage("SetRims", rim);
        activeCars[0].SendMessage("SetUpgrades");
    }

    public void SetAICar1(GameObject car1)
    {
        activeCars[1] = (GameObject)Instantiate(car1, startPoints[1].position, startPoints[1].rotation);
        // The slot index is passed so the AI car knows it is car 1.
        activeCars[1].SendMessage("InitRacing", 1);
    }

    public void SetAICar2(GameObject car2)
    {
        activeCars[2] = (GameObject)Instantiate(car2, startPoints[2].position, startPoints[2].rotation);
        activeCars[2].SendMessage("InitRacing", 2);
    }

    public void SetCarColors()
    {
        int color1;
        int color2;
        // Random.Range with ints excludes the upper bound, so color1 and color2 fall in 0..10. Bumping color2 on
        // a clash keeps the two AI colours different, which lets color2 reach 11.
        color1 = UnityEngine.Random.Range(0, 11);
        color2 = UnityEngine.Random.Range(0, 11);
        if (color2 == color1)
        {
            color2++;
        }

        // Car 1 takes color1 and car 2 takes color2, so a clash such as 4 and 4 ends as 4 and 5.
        activeCars[1].SendMessage("SetAltColor", color1);
        activeCars[2].SendMessage("SetAltColor", color2);
    }

    /// <summary>
    /// Needs CreateTrack and the three Set*Car calls first, because it reads startPoints[0] and
    /// activeCars 0 to 2.
    /// </summary>
    public void InitRace(GameObject pCam, GameObject fCamH, GameObject pHUD)
    {
        followCamHolder = (GameObject)Instantiate(fCamH, startPoints[0].position, startPoints[0].rotation);
        activePlayerCam = (GameObject)Instantiate(pCam, startPoints[0].position, startPoints[0].rotation);
        // The camera is handed to the holder before the holder is tied to the player car.
        followCamHolder.SendMessage("InitCam", activePlayerCam);
        followCamHolder.SendMessage("InitHolder", activeCars[0]);

        activeRaceHUD = (GameObject)Instantiate(pHUD, this.transform.position, this.transform.rotation);
        activeRaceHUD.SendMessage("InitHUD", activeCars[0]);

        miniMap.InitMap(activeCars[0].transform, activeCars[1].transform, activeCars[2].transform);

        StartCoroutine(StartRace());
    }

    public IEnumerator StartRace()
    {
        // chicken has to be set before TimerSwitch, since every timer helper picks its timer from
        // it.
        if (GameManager.instance.currentStyle == 2)
        {
            chicken = true;
        }
        else
        {
            chicken = false;
        }

        TimerSwitch(true);
        TimerSetLaps(totalLaps);
        TimerSetLap(1);
        
        // Waits one frame before TrackManager sets up the track.
        yield return null;
        
        TrackManager.instance.InitTrack();
        yield return new WaitForSeconds(3);

        RaceSFX(0);
        centerMessageO.text = "3";
        centerMessageBK1.text = "3";

        yield return new WaitForSeconds(1);

        RaceSFX(0);
        centerMessageO.text = "2";
        centerMessageBK1.text = "2";

        yield return new WaitForSeconds(1);

        RaceSFX(0);
        centerMessageO.text = "1";
        centerMessageBK1.text = "1";

        yield return new WaitForSeconds(1);

        // In a normal race every slot gets input; in chicken the player and car 2 start at once
        // and car 1 starts ten seconds later.
        if (!chicken)
        {
            foreach (GameObject car in activeCars)
            {
                car.SendMessage("SetUserInput", true);
            }
        }
        else
        {
            activeCars[0].SendMessage("SetUserInput", true);
            activeCars[2].SendMessage("SetUserInput", true);
            StartCoroutine(DelayStartAI());
        }

        GameManager.instance.carRunning = true;

        //Award Check Track 0/16 FPCAM:
        if (currentAward == 7 || currentAward == 16)
        {
            followCamHolder.SendMessage("FPCheck");
        }

        // Enables the pause component without opening it, so a pause click is only accepted from
        // GO on.
        RacePause(true, false);
        RaceSFX(1);
        centerMessageO.text = "GO!";
        centerMessageBK1.text = "GO!";

        if (StatusManager.instance.pMusic == 1)
        {
            GameManager.instance.PlayMainMusic(true);
        }
        TimerStart();

        // Resets are allowed only after GO.
        noReset = false;

        yield return new WaitForSeconds(1.5f);

        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
    }

    public IEnumerator DelayStartAI()
    {
        // Scaled time, so pausing also holds back car 1's start.
        yield return new WaitForSeconds(10);
        activeCars[1].SendMessage("SetUserInput", true);
    }

    /// <summary>
    /// FullScreenCheck calls this after fullscreen was left, with time stopped. A running race
    /// counts down again as StartRace does, on real time, and time runs from GO. Otherwise time
    /// runs at once, unless a manual pause is open (its Resume restarts time).
    /// </summary>
    public void NewCountDown()
    {
        StartCoroutine(CountDownAgain());
    }

    public IEnumerator CountDownAgain()
    {
        // Only a running race with no pause menu open gets the countdown; time is stopped here, so
        // waits use real time, because WaitForSeconds would not finish while Time.timeScale is 0.
        if (GameManager.instance.carRunning && !pauseRace.menuVis)
        {
            for (int count = 3; count > 0; count--)
            {
                RaceSFX(0);
                centerMessageO.text = count.ToString();
                centerMessageBK1.text = count.ToString();
                // Each step waits one real second, giving 3, 2, 1 and then GO, as in StartRace.
                float resumeAt = Time.realtimeSinceStartup + 1;
                while (Time.realtimeSinceStartup < resumeAt)
                {
                    yield return null;
                }
            }

            RaceSFX(1);
            centerMessageO.text = "GO!";
            centerMessageBK1.text = "GO!";
            Time.timeScale = 1;
            // FullScreenCheck set noReset; as at the first GO, resets are allowed again.
            noReset = false;

            // timeScale is back to 1 here, so this scaled wait ends.
            yield return new WaitForSeconds(1.5f);

            centerMessageO.text = string.Empty;
            centerMessageBK1.text = string.Empty;
        }
        else if (!(pauseRace.menuVis && pauseRace.manualPause))
        {
            Time.timeScale = 1;
        }
    }
    
    public void ResetRace()
    {
        // Cleared first, so nothing sees a running race while the cars are being rebuilt.
        GameManager.instance.carRunning = false;

        RacePause(false, false);
        TimerSwitch(false);
        
        if (GameManager.instance.mainMusic.isPlaying)
        {
            GameManager.instance.StartCoroutine(GameManager.instance.FadeOutMusic());
        }

        // Keeps the current track and start points; only cars, bonuses and race state are rebuilt.
        CleanUpCars();

        airControlBonus = 0;
        boostSurplus = 0.0f;

        SetPlayerCar(GameManager.instance.pCar, GameManager.instance.pCarRim);

        // Difficulty 0 uses the aiCars prefab for both AI cars and any other value uses aiCarsAlt.
        if (GameManager.instance.aiDifficulty == 0)
        {
            SetAICar1(GameManager.instance.aiCars);
            SetAICar2(GameManager.instance.aiCars);
        }
        else
        {
            SetAICar1(GameManager.instance.aiCarsAlt);
            SetAICar2(GameManager.instance.aiCarsAlt);
        }

        SetCarColors();

        // CleanUpCars hid the holder when it removed the player car, so it is shown again before
        // being tied to the new car.
        followCamHolder.gameObject.SetActive(true);
        followCamHolder.SendMessage("InitHolder", activeCars[0]);

        activeRaceHUD.SendMessage("InitHUD", activeCars[0]);
        miniMap.InitMap(activeCars[0].transform, activeCars[1].transform, activeCars[2].transform);
        miniMap.ResetMap();

        // InitRace is not called again; the camera, HUD and minimap made there are reused.
        StartCoroutine(StartRace());
    }

    public void NewRace()
    {
        GameManager.instance.carRunning = false;
        CleanUpCars();

        RacePause(false, false);
        TimerStop();

        // Player data is handled before the track panel opens for the next choice.
        GameManager.instance.PlayerData(true);
        cTrackGUI.enabled = true;
        cTrackGUI.InitPanel();
    }

    public void ChooseTrackOff()
    {
        cTrackGUI.enabled = false;
    }

    /// <summary>
    /// Stops the race, checks the award and opens the result screen once the player car has slowed
    /// down.
    /// </summary>
    public IEnumerator EndRace(int playerPlace, int markerBonus)
    {
        RacePause(false, false);
        noReset = true;
        foreach (GameObject car in activeCars)
        {
            // Destroyed cars are now placeHolder and get no message.
            if (car != placeHolder)
            {
                car.SendMessage("StopCar", true);
            }
        }
        GameManager.instance.carRunning = false;

        //Check awards:
        if (playerPlace <= 1 && currentAward > 0)
        {
            AwardCheck(markerBonus);
        }

        StartCoroutine(DisplayPlace(playerPlace));
        yield return new WaitForSeconds(1f);

        //Wait for car to stop
        while (activeCars[0].rigidbody.velocity.magnitude > 1f)
        {
            yield return null;
        }

        // Places above 1 open the pause screen at once after clearing resumeButton; 0 and 1 open
        // the end screen and compute the payout.
        if (playerPlace > 1)
        {
            ResumeOff();
            RacePause(true, true);

            //reset some tracking vars
            markerAll = false;
            raceTime = 0.0f;
            carHit = false;
            fpCam = false;
        }
        else
        {
            RacePause(false, false);
            RaceEnd(true);
            RaceCalc(trackName, basePurse, markerBonus, airControlBonus, boostSurplus);

            //reset some tracking vars
            markerAll = false;
            raceTime = 0.0f;
            carHit = false;
            fpCam = false;
        }

        foreach (GameObject car in activeCars)
        {
            if (car != placeHolder)
            {
                car.SendMessage("SetUserInput", false);
            }
        }
    }

    /// <summary>
    /// Pays currentAward when the track's condition holds. For example track 6 needs raceTime under
    /// 58, and track 17 needs no air control bonus at difficulty 0, or at least 3000 at difficulty
    /// 1.
    /// </summary>
    public void AwardCheck(int mBonus)
    {
        if (trackNum == 0)
        {
            if (fpCam)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
        }
        else if (trackNum == 1)
        {
            StatusManager.instance.RaceAward(currentAward);
        }
        else if (trackNum == 5)
        {
            StatusManager.instance.RaceAward(currentAward);
        }
        else if (trackNum == 6)
        {
            if (raceTime < 58)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
        }
        else if (trackNum == 9)
        {
            // CreateTrack gives award 15 for one lap and 11 for three laps here, and this checks
            // the matching condition for each.
            if (laps == 1 && markerAll)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
            else if (laps == 3 && !carHit)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
        }
        else if (trackNum == 10)
        {
            if (raceTime < 70)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
        }
        else if (trackNum == 14)
        {
            StatusManager.instance.RaceAward(currentAward);
        }
        else if (trackNum == 16)
        {
            if (fpCam)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
        }
        else if (trackNum == 17)
        {
            if (airControlBonus == 0 && GameManager.instance.aiDifficulty == 0)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
            else if (airControlBonus >= 3000 && GameManager.instance.aiDifficulty == 1)
            {
                StatusManager.instance.RaceAward(currentAward);
            }
        }
        else if (trackNum == 18)
        {
            StatusManager.instance.RaceAward(currentAward);
        }
    }

    public void CleanUpCars()
    {
        // Freeing the player slot also detaches the camera, HUD and minimap that follow it.
        if (activeCars[0] != placeHolder)
        {
            followCamHolder.SendMessage("ReleaseCam");
            activeRaceHUD.SendMessage("StopHUD");
            miniMap.StopMap();

            Destroy(activeCars[0]);
            activeCars[0] = placeHolder;
            followCamHolder.gameObject.SetActive(false);
        }

        if (activeCars[1] != placeHolder)
        {
            // AI cars are removed from the minimap by their slot index.
            miniMap.RemoveCar(1);

            Destroy(activeCars[1]);
            activeCars[1] = placeHolder;
        }

        if (activeCars[2] != placeHolder)
        {
            miniMap.RemoveCar(2);

            Destroy(activeCars[2]);
            activeCars[2] = placeHolder;
        }
    }

    public void SetBoost(float surplus)
    {
        boostSurplus = surplus;
    }

    public void SetGimbalBonus(float gimbal)
    {
        // Values of 140 or less give nothing; above that the rounded value is shown and added, for
        // example 215.6 gives 216, while 140.4 passes the test and adds 140.
        if (gimbal <= 140)
        {
            return;
        }

        float bonus = Mathf.Round(gimbal);

        StartCoroutine(DisplayText(1, (int)bonus));

        airControlBonus += (int)bonus;
    }

    public void PlayerHealthGUI(float health)
    {
        activeRaceHUD.SendMessage("SetHealth", health);
    }

    public IEnumerator PlayerCarDestroyed(Vector3 dirP)
    {
        followCamHolder.SendMessage("ReleaseCam");
        activeRaceHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        TimerStop();

        // Position and rotation are read before Destroy, because the explosion and ragdoll are
        // placed from them.
        Vector3 carLoc = activeCars[0].transform.position;
        Quaternion carRot = activeCars[0].transform.rotation;
        Destroy(activeCars[0]);

        Vector3 carLocMod = carLoc;
        carLocMod.y += 1.5f;

        // The ragdoll spawns 1.5 above the car and is then raised by 1.0 more, so it ends 2.5
        // above it.
        var dummy = (GameObject)Instantiate(ragDolls[rdType], carLocMod, carRot);

        var dummyPosition = dummy.transform.position;
        dummyPosition.y = dummy.transform.position.y + 1.0f;
        dummy.transform.position = dummyPosition;

        followCamHolder.SendMessage("StopHolder", dummy.transform);

        explosionRigs[0].transform.position = carLoc;
        explosionRigs[0].transform.rotation = carRot;
        explosionRigs[0].SetActiveRecursively(true);
        explosionRigs[0].SendMessage("Explode", dirP);

        dummy.SendMessage("ForceRagdoll", dirP);

        // The slot is marked empty, so CleanUpCars and EndRace skip it.
        activeCars[0] = placeHolder;

        // Pause is disabled while the crash plays; after seven seconds the pause screen opens with
        // resumeButton cleared.
        RacePause(false, false);

        yield return new WaitForSeconds(7);

        ResumeOff();
        RacePause(true, true);
    }

    public void AICarDestroyed(int car, Vector3 dirP)
    {
        miniMap.RemoveCar(car);

        Vector3 carLoc = activeCars[car].transform.position;
        Quaternion carRot = activeCars[car].transform.rotation;
        Destroy(activeCars[car]);

        // The explosion rig with the same index as the car slot is moved to the wreck and started.
        explosionRigs[car].transform.position = carLoc;
        explosionRigs[car].transform.rotation = carRot;
        explosionRigs[car].SetActiveRecursively(true);
        explosionRigs[car].SendMessage("Explode", dirP);

        activeCars[car] = placeHolder;
    }

    /// <summary>
    /// message chooses the text: 1 air bonus, 2 marker, 3 resets left, 4 no resets in chicken, 5
    /// time to beat; any other value shows nothing.
    /// </summary>
    public IEnumerator DisplayText(int message, int mData)
    {
        if (message == 1)
        {
            lowMessage.text = "Air Control Bonus: $" + mData + " & Boost Added";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = string.Empty;
        }
        else if (message == 2)
        {
            lowMessage.text = "Pro Marker Collected: %100 Boost";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = string.Empty;
        }
        else if (message == 3)
        {
            // Only a count of 2 gets the plural, so 1 and 0 both read "Reset Left".
            if (mData == 2)
            {
                lowMessage.text = mData + " Resets Left";
                yield return new WaitForSeconds(1.5f);
                lowMessage.text = string.Empty;
            }
            else
            {
                lowMessage.text = mData + " Reset Left";
                yield return new WaitForSeconds(1.5f);
                lowMessage.text = string.Empty;
            }
        }
        else if(message == 4)
        {
            lowMessage.text = "No Resets in Chicken!";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = string.Empty;
        }
        else if(message == 5)
        {
            // mData is a number of seconds; for example 125 gives 2 minutes and 5 seconds, shown
            // as "2:05".
            int minutes = mData / 60;
            int seconds = mData % 60;
            lowMessage.text = "Time To Beat: " + minutes + ":" + seconds.ToString("00");
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = string.Empty;
        }
    }

    public IEnumerator DisplayLap(int currentLap)
    {
        centerMessageO.text = "Lap " + currentLap;
        centerMessageBK1.text = "Lap " + currentLap;

        yield return new WaitForSeconds(1.5f);

        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
    }

    public void SetMarkerGUI(int markercount, int hitCount)
    {
        activeRaceHUD.SendMessage("TotalMarkers", markercount);
        activeRaceHUD.SendMessage("CurrentMarkers", hitCount);
    }

    public void UpdateMarkerGUI(int hitCount)
    {
        // Plays sound 3 and shows the marker message as well as the new count.
        RaceSFX(3);
        activeRaceHUD.SendMessage("CurrentMarkers", hitCount);
        StartCoroutine(DisplayText(2, 0));
    }

    /// <summary>
    /// 0 shows "YOU WIN!" and 4 shows "FAIL!"; 0 and 1 play sound 4 and the others sound 5, and
    /// other values show nothing.
    /// </summary>
    public IEnumerator DisplayPlace(int playerPlace)
    {
        if (playerPlace == 1)
        {
            RaceSFX(4);
            centerMessageO.text = "1st PLACE!";
            centerMessageBK1.text = "1st PLACE!";

            yield return new WaitForSeconds(1f);

            centerMessageO.text = string.Empty;
            centerMessageBK1.text = string.Empty;
        }
        else if (playerPlace == 2)
        {
            RaceSFX(5);
            centerMessageO.text = "2nd PLACE!";
            centerMessageBK1.text = "2nd PLACE!";

            yield return new WaitForSeconds(1f);

            centerMessageO.text = string.Empty;
            centerMessageBK1.text = string.Empty;
        }
        else if (playerPlace == 3)
        {
            RaceSFX(5);
            centerMessageO.text = "3rd PLACE!";
            centerMessageBK1.text = "3rd PLACE!";

            yield return new WaitForSeconds(1f);

            centerMessageO.text = string.Empty;
            centerMessageBK1.text = string.Empty;
        }
        else if (playerPlace == 0)
        {
            RaceSFX(4);
            centerMessageO.text = "YOU WIN!";
            centerMessageBK1.text = "YOU WIN!";

            yield return new WaitForSeconds(1f);

            centerMessageO.text = string.Empty;
            centerMessageBK1.text = string.Empty;
        }
        else if (playerPlace == 4)
        {
            RaceSFX(5);
            centerMessageO.text = "FAIL!";
            centerMessageBK1.text = "FAIL!";

            yield return new WaitForSeconds(1f);

            centerMessageO.text = string.Empty;
            centerMessageBK1.text = string.Empty;
        }
    }

    public void AllTextOff()
    {
        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
        lowMessage.text = string.Empty;
    }

    public void RaceSFX(int sNum)
    {
        // Plays through the AudioSource on this object, so each call stops any sound already
        // playing.
        audio.volume = raceSFXVolume[sNum];
        audio.clip = raceSFX[sNum];
        audio.Play();
    }

    public void RacePause(bool flip, bool auto)
    {
        pauseRace.enabled = flip;

        // With auto, the pause screen opens at once through PauseOn rather than waiting for a
        // click.
        if (auto)
        {
            pauseRace.StartCoroutine(pauseRace.PauseOn());
        }
    }

    public void RacePauseClick()
    {
        // Clicks count only while pausing is enabled and the menu is closed; manualPause is the
        // flag CountDownAgain checks.
        if (pauseRace.enabled == true && !pauseRace.menuVis)
        {
            pauseRace.manualPause = true;
            pauseRace.StartCoroutine(pauseRace.PauseOn());
        }
    }

    public void ResumeOff()
    {
        pauseRace.resumeButton = false;
    }

    public void RaceEnd(bool flip)
    {
        endRace.enabled = flip;

        if (flip)
        {
            // Opening the end screen also runs its PauseOn.
            endRace.PauseOn();
        }
    }

    public void RaceCalc(string track, int purse, int markerB, int gimbalB, float boostS)
    {
        endRace.CalcTake(track, purse, markerB, gimbalB, boostS);
    }

    void TimerSwitch(bool flip)
    {
        // Uses the chicken flag set by the last StartRace, so calls between races go to the timer
        // of the previous mode.
        if (!chicken)
        {
            timer.enabled = flip;
            if (flip)
            {
                timer.InitTimer();
            }
        }
        else
        {
            cTimer.enabled = flip;
            if (flip)
            {
                // The chicken timer's InitTimer is a coroutine and runs on cTimer, while the
                // normal timer's runs at once.
                cTimer.StartCoroutine(cTimer.InitTimer());
            }
        }
    }

    void TimerStart()
    {
        if (!chicken)
        {
            timer.StartTimer();
        }
        else
        {
            cTimer.StartTimer();
        }
    }

    public void TimerStop()
    {
        if (!chicken)
        {
            timer.StopTimer();
        }
        else
        {
            cTimer.StopTimer();
        }
    }

    void TimerSetLaps(int laps)
    {
        if (!chicken)
        {
            timer.TotalLaps(laps);
        }
        else
        {
            cTimer.TotalLaps(laps);
        }	
    }

    public void TimerSetLap(int lap)
    {
        if (!chicken)
        {
            timer.CurrentLap(lap);
        }
        else
        {
            cTimer.CurrentLap(lap);
        }
    }

    public void Main()
    {
        // Searches the scene for a RaceManager and logs a message if none is found.
        instance = (RaceManager)FindObjectOfType(typeof(RaceManager));
        if (instance == null) {
            Debug.Log("Could not locate a RaceManager object. You have to have exactly one RaceManager in the scene.");
        }
    }
}
