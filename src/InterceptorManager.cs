/*
 * Runs a round-based chase in which the player's car hunts two AI cars, respawning both AI cars at
 * a new start area each time the pair is destroyed. activeCars holds the player in slot 0 and the
 * AI cars in slots 1 and 2, and placeHolder marks an empty slot. The AI car numbers 1 and 2 map to
 * index car-1 in pointer and explosionRigs. Legs are track sections that are switched on and off
 * and told which AI car is on them. Most calls to other objects use SendMessage, so receivers are
 * matched by method name at runtime. SetPlayerCar must fill slot 0 before InitChallenge,
 * ResetChallenge or StartChallenge use it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InterceptorManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned only by Main, through a scene search, so it stays null until Main has run.
	/// </summary>
	public static InterceptorManager instance;      
	public GameObject tracks;
	public GameObject followCamHolder; 
	public GameObject playerCam; 
	public GameObject playerHUD;
	public MiniMap miniMap;
	/// <summary>
	/// While true, StartChallenge runs the opening sequence of music, timer start and player input.
	/// It is cleared there and set again by ResetChallenge.
	/// </summary>
	public bool firstStart = true;
	
	public GameObject[] legs;
	public GameObject cLeg;
	public GameObject nLeg;
	/// <summary>
	/// startLeg indexes legs for the AI spawn area. cLegAI1 and cLegAI2 hold the leg each AI car is
	/// on now; OpenLeg moves them and CarDestroyed reads them.
	/// </summary>
	public int startLeg;
	public int cLegAI1;
	public int cLegAI2;
	/// <summary>
	/// Indexes into startPoints for the AI spawns. SetNewStart only ever pairs them as 1/2, 4/5,
	/// 7/8, 10/11 or 13/14.
	/// </summary>
	public int startAI1 = 1;
	public int startAI2 = 2;		
	/// <summary>
	/// Indexes into aiCarPrefabs for slots 1 and 2.
	/// </summary>
	public int carAI1;
	public int carAI2;
	
	public GameObject[] aiCarPrefabs;
	public GameObject placeHolder;
	public GameObject[] explosionRigs;
	
	public GUIText centerMessageO;
	public GUIText centerMessageBK1;     
	public GUIText lowMessage;
	
	public GameObject[] activeCars;
	public GameObject[] ragDolls;
	public int rdType;
	public Transform[] startPoints;
	
	/// <summary>
	/// Number of AI cars still alive this round; reaching 0 ends the round.
	/// </summary>
	public int carCount = 2;
	public int roundCount = 1;
	public InterceptorTimer timer;
	public BeaconAI[] pointer;
	
	public EndMenuInterceptor endMenu;
	public PauseInterceptor pauseMenu;		
	/// <summary>
	/// purse sums all round payouts, and purseTemp holds the latest payout for the earnings
	/// message.
	/// </summary>
	public int purse;
	public int purseTemp;
	public int carsDestroyed;
	public bool fpCam;
	
	public virtual void Awake () {
		
		if(GameManager.instance.gameMode != 2) {
			Destroy(tracks);
			Destroy(gameObject);
		}		
		
		// The three texts are looked up by absolute scene path, so renaming or moving those
		// objects breaks Awake.
		var centerMessageOObj = GameObject.Find("/GM/GUI Texts/A-CenterMessageO");
	    centerMessageO = centerMessageOObj.GetComponent(typeof(GUIText)) as GUIText;
		centerMessageO.material.color = new Color(0.84f,0.98f,1,1);
		
		var centerMessageBK1Obj = GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1");
	    centerMessageBK1 = centerMessageBK1Obj.GetComponent(typeof(GUIText)) as GUIText;
		centerMessageBK1.material.color = Color.black;
		
		var lowMessageObj = GameObject.Find("/GM/GUI Texts/C-LowMessage");
	    lowMessage = lowMessageObj.GetComponent(typeof(GUIText)) as GUIText;
		lowMessage.material.color = new Color(0.84f,0.98f,1,1);			
		
		// Kept off until the first StartChallenge finishes its intro, so IntPauseClick does
		// nothing before then.
		pauseMenu.enabled = false;
	}

	public virtual void Start () {

		StartCoroutine(InitRagdoll());
	}
	
	/// <summary>
	/// Spawns one ragdoll of type rdType, forced to 1 in low quality, at a fixed point and removes
	/// it 0.5 s later.
	/// </summary>
	public virtual IEnumerator InitRagdoll () {
		
		if(GameManager.instance.lowQ)
			rdType = 1;

		var ragdoll = Instantiate(ragDolls[rdType], new Vector3(10,102,10), Quaternion.identity) as GameObject;
		yield return new WaitForSeconds(0.5f);
		Destroy(ragdoll);
	}
	
	/// <summary>
	/// Deactivates every leg, then activates only the start leg, marked as start and easy mode.
	/// </summary>
	public virtual void InitLegs () {
		
		foreach(var leg in legs)
			leg.SetActiveRecursively(false);
		
		legs[startLeg].SetActiveRecursively(true);
		legs[startLeg].SendMessage("IsStart", true);
		legs[startLeg].SendMessage("EasyMode", true);			
	}
	
	/// <summary>
	/// Writes the first three prefab slots, so aiCarPrefabs needs at least three entries.
	/// </summary>
	public virtual void SetCars (GameObject ai1, GameObject ai2, GameObject ai3) {
	
		aiCarPrefabs[0] = ai1;
		aiCarPrefabs[1] = ai2;
		aiCarPrefabs[2] = ai3;
	}
	
	/// <summary>
	/// Used between rounds: spawns the AI pair at the start points SetNewStart chose, recolours
	/// them and releases them.
	/// </summary>
	public virtual void SetChallenge () {
		
		SetAICars();
		SetCarColors();
		StartCoroutine(StartChallenge());
	}
	
	/// <summary>
	/// CleanUpCars runs first because it still needs followCamHolder and playerHUD to release the
	/// camera and HUD. The counters and legs are then rebuilt as InitLegs does, with the start
	/// reset to leg 0 and points 1/2.
	/// </summary>
	public virtual void ResetChallenge () {
	
		GameManager.instance.carRunning = false;
		pauseMenu.enabled = false;
		
		if(GameManager.instance.mainMusic.isPlaying)				
			GameManager.instance.StartCoroutine(GameManager.instance.FadeOutMusic());
		
		CleanUpCars();
		roundCount = 1;
		carAI1 = 0;
		carAI2 = 1;	
		purse = 0;
		carsDestroyed = 0;
		firstStart = true;
		
		carCount = 2;
		startLeg = 0;
		cLegAI1 = startLeg;
		cLegAI2 = startLeg;
		
		foreach(var leg in legs)
			leg.SetActiveRecursively(false);
		
		legs[startLeg].SetActiveRecursively(true);
		legs[startLeg].SendMessage("IsStart", true);
		legs[startLeg].SendMessage("EasyMode", true);	
		
		// The player car is respawned before the camera, HUD and minimap are pointed at
		// activeCars[0]. CleanUpCars deactivated followCamHolder, so it is switched back on.
		SetPlayerCar(GameManager.instance.pCar, GameManager.instance.pCarRim);			
		startAI1 = 1;
		startAI2 = 2;
		SetAICars();
		SetCarColors();
		followCamHolder.active = true;
		followCamHolder.SendMessage("InitHolder", activeCars[0]);
		playerHUD.SendMessage("InitHUD", activeCars[0]);		
		playerHUD.SendMessage("ResetMoney");
	 	
		miniMap.InitMap(activeCars[0].transform, activeCars[1].transform, activeCars[2].transform);
		miniMap.ResetMap();
		timer.SendMessage("InitTimer");		
		StartCoroutine(StartChallenge());
	}
	
	public virtual void SetPlayerCar (GameObject car, GameObject rim) {
		
		activeCars[0] = Instantiate(car, 
										startPoints[0].position,
										startPoints[0].rotation) as GameObject;
										
		activeCars[0].name = "PlayerCar";								
		activeCars[0].SendMessage("InitInterceptor");		
		activeCars[0].SendMessage("SetRims", rim);		
	}
	
	/// <summary>
	/// The number passed to InitInterceptor equals the activeCars slot, and later comes back as car
	/// in CarDestroyed and CarHealthGUI. CarIn1 and CarIn2 register each car on the start leg.
	/// </summary>
	public virtual void SetAICars () {
		
		var leg = legs[startLeg];				
		
		activeCars[1] = Instantiate(aiCarPrefabs[carAI1], 
										startPoints[startAI1].position,
										startPoints[startAI1].rotation) as GameObject;		
				
		activeCars[1].name = "A1";	 							
		activeCars[1].SendMessage("InitInterceptor", 1);
		leg.SendMessage("CarIn1");
		
		activeCars[2] = Instantiate(aiCarPrefabs[carAI2], 
										startPoints[startAI2].position,
										startPoints[startAI2].rotation) as GameObject;	
        	
		activeCars[2].name = "A2";	 							
		activeCars[2].SendMessage("InitInterceptor", 2);
		leg.SendMessage("CarIn2");		
	}
	
	public virtual void SetCarColors () {
		
		// The integer Random.Range excludes its maximum, so each colour is 0 to 5. On a match col2
		// is bumped by one, so 3 and 3 become 3 and 4.
		var col1 = Random.Range(0,6);
		var col2 = Random.Range(0,6);

		if(col2 == col1) {
			col2 += 1;
		}

		activeCars[1].SendMessage("SetAltColor", col1);
		activeCars[2].SendMessage("SetAltColor", col2);
	}
	
	/// <summary>
	/// The holder gets the camera first and then the player car, so activeCars[0] must already
	/// exist. The HUD is spawned at the manager's own transform.
	/// </summary>
	public virtual void InitChallenge (GameObject pCam, GameObject fCamH, GameObject pHUD) {
		
		followCamHolder = Instantiate(fCamH,
									startPoints[0].position,
									startPoints[0].rotation) as GameObject;
	
		playerCam = Instantiate(pCam,
									startPoints[0].position,
									startPoints[0].rotation) as GameObject;	

		followCamHolder.SendMessage("InitCam", playerCam);
		followCamHolder.SendMessage("InitHolder", activeCars[0]);
		pointer[0].InitPointer();
		pointer[1].InitPointer();
		
		playerHUD = Instantiate(pHUD,
									transform.position,
									transform.rotation) as GameObject;		
		playerHUD.SendMessage("InitHUD", activeCars[0]);
	}
	
	/// <summary>
	/// A2 is released at once and A1 1.5 s later, giving a staggered start.
	/// </summary>
	public virtual IEnumerator StartChallenge () {
		
		miniMap.InitMap(activeCars[0].transform, activeCars[1].transform, activeCars[2].transform);		
		activeCars[2].SendMessage("SetUserInput", true);
		pointer[1].StartCoroutine(pointer[1].StartPointer(activeCars[2]));   

		yield return new WaitForSeconds(1.5f);
		
		activeCars[1].SendMessage("SetUserInput", true);		
		pointer[0].StartCoroutine(pointer[0].StartPointer(activeCars[1])); 

		// On the first start the player waits 1.5 + 4.7 + 2.3 + 1 = 9.5 s before gaining input and
		// the timer starts. Music begins at 6.2 s when pMusic is 1.
		if(firstStart) {
			
			firstStart = false;
			fpCam = false;
			
			yield return new WaitForSeconds(4.7f);		
			if(StatusManager.instance.pMusic == 1)
				GameManager.instance.PlayMainMusic(true);
			yield return new WaitForSeconds(2.3f);		
			
			StartCoroutine(DisplayRound(roundCount));
			yield return new WaitForSeconds(1f);	
			timer.SendMessage("StartTimer");
			activeCars[0].SendMessage("SetUserInput", true);
			GameManager.instance.carRunning = true;
			followCamHolder.SendMessage("FPCheck");
			pauseMenu.enabled = true;
		}
		
		else {

			// At rounds 12 and 25 NewRound has just shown a 3 s milestone on lowMessage. This wait
			// keeps the earnings text, which uses the same field, from overwriting it.
			if(roundCount == 12 || roundCount == 25)	
				yield return new WaitForSeconds(3f);
			
			StartCoroutine(DisplayText(3));
			yield return new WaitForSeconds(1.5f);					
			StartCoroutine(DisplayRound(roundCount));
		}
	}

	/// <summary>
	/// Activates the next leg and has it pick up the previous waypoint. Rounds 1 to 6 stay in easy
	/// mode. A car value of 1 means A1, and any other value is treated as A2.
	/// </summary>
	public virtual void OpenLeg (int curLeg, int nextLeg, int car) {
		
		
		cLeg = legs[curLeg];
		nLeg = legs[nextLeg];					
		nLeg.SetActiveRecursively(true);
		nLeg.SendMessage("AttachLastWP");
		
		if(roundCount < 7)
			nLeg.SendMessage("EasyMode", true);
		
		if(car == 1) {
			nLeg.SendMessage("CarIn1");
			cLegAI1 = nextLeg;
		}
		
		else {
			nLeg.SendMessage("CarIn2");
			cLegAI2 = nextLeg;
		}
	}
	
    /// <summary>
    /// cLeg is one shared field, so this targets the leg from the latest OpenLeg call, whichever
    /// car made it.
    /// </summary>
    public virtual void ConnectWP (WayPoint wp) {
		
		cLeg.SendMessage("AttachNextWP", wp);
	}
	
    public virtual void CloseLeg (int legNum) {
		
		legs[legNum].SetActiveRecursively(false);
	}	

	public virtual void CarHealthGUI (int car, float health) {

		pointer[car-1].DisplayHealth(health);	
	}
		
	/// <summary>
	/// The car leaves the pointer and minimap before it is destroyed. After a 0.03 s wait its last
	/// pose is copied to its explosion rig.
	/// </summary>
	public virtual IEnumerator CarDestroyed (int car, Vector3 dirP) {
		
		pointer[car-1].StopPointer(placeHolder.transform);
		miniMap.RemoveCar(car);
		yield return new WaitForSeconds(0.03f);
		var carLoc = activeCars[car].transform.position;
		var carRot = activeCars[car].transform.rotation;		
		Destroy(activeCars[car]);
		explosionRigs[car-1].transform.position = carLoc;
		explosionRigs[car-1].transform.rotation = carRot;		
		explosionRigs[car-1].SetActiveRecursively(true);
		explosionRigs[car-1].SendMessage("Explode", dirP);		
		// Filling the slot with placeHolder makes CleanUpCars and EndChallenge skip this car. Each
		// kill adds timer time.
		activeCars[car] = placeHolder;
		carsDestroyed += 1;
		carCount -= 1;		
		timer.SendMessage("AddTime");
	
		// After the second kill the round ends; otherwise the dead car's current leg is told to
		// drop it.
		if(carCount == 0)					
			CleanUpLegs();
		
		else if(car == 1)
			legs[cLegAI1].SendMessage("CarOut1");			
		
		else 
			legs[cLegAI2].SendMessage("CarOut2");			
	}
	
	/// <summary>
	/// Every leg is switched off before NewRound, so SetNewStart can activate only the new start
	/// leg.
	/// </summary>
	public virtual void CleanUpLegs () {
		
		foreach(var leg in legs)
			leg.SetActiveRecursively(false);		
		
		NewRound();
	}
	
	/// <summary>
	/// Slot 0 is always destroyed. An AI slot is cleared only while it still holds a live car, so
	/// exploded cars are not removed twice.
	/// </summary>
	public virtual void CleanUpCars () {
		
		followCamHolder.SendMessage("ReleaseCam");
		playerHUD.SendMessage("StopHUD");
		miniMap.StopMap();			
		Destroy(activeCars[0]);
		activeCars[0] = placeHolder;
		followCamHolder.active = false;
		
		if(activeCars[1] != placeHolder) {
			pointer[0].StopPointer(placeHolder.transform);
			miniMap.RemoveCar(1);
			Destroy(activeCars[1]);
			activeCars[1] = placeHolder;
		}

		if(activeCars[2] != placeHolder) {
			pointer[1].StopPointer(placeHolder.transform);
			miniMap.RemoveCar(2);
			Destroy(activeCars[2]);
			activeCars[2] = placeHolder;	
		}	
	}
	
	/// <summary>
	/// The purse is paid for the round just finished before roundCount moves on.
	/// </summary>
	public virtual void NewRound () {
		
		AddToPurse();
		roundCount += 1;
		carCount = 2;
		
		if(roundCount > 3) {
			
			// Random.Range(0,2) yields 0 or 1, so from round 4 the prefab pair is 0/1 or 1/2.
			// Rounds 2 and 3 keep the previous pair and grant award 6.
			carAI1 = Random.Range(0,2);						
			
			if(carAI1 == 2)
				carAI2 = 2;
			
			else
				carAI2 = carAI1 + 1;

			if(roundCount == 6 && fpCam)
				StatusManager.instance.InterceptorAward(24);				
			
			// Round 12 unlocks the car if it is still locked, and otherwise pays 100,000 into the
			// bank. Round 25 pays 200,000 and grants award 27.
			if(roundCount == 12) {
				
				if(StatusManager.instance.cLocked3 == 1) {
					StartCoroutine(DisplayText(1));
					StatusManager.instance.UpdateScore(100000);
					StatusManager.instance.cLocked3 = 0;
					GameManager.instance.UpdatePlayerData(false, 3);				
				}
				
				else {
					StartCoroutine(DisplayText(4));
					StatusManager.instance.UpdateScore(100000);
					StatusManager.instance.pBank += 100000;
					GameManager.instance.UpdatePlayerData(true, 0);					
				}
			}	

			else if(roundCount == 25) {
				StartCoroutine(DisplayText(2));
				StatusManager.instance.UpdateScore(200000);
				StatusManager.instance.pBank += 200000;
				GameManager.instance.UpdatePlayerData(true, 0);				
				StatusManager.instance.InterceptorAward(27);
			}
		}
		
		else 
			StatusManager.instance.InterceptorAward(6);
		
		// SetNewStart reads the player's current position, so it runs before SetChallenge spawns
		// the new AI pair.
		SetNewStart();
		miniMap.ResetMap();
		SetChallenge();
	}
	
	/// <summary>
	/// Both text layers get the same string and are cleared together after 1.5 s.
	/// </summary>
	public virtual IEnumerator DisplayRound (int rNum) {
		
		centerMessageO.text = "Round " + rNum;
		centerMessageBK1.text = "Round " + rNum;
		yield return new WaitForSeconds(1.5f);
		centerMessageO.text = string.Empty;
		centerMessageBK1.text = string.Empty;	
	}
	
	/// <summary>
	/// Codes 1, 2 and 4 are milestone texts held for 3 s, and 2 and 4 also play the sound. Code 3
	/// shows purseTemp for 2 s, and any other code shows nothing.
	/// </summary>
	public virtual IEnumerator DisplayText (int message) {
		
		if(message == 1) {
			lowMessage.text = "You Made It To Round 12: V8 Interceptor Unlocked!";
			yield return new WaitForSeconds(3f);	
			lowMessage.text = string.Empty;	
		}
		
		else if(message == 2) {
			InterceptorSFX();
			lowMessage.text = "Mad Stamina!: $200,000 Added To Bank!";
			yield return new WaitForSeconds(3f);	
			lowMessage.text = string.Empty;			
		}
		
		else if(message == 3) {

			lowMessage.text = "$" + purseTemp + " Earned";
			yield return new WaitForSeconds(2f);	
			lowMessage.text = string.Empty;					
		}
		
		else if(message == 4) {
			InterceptorSFX();
			lowMessage.text = "You Made It To Round 12: $100,000 Added To Bank!";
			yield return new WaitForSeconds(3f);	
			lowMessage.text = string.Empty;			
		}
	}
	
	// FullScreenCheck calls this after fullscreen was left: the timer and, once there is one, the
	// HUD are laid out again for the new screen size.
	public virtual void SetRes () {
		timer.ReSetRects();
		if(playerHUD != null)
			(playerHUD.GetComponent(typeof(InterceptorHUD)) as InterceptorHUD).ReSetRects();
	}
	
	/// <summary>
	/// Clears all three texts at once, including a message that a DisplayText or DisplayRound
	/// coroutine is still timing.
	/// </summary>
	public virtual void AllTextOff () {
		centerMessageO.text = string.Empty;
		centerMessageBK1.text = string.Empty;
		lowMessage.text = string.Empty;
	}
		
	/// <summary>
	/// Picks area 1 to 4 and uses it if the player is over 800 units from its first AI start point,
	/// or else a fixed alternate. For example, a roll of 2 with the player 500 units from
	/// startPoints[4] gives leg 29 with points 7/8.
	/// </summary>
	public virtual void SetNewStart () {	
		
		var randStart = Random.Range(1,5);
		
		if(randStart == 1) {
			
			if(Vector3.Distance(startPoints[1].position, activeCars[0].transform.position) > 800) {
			
				startLeg = 0;							
				startAI1 = 1;
				startAI2 = 2;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);			
	
				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      
			}
			
			else {
				
				startLeg = 47;							
				startAI1 = 13;
				startAI2 = 14;				
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);			
	
				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      
			}
		}
		
		else if(randStart == 2) {
			
			if(Vector3.Distance(startPoints[4].position, activeCars[0].transform.position) > 800) {

				startLeg = 19;							
				startAI1 = 4;
				startAI2 = 5;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
			
			else {
				
				startLeg = 29;							
				startAI1 = 7;
				startAI2 = 8;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
		}
		
		else if (randStart == 3) {

			if(Vector3.Distance(startPoints[7].position, activeCars[0].transform.position) > 800) {

				startLeg = 29;							
				startAI1 = 7;
				startAI2 = 8;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
			
			else {
				
				startLeg = 19;							
				startAI1 = 4;
				startAI2 = 5;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
		}
		
		else if(randStart == 4) {
			
			if(Vector3.Distance(startPoints[10].position, activeCars[0].transform.position) > 800) {

				startLeg = 24;							
				startAI1 = 10;
				startAI2 = 11;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
			
			else {
				
				startLeg = 47;							
				startAI1 = 13;
				startAI2 = 14;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
		}
		
		else {
			
			if(Vector3.Distance(startPoints[13].position, activeCars[0].transform.position) > 800) {

				startLeg = 47;							
				startAI1 = 13;
				startAI2 = 14;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
			
			else {
				
				startLeg = 24;							
				startAI1 = 10;
				startAI2 = 11;
				legs[startLeg].SetActiveRecursively(true);
				legs[startLeg].SendMessage("IsStart", true);
	
				if(roundCount < 7)
					legs[startLeg].SendMessage("EasyMode", true);

				cLegAI1 = startLeg;
				cLegAI2 = startLeg;      				
			}
		}
	}
	
	/// <summary>
	/// Rounds 1 to 10 pay 400 per round number, so round 7 pays 2800. Later rounds pay a flat 4000.
	/// </summary>
	public virtual void AddToPurse () {
		
		purseTemp = 0;
		
		if(roundCount <= 10) {
			purseTemp = roundCount * 400;
			purse += purseTemp;
			playerHUD.SendMessage("AddMoney", purseTemp);
		}
		
		else {
			purseTemp = 4000;
			purse += purseTemp;
			playerHUD.SendMessage("AddMoney", purseTemp);
		}		
	}
	
	public virtual void StopChallenge () {
		
		timer.SendMessage("StopTimer", false);
	}
	
	/// <summary>
	/// Only acts when the pause menu is enabled and not already showing. manualPause is set before
	/// the pause coroutine starts.
	/// </summary>
	public virtual void IntPauseClick () {
		
		if(pauseMenu.enabled == true && pauseMenu.menuVis == false) {
			pauseMenu.manualPause = true;
			pauseMenu.StartCoroutine(pauseMenu.PauseOn());
		}	
	}
	
	/// <summary>
	/// Stops every live car, then checks once per frame until the player's speed is at most 1. Only
	/// then is input removed and the end menu shown with kills, time left and purse.
	/// </summary>
	public virtual IEnumerator EndChallenge (int timeLeft) {

		pauseMenu.enabled = false;
		
		foreach(var car in activeCars) 
			if(car != placeHolder)
				car.SendMessage("StopCar", false);
			
		GameManager.instance.carRunning = false;
		
		while(activeCars[0].rigidbody.velocity.magnitude > 1)
	   		yield return null;
		
		foreach(var car in activeCars) 
			if(car != placeHolder)
				car.SendMessage("SetUserInput", false);				
		
		endMenu.PauseOn();
		endMenu.CalcTake(carsDestroyed, timeLeft, purse);			
	}
	
	public virtual void RestartChallenge () {
		
		ResetChallenge();
	}
	
	/// <summary>
	/// Plays the AudioSource on this object.
	/// </summary>
	public virtual void InterceptorSFX () {
		
		audio.Play();
	}
	
	/// <summary>
	/// Finds the manager in the scene and stores it in instance, logging a message when none
	/// exists.
	/// </summary>
	public virtual void Main () {
		
		instance = FindObjectOfType(typeof(InterceptorManager)) as InterceptorManager;
		if(instance == null)
			Debug.Log("Could not locate a InterceptorManager object. You have to have exactly one InterceptorManager in the scene.");
	}
}
