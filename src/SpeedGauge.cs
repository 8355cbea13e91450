using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class SpeedGauge : MonoBehaviour {

	public GUISkin mySkin;     //Contains the GUISkin for the gauge.
	
	
	private bool running = false;     //To stop the character stats from updating if it doesn't need to
	
	
	public CarP carScript;     //Used to get info on the car, in case going to display different stats
	
	public Texture2D speedGaugeTX;     //COntains the KPM Texture.
	public Rect speedGaugeRect;        //Contains the KPM Rect.
	
	public NeedleRPM2 needleRPM;    //Used to update the needle position on the gauge
	public NeedleKPM2 needleKPM;    //Used to update the needle position on the gauge
	
	public string carKPM = "000";      //Contains the speed that is displayed
	
	
	//******************  Game Functions  *********************
	public virtual void Awake(){
	
		// Anchored 236 pixels from the bottom-right corner, using the screen size at Awake; later
		// resolution changes are not followed.
		speedGaugeRect = new Rect(Screen.width - 236, Screen.height - 236, speedGaugeTX.width, speedGaugeTX.height);
	
	}
	
	public void InitHUD(GameObject pCar) {
		carScript = pCar.GetComponent(typeof(CarP)) as CarP;
		
		running = true;
		
		needleRPM.Init(pCar);
		needleKPM.Init(pCar);
	}
	
	
	
	/// <summary>
	/// Clearing carScript together with running keeps Update from reading a car that is no longer
	/// in use.
	/// </summary>
	public void StopHUD() {
		running = false;
		carScript = null;
	}
	
	
	
	
	
	public virtual void OnGUI(){

		GUI.skin = mySkin;
		GUI.depth = 2;

		GUI.BeginGroup(speedGaugeRect);

			GUI.DrawTexture(new Rect(0, 0, 256, 256), speedGaugeTX);
			
			GUI.Label(new Rect(100, 172, 50, 40), carKPM, "TitlesR");

		GUI.EndGroup();
	}
	
	
	public virtual void Update(){
		
		
		// carScript is only valid between InitHUD and StopHUD, while running is set.
		if (running)
			carKPM = carScript.kmPerH.ToString("000");
		
	}
	
}
