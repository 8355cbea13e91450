/*
 * Runs a timed mode where the player drives around collecting markers of three sizes. Each round
 * has a goal number of markers, and each hit adds time and money. Setup must follow a fixed order:
 * SetPlayerCar first, then InitChallenge, which hands that car to the camera holder and the HUD,
 * then StartChallenge, which places the markers and, about five seconds later, starts the timer
 * and gives the player control. Reaching the goal starts NewRound, which banks the round's money,
 * raises the goal and reuses the same marker objects. EndChallenge passes the totals to the end
 * menu, and ResetChallenge rebuilds the car to start again. Most calls to other objects go through
 * SendMessage, so the receivers are matched by method name at run time rather than checked by the
 * compiler.
 */
using System.Collections;

using UnityEngine;

public class HotDogManager : MonoBehaviour
{
    public static HotDogManager instance;
    public  GameObject      playerCar;
    public  GameObject      followCamHolder = null;
    public  GameObject      playerCam = null;
    public  GameObject      playerHUD;
    public  MiniMapOther    miniMap;
    public  HotDogTimer     timer;
    public  EndMenuHotDog   endMenu;
    public  PauseHotDog     pauseMenu;
    public  AudioClip[]		hdSFX;
    /// <summary>
    /// Volumes are indexed in parallel with hdSFX: entry 0 (0.3) is the hit sound and entry 1 (0.7)
    /// is the bonus-message sound, so hdSFX needs at least two clips.
    /// </summary>
    private float[]			hdSFXVolume = new float[] { 0.3f, 0.7f };
    public  GameObject      placeHolder;
    public  Transform       startPoint;
    public  GUIText         centerMessageO;
    public  GUIText         centerMessageBK1;
    public  GUIText         lowMessage;
    public  GameObject[]    smallMarker;
    public  GameObject[]    mediumMarker;
    public  GameObject[]    largeMarker;
    /// <summary>
    /// Used as the index into the marker prefab arrays: 0 picks the normal prefab and 1 the
    /// low-quality one, so each prefab array needs two entries.
    /// </summary>
    public  int             mLowQ = 0;
    /// <summary>
    /// The first 26 entries are lower bounds and the next 26 are the matching upper bounds. Area n
    /// spans X from entry n to entry n+26, and smallMarkerRangeY pairs its entries the same way.
    /// </summary>
    public  int[]           smallMarkerRangeX = new int [] {262,1519,1171,21,278,21,1463,1126,1007,1446,1701,1745,13,598,676,212,1654,1272,750,780,1134,408,1858,1222,1066,264,1053,1682,1817,425,715,299,1647,1516,1300,2026,2020,2032,502,795,946,544,2030,1832,990,946,1250,574,2030,1354,1212,502};
    public  int[]           smallMarkerRangeY = new int [] {1865,1035,30,896,28,1349,543,380,1659,1622,1248,588,266,957,1571,548,294,1920,182,524,524,1214,918,1122,1026,1662,2028,1293,218,1131,239,1630,967,511,1838,1789,1539,810,431,1253,1720,870,480,2032,496,850,928,1588,1180,1422,1302,1840};
    public  Vector3[]       mediumMarkerPoints;
    public  Vector3[]       largeMarkerPoints;
    public  GameObject[]    smallMarkers;
    public  GameObject[]    mediumMarkers;
    public  GameObject[]    largeMarkers;
    public  int             purse = 0;
    /// <summary>
    /// Money earned in the current round. It moves into purse only when a round completes, so an
    /// unfinished round's money never reaches EndChallenge.
    /// </summary>
    public  int             purseTemp = 0;
    public  int             roundCount = 1;
    public  int             markerCount = 0;
    public  int             markerHit = 0;
    /// <summary>
    /// Starts at 6 and rises by one per round until round 15. The goal for round r is therefore 5 +
    /// r, capped at 20. ResetChallenge sets it back to 6.
    /// </summary>
    private int             markerGoal = 6;
    public  bool            markersCreated = false;
    public  bool            noGreenMarkers = true;
    public  bool            fpCam = false;
    
