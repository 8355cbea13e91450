using UnityEngine;
using System.Collections;

[System.Serializable]
public class RaceTimerChicken : MonoBehaviour{


	public GUISkin mySkin;     //Conatins the GUiskin for the timer.
	
	public Texture2D timerTX;  //COntains the timer Texture.
	public Rect timerRect;     //Contains the timer Rect.
	
	
	public float startTime;   //Contains the start time.
	public float timeLeft;      //Used to countdown
	
	public bool running;       //Used to tell if the timer is supposed to be running, and is set in the TimerManager.
	private bool warning;      //A bool to signify wether it is in the warning stage, so nothing else will be called.
	private bool flash;        //Used to tell the flash effect if it is red or not.
	private Color timeColor = Color.white;   //Tells the timer GUI what color the text of the time should be.
	public string raceTime = "00:00:00";   //CObntains the timer time that is displayed

	public int totalLaps;
	public int currentLap = 1;
	
	public int[] chickenTimes = new int[]{111, 133, 179, 218, 220};


	//******************  Game Functions  *********************
	void Awake(){
	
		// The rect takes the texture's size, so timerTX must be assigned before Awake runs.
		timerRect = new Rect(10,12,timerTX.width,timerTX.height);	
	}
	
	public void ReSetRects (){
	
		timerRect = new Rect(10,12,timerTX.width,timerTX.height);
	}
	
	/// <summary>
	/// Only tracks 2, 5, 8, 12 and 15 set a time; any other track keeps the previous timeLeft. The
	/// timer stays stopped here until StartTimer is called.
	/// </summary>
	public IEnumerator InitTimer (){
		
		running = false;

		int cTrack = GameManager.instance.track;

		if( cTrack == 2 )
			timeLeft = chickenTimes[0];
		else if( cTrack == 5 )
			timeLeft = chickenTimes[1];
		else if( cTrack == 8 )
			timeLeft = chickenTimes[2];
		else if( cTrack == 12 )
			timeLeft = chickenTimes[3];
		else if( cTrack == 15 )
			timeLeft = chickenTimes[4];

		// Initial start wait
		yield return new WaitForSeconds(1.5f);

		RaceManager.instance.StartCoroutine_Auto( RaceManager.instance.DisplayText(5, (int)timeLeft) );
		
		raceTime = FormatTime(timeLeft);
	}
	
	
	void OnGUI(){
	
		GUI.skin = mySkin;
		GUI.depth = 2;

		GUI.BeginGroup(timerRect);

			GUI.DrawTexture(new Rect(0, 0, 256, 64), timerTX);
			
			// Only the time text takes the warning colour; it is reset to white before the lap
			// label.
			GUI.contentColor = timeColor;
			GUI.Label(new Rect(22, 15, 160, 40), raceTime, "TitlesL");
			GUI.contentColor = Color.white;
			GUI.Label(new Rect(160, 9, 60, 30), (currentLap + "  OF  " + totalLaps));

		GUI.EndGroup();

	}
	
	
	void Update(){

	if(running == true){

	timeLeft -= Time.deltaTime;

	// Clamped to zero before failing so the countdown never shows a negative time; StopTimerFail
	// clears running, so this fires once.
	if( timeLeft <= 0){

		timeLeft = 0;

		StopTimerFail();

	} else {
		// The warning flag keeps a second flashing coroutine from starting every frame under ten
		// seconds.
		if(timeLeft < 10 && warning == false)
			StartCoroutine_Auto( TimerWarning() );

		raceTime = FormatTime(timeLeft);
		}
	}
	}
	
	

	/******************** Timer Functions ********************/
	
	public void StartTimer(){
	
		startTime = Time.time;
	
		running = true;

	}



	public void StopTimerFail(){
	
		running = false;

		warning = false;

		TrackManager.instance.RaceGateSwitch(false);

		RaceManager.instance.StartCoroutine_Auto( RaceManager.instance.EndRace(4, 0) );
	
	}
	
	public void StopTimer(){
	
		running = false;
		warning = false;
	}
	
	
	
	public IEnumerator TimerWarning(){

		warning = true;
		
		// Loops until StopTimer or StopTimerFail clears warning, toggling the text colour every
		// 0.4 seconds, then resets it to white.
		while(warning == true){
		
		if(flash == true){
				flash = false;
				timeColor = Color.white;
		} else {
				flash = true;
				timeColor = Color.red;
		}
		
		yield return new WaitForSeconds(0.4f);
		}
		
		flash = false;
		timeColor = Color.white;
	}
	

	
	
	/// <summary>
	/// Produces minutes:seconds:tenths, with tenths padded to two digits; minutes keep counting
	/// past 59. For 111.37 this gives 01:51:03.
	/// </summary>
	public virtual string FormatTime( object time  ){

		double t = System.Convert.ToDouble(time);
		int totalSeconds = (int)t;
		
		//THIS DOES NOT WORK FOR H
		int minutes = (totalSeconds / 60);
		int seconds = (totalSeconds % 60);
		
		int tenths = (int)(t * 10);
		tenths %= 10;
		
		string niceTime = minutes.ToString("00") + ":";
		niceTime += seconds.ToString("00");
		niceTime += ":" + tenths.ToString("00");
	
		return niceTime;
	}
	
	public void TotalLaps(int lapCount){
		totalLaps = lapCount;
	}

	public void CurrentLap(int lap){
		currentLap = lap;
	}
}