    public void Awake()
    {
        // Destroy takes effect at the end of the frame, so the rest of Awake still runs even in
        // other game modes.
        if (GameManager.instance.gameMode != 1)
            Destroy(this.gameObject);
        if (GameManager.instance.lowQ) mLowQ = 1;
        // The leading slash makes Find look for a root object named GM. If the path is missing,
        // Find returns null and the GetComponent call after it throws.
        GameObject centerMessageOObj = GameObject.Find("/GM/GUI Texts/A-CenterMessageO");
        centerMessageO = (GUIText) centerMessageOObj.GetComponent(typeof(GUIText));
        centerMessageO.material.color = new Color(0.84f, 0.98f, 1, 1);
        GameObject centerMessageBK1Obj = GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1");
        centerMessageBK1 = (GUIText) centerMessageBK1Obj.GetComponent(typeof(GUIText));
        centerMessageBK1.material.color = Color.black;
        GameObject lowMessageObj = GameObject.Find("/GM/GUI Texts/C-LowMessage");
        lowMessage = (GUIText) lowMessageObj.GetComponent(typeof(GUIText));
        lowMessage.material.color = new Color(0.84f, 0.98f, 1, 1);
        // Stays disabled until StartChallenge has handed control to the player, so HDPauseClick
        // does nothing during the countdown.
        pauseMenu.enabled = false;
    }
    
    public void SetPlayerCar(GameObject car, GameObject rim)
    {
        playerCar = (GameObject)Instantiate(car, startPoint.position, startPoint.rotation);
        playerCar.name = "PlayerCar";
        // InitHotDog is sent before SetRims, so the car is prepared for this mode before its rims
        // are applied.
        playerCar.SendMessage("InitHotDog");        
        playerCar.SendMessage("SetRims", rim);
    }
    
    /// <summary>
    /// Needs playerCar already set by SetPlayerCar, because the camera holder and the HUD both
    /// receive it here.
    /// </summary>
    public void InitChallenge(GameObject pCam, GameObject fCamH, GameObject pHUD)
    {
        followCamHolder = (GameObject)Instantiate(fCamH, startPoint.position, startPoint.rotation);
        playerCam = (GameObject)Instantiate(pCam, startPoint.position, startPoint.rotation);
        followCamHolder.SendMessage("InitCam", playerCam);
        followCamHolder.SendMessage("InitHolder", playerCar);        
        playerHUD = (GameObject)Instantiate(pHUD, transform.position, transform.rotation);
        playerHUD.SendMessage("InitHUD", playerCar);
    }
    
    /// <summary>
    /// Timeline: markers start spawning at 0 s, the goal text appears at 2 s, the round banner and
    /// music come at 4 s, and the timer, input and pause all start at 5 s.
    /// </summary>
    public IEnumerator StartChallenge()
    {
        miniMap.InitMap(playerCar.transform);
        timer.SendMessage("SetGoal", markerGoal);
        noGreenMarkers = true;
        fpCam = false;
        // After the first run the existing marker objects are moved and reactivated instead of
        // being instantiated again.
        if (markersCreated)
            StartCoroutine(ReSetMarkers());
        else
            StartCoroutine(SetMarkers());
        yield return new WaitForSeconds(2f);
        StartCoroutine(DisplayText(4));
        yield return new WaitForSeconds(2f);
        StartCoroutine(DisplayRound(roundCount));
        if (StatusManager.instance.pMusic == 1)
            GameManager.instance.PlayMainMusic(true);
        yield return new WaitForSeconds(1f);
        timer.SendMessage("StartTimer");
        playerCar.SendMessage("SetUserInput", true);
        GameManager.instance.carRunning = true;
        followCamHolder.SendMessage("FPCheck");
        pauseMenu.enabled = true;
    }
    
    public IEnumerator NewRound()
    {
        // From round 15 on, the goal stays at 20 and the markers are not deactivated before
        // ReSetMarkers repositions them.
        if (roundCount < 15)
        {
            CleanUpMarkers();
            miniMap.CleanUpMap();
            markerGoal += 1;
        }
        timer.SendMessage("SetGoal", markerGoal);
        // roundCount is now the new round's number, so the checks below and both messages refer to
        // the round being entered. For example, finishing round 4 makes roundCount 5, so the
        // noGreenMarkers award is checked on entering round 5.
        roundCount += 1;
        // The checks form one else-if chain, so at most one award is given per round change. A
        // round-5 or round-6 entry whose flag is false falls through to HotDogAward(4).
        if (roundCount == 5 && noGreenMarkers)
            StatusManager.instance.HotDogAward(20);
        else if (roundCount == 6 && fpCam)
            StatusManager.instance.HotDogAward(26);
        else if (roundCount == 12)
        {
            StartCoroutine(DisplayText(1));
            StatusManager.instance.UpdateScore(100000);
            StatusManager.instance.pBank += 100000;
            GameManager.instance.UpdatePlayerData(true, 0);
            // The pause lets the bonus message show before the round summary replaces lowMessage.
            yield return new WaitForSeconds(3f);
        }
        else if (roundCount == 20)
        {
            StartCoroutine(DisplayText(2));
            StatusManager.instance.UpdateScore(200000);
            StatusManager.instance.pBank += 200000;
            GameManager.instance.UpdatePlayerData(true, 0);
            StatusManager.instance.HotDogAward(28);
            yield return new WaitForSeconds(3f);
        }
        else
            StatusManager.instance.HotDogAward(4);
        // The coroutine runs up to its first yield right away, so the text reads purseTemp before
        // it is cleared two lines below.
        StartCoroutine(DisplayText(3));
        purse += purseTemp;
        playerHUD.SendMessage("AddMoney", purseTemp);
        purseTemp = 0;
        markerHit = 0;
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(ReSetMarkers());
        StartCoroutine(DisplayRound(roundCount));
    }
    
    /// <summary>
    /// The marker arrays must already be sized, because slots are filled by index. The 0.1 s wait
    /// after each marker spreads the spawning over several frames.
    /// </summary>
    public IEnumerator SetMarkers()
    {
        var sNum = 0;
        // The integer Random.Range excludes its maximum, so the starting area is 0–24.
        var aAreaNum = Random.Range(0, 25);
        for (int i = 0; i < smallMarkers.Length; i++)
        {
            // aAreaNum stays within 0–25, so aAreaNum + 26 always indexes the matching upper bound
            // in the 52-entry table.
            var xLoc = Random.Range(smallMarkerRangeX[aAreaNum], smallMarkerRangeX[aAreaNum + 26]);
            var yLoc = Random.Range(smallMarkerRangeY[aAreaNum], smallMarkerRangeY[aAreaNum + 26]);
            // The ray starts at height 600 and points straight down. On a hit the marker sits 1.6
            // units above the ground; with no hit it stays at height 600.
            var markerPos = new Vector3(xLoc, 600, yLoc);
            RaycastHit hit;
            if (Physics.Raycast(markerPos, Vector3.down, out hit))
            {
                markerPos = hit.point;
                markerPos.y += 1.6f;
            }
            GameObject aMarker = (GameObject)Instantiate(smallMarker[mLowQ], markerPos, Quaternion.identity);
            smallMarkers[i] = aMarker;
            // sNum equals the slot index i, so this number matches the index MarkerHit uses to
            // find the marker in smallMarkers.
            aMarker.SendMessage("Init", sNum);
            miniMap.AddMarker(1, sNum, aMarker.transform.position);
            sNum += 1;
            // The integer Random.Range(1, 2) always returns 1, so small markers fall in
            // consecutive areas. For example, starting at 24 gives areas 24, 25, 0, 1…
            aAreaNum += Random.Range(1, 2);
            if (aAreaNum > 25)
                aAreaNum -= 26;
            yield return new WaitForSeconds(0.1f);
        }
        var mNum = 0;
        // The start is 0–48. Steps of 1–4 with wrap-around above 49 keep the index in 0–49, so
        // mediumMarkerPoints needs 50 entries, and largeMarkerPoints needs the same for the large
        // loop.
        var mPosNum = Random.Range(0, 49);
        for (int i = 0; i < mediumMarkers.Length; i++)
        {
            GameObject mMarker = (GameObject)Instantiate(mediumMarker[mLowQ], mediumMarkerPoints[mPosNum], Quaternion.identity);
            mediumMarkers[i] = mMarker;
            mMarker.SendMessage("Init", mNum);
            miniMap.AddMarker(2, mNum, mediumMarkerPoints[mPosNum]);
            mNum += 1;
            mPosNum += Random.Range(1, 5);
            // For example, 48 + 3 = 51 wraps to 1.
            if (mPosNum > 49)
                mPosNum -= 50;
            yield return new WaitForSeconds(0.1f);
        }
        var lNum = 0;
        var lPosNum = Random.Range(0, 49);
        for (int i = 0; i < largeMarkers.Length; i++)
        {
            GameObject lMarker = (GameObject)Instantiate(largeMarker[mLowQ], largeMarkerPoints[lPosNum], Quaternion.identity);
            largeMarkers[i] = lMarker;
            lMarker.SendMessage("Init", lNum);
            miniMap.AddMarker(3, lNum, largeMarkerPoints[lPosNum]);
            lNum += 1;
            lPosNum += Random.Range(1, 5);
            if (lPosNum > 49)
                lPosNum -= 50;
            yield return new WaitForSeconds(0.1f);
        }
        // Set only after every marker has been created. From then on StartChallenge calls
        // ReSetMarkers instead.
        markersCreated = true;
    }
    
    /// <summary>
    /// Does the same placement as SetMarkers but moves and reactivates the existing objects.
    /// Because it iterates the arrays directly, every slot must already hold an object.
    /// </summary>
    public IEnumerator ReSetMarkers()
    {
        var sNum = 0;
        var aAreaNum = Random.Range(0, 25);
        foreach (GameObject aMarker in smallMarkers)
        {
            var xLoc = Random.Range(smallMarkerRangeX[aAreaNum], smallMarkerRangeX[aAreaNum + 26]);
            var yLoc = Random.Range(smallMarkerRangeY[aAreaNum], smallMarkerRangeY[aAreaNum + 26]);
            var markerPos = new Vector3(xLoc, 600, yLoc);
            RaycastHit hit;
            if (Physics.Raycast(markerPos, Vector3.down, out hit))
            {
                markerPos = hit.point;
                markerPos.y += 1.6f;
            }
            aMarker.transform.position = markerPos;
            aMarker.SetActiveRecursively(true);
            // Init is sent again so the reused marker gets its index for this round.
            aMarker.SendMessage("Init", sNum);
            miniMap.AddMarker(1, sNum, aMarker.transform.position);
            sNum += 1;
            aAreaNum += Random.Range(1, 2);
            if (aAreaNum > 25)
                aAreaNum -= 26;
            yield return new WaitForSeconds(0.1f);
        }
        var mNum = 0;
        var mPosNum = Random.Range(0, 49);
        foreach (GameObject mMarker in mediumMarkers)
        {
            mMarker.transform.position = mediumMarkerPoints[mPosNum];
            mMarker.SetActiveRecursively(true);
            mMarker.SendMessage("Init", mNum);
            miniMap.AddMarker(2, mNum, mediumMarkerPoints[mPosNum]);
            mNum += 1;
            mPosNum += Random.Range(1, 5);
            if (mPosNum > 49)
                mPosNum -= 50;
            yield return new WaitForSeconds(0.1f);
        }
        var lNum = 0;
        var lPosNum = Random.Range(0, 49);
        foreach (GameObject lMarker in largeMarkers)
        {
            lMarker.transform.position = largeMarkerPoints[lPosNum];
            lMarker.SetActiveRecursively(true);
            lMarker.SendMessage("Init", lNum);
            miniMap.AddMarker(3, lNum, largeMarkerPoints[lPosNum]);
            lNum += 1;
            lPosNum += Random.Range(1, 5);
            if (lPosNum > 49)
                lPosNum -= 50;
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    /// <summary>
    /// Small markers are deactivated only if they are still active. Medium and large slots that
    /// hold placeHolder are skipped, so that shared object is never switched off.
    /// </summary>
    public void CleanUpMarkers()
    {
        foreach (GameObject aMarker in smallMarkers)
	        if(aMarker.active) aMarker.SetActiveRecursively(false);
        foreach (GameObject mMarker in mediumMarkers)
            if (mMarker != placeHolder)
                mMarker.SetActiveRecursively(false);   
        foreach (GameObject lMarker in largeMarkers)
            if (lMarker != placeHolder)
                lMarker.SetActiveRecursively(false);   
    }
        
    public void ResetChallenge()
    {
        // Cleared first, so other code reading carRunning treats the car as stopped during
        // teardown.
        GameManager.instance.carRunning = false;
        if (GameManager.instance.mainMusic.isPlaying)
            GameManager.instance.StartCoroutine(GameManager.instance.FadeOutMusic());
        CleanUpMarkers();
        miniMap.CleanUpMap();
        playerHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        Destroy(playerCar);
        playerCar = placeHolder; //To prevent MissingRef error.
        // The holder is disabled while the car is replaced and re-enabled only once a new
        // playerCar exists to hand to it.
        followCamHolder.active = false;
        roundCount = 1;
        purse = 0;
        purseTemp = 0;
        markerHit = 0;
        markerGoal = 6;
        markerCount = 0;
        // SetPlayerCar puts the new car at startPoint. StartChallenge then sets up the minimap,
        // markers and timer again from round 1.
        SetPlayerCar(GameManager.instance.pCar, GameManager.instance.pCarRim);
        followCamHolder.active = true;
        followCamHolder.SendMessage("InitHolder", playerCar);
        playerHUD.SendMessage("InitHUD", playerCar);
        playerHUD.SendMessage("ResetMoney");
        timer.SendMessage("InitTimer");
        StartCoroutine(StartChallenge());
    }
    
    /// <summary>
    /// Does the same teardown as ResetChallenge but releases the camera first and builds no new
    /// car.
    /// </summary>
    public void CleanUpCar()
    {
        followCamHolder.SendMessage("ReleaseCam");
        playerHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        Destroy(playerCar);
        playerCar = placeHolder; //To prevent MissingRef error.
        followCamHolder.active = false;
    }
    
    public void StopChallenge()
    {
        timer.SendMessage("StopTimer", false);
    }

    /// <summary>
    /// timeLeft is passed straight through to the end menu along with markerCount and purse.
    /// </summary>
    public IEnumerator EndChallenge(int timeLeft)
    {
        pauseMenu.enabled = false;
        playerCar.SendMessage("StopCar", false);
        GameManager.instance.carRunning = false;
        // Waits one frame at a time until speed falls to 1 or below, so the end menu opens only
        // once the car has nearly stopped.
        while(playerCar.rigidbody.velocity.magnitude > 1f)
            yield return null;
        playerCar.SendMessage("SetUserInput", false);
        endMenu.PauseOn();
        endMenu.CalcTake(markerCount, timeLeft, purse);        
    }
    
    /// <summary>
    /// mNum indexes the array for its size type. Any mType other than 1–3 still counts the hit,
    /// plays the sound and notifies the timer, but gives no time or money.
    /// </summary>
    public void MarkerHit(int mType, int mNum)
    {      
        markerCount += 1;
        HotDogSFX(0);
        timer.SendMessage("HitMarker");
        if (mType == 1)
        {
            smallMarkers[mNum].SetActiveRecursively(false);
            miniMap.RemoveMarker(mType, mNum);
            AddTime(15);
            purseTemp += 150;
            markerHit += 1;
            // Only small-marker hits clear this flag. NewRound checks it for the award given on
            // reaching round 5.
            noGreenMarkers = false;
            // The equality check fires once, on the hit that reaches the goal. NewRound then sets
            // markerHit back to 0.
            if (markerHit == markerGoal)
                StartCoroutine(NewRound());
        }
        else if (mType == 2)
        {
            mediumMarkers[mNum].SetActiveRecursively(false);	    
            miniMap.RemoveMarker(mType, mNum);
            AddTime(30);
            purseTemp += 300;
            markerHit += 1;
            if (markerHit == markerGoal)
                StartCoroutine(NewRound());
        }
        else if (mType == 3)
        {
            largeMarkers[mNum].SetActiveRecursively(false);	    
            miniMap.RemoveMarker(mType, mNum);
            AddTime(60);
            purseTemp += 500;
            markerHit += 1;
            if (markerHit == markerGoal)
                StartCoroutine(NewRound());
        }
    }
    
    public IEnumerator DisplayRound(int rNum)
    {
        // The same text goes to both GUITexts. Awake colours centerMessageBK1 black, so it serves
        // as the dark layer beneath the light one.
        centerMessageO.text = "Round " + rNum;
        centerMessageBK1.text = "Round " + rNum;
        yield return new WaitForSeconds(1.5f);
        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
    }
    
    /// <summary>
    /// Message 1 is the round-12 bonus and 2 is the round-20 bonus, and both play bonus sound 1.
    /// Message 3 is the round summary and 4 is the opening goal. Any other value shows nothing.
    /// </summary>
    public IEnumerator DisplayText(int message)
    {
        if (message == 1)
        {
            HotDogSFX(1);
            lowMessage.text = "You Made It To Round 12: $100,000 Added To Bank!";
            yield return new WaitForSeconds(3f);
            lowMessage.text = string.Empty;
        }
        else if (message == 2)
        {
            HotDogSFX(1);
            lowMessage.text = "Mad Stamina!!!: $200,000 Added To Bank!";
            yield return new WaitForSeconds(3f);
            lowMessage.text = string.Empty;
        }        
        else if (message == 3)
        {
            // Both markerGoal and roundCount have already been advanced by NewRound, so this
            // states the next round's target.
            lowMessage.text = "$" + purseTemp + " Earned. Get " + markerGoal + " Markers To Complete Round " + roundCount;
            yield return new WaitForSeconds(2f);
            lowMessage.text = string.Empty;
        }        
        else if (message == 4)
        {
            lowMessage.text = "Get " + markerGoal + " Markers To Complete Round " + roundCount;
            yield return new WaitForSeconds(2f);
            lowMessage.text = string.Empty;
        }        
    }
    
    /// <summary>
    /// FullScreenCheck calls this after fullscreen was left: the timer and, once there is one, the
    /// HUD are laid out again for the new screen size.
    /// </summary>
    public void SetRes()
    {
        timer.ReSetRects();
        if (playerHUD != null)
        {
            ((HotDogHUD)playerHUD.GetComponent(typeof(HotDogHUD))).ReSetRects();
        }
    }

    /// <summary>
    /// Clears all three texts at once. A still-running display coroutine will clear them again when
    /// it resumes.
    /// </summary>
    public void AllTextOff()
    {
        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
        lowMessage.text = string.Empty;
    }
    
    public void HDPauseClick()
    {
        // The pause opens only while the pause menu is enabled and not already showing.
        // manualPause is set before PauseOn starts so the menu sees it from its first step.
        if (pauseMenu.enabled == true){
            if (!pauseMenu.menuVis)
            {
                pauseMenu.manualPause = true;
                pauseMenu.StartCoroutine(pauseMenu.PauseOn());
            }
        }
    }
    
    public void AddTime(int amount)
    {
        timer.SendMessage("AddTime", amount);
    }
    
	public void HotDogSFX( int sNum ) {
		// Volume and clip are set on the same AudioSource before Play, so a new sound cuts off
		// whichever one is playing.
		audio.volume = hdSFXVolume[sNum];
		audio.clip = hdSFX[sNum];
		audio.Play();
	}
    
    public void Main() {
        // Stores the first HotDogManager found in the scene as the shared instance.
        instance = (HotDogManager) FindObjectOfType(typeof(HotDogManager));
    }
}
