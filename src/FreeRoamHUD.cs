/*
 * Draws the free-roam driving HUD with immediate-mode GUI: a speed gauge, a map frame with a MENU
 * button, and a boost bar with a count of secrets found. After InitHUD binds a car's CarP and
 * TurboP, Update copies speed, boost and air state into fields each frame, and OnGUI draws only
 * from those fields. The layout comes from the screen size in Awake and is redone once after
 * fullscreen is left.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FreeRoamHUD : MonoBehaviour
{
    public GUISkin mySkin;

    /// <summary>
    /// This flag gates Update. StopHUD clears it before nulling carScript and boostScript, so
    /// Update stops reading them.
    /// </summary>
    private bool running = true;

    public CarP carScript;
    public TurboP boostScript;

    public Texture2D speedGaugeTX;
    public Rect speedGaugeRect;

    public Texture2D mapGaugeTX;
    public Rect mapGaugeRect;
    public Texture2D airControlTX;
    private bool gimbalOn;

    public Texture2D boostGaugeTX;
    public Rect boostGaugeRect;
    public int boostBarL;

    public string carKPM = "000";
    public int secrets;

    public NeedleKPM2 needleK;
    public NeedleRPM2 needleR;
    public PlayerHUDbk hudBK;
    public Camera mapCam;
    
    public void Awake() 
    {
        needleK = (NeedleKPM2)GetComponent("NeedleKPM2");
        needleR = (NeedleRPM2)GetComponent("NeedleRPM2");
        hudBK = (PlayerHUDbk)GetComponent("PlayerHUDbk");
		
		GameObject goMapCam = GameObject.Find("/MapCam");
        mapCam = (Camera)goMapCam.GetComponent(typeof(Camera));
        
        // The gauges are anchored to screen corners. On a 1920x1080 screen the speed gauge starts
        // at (1684, 844) and the boost gauge at (1674, 12).
        speedGaugeRect = new Rect(Screen.width - 236,Screen.height - 236,speedGaugeTX.width,speedGaugeTX.height);
        mapGaugeRect = new Rect(-20, Screen.height - 236,mapGaugeTX.width,mapGaugeTX.height);
        boostGaugeRect = new Rect(Screen.width - 246, 12,boostGaugeTX.width,boostGaugeTX.height);
    }

    public void Start() 
    {
        if(Screen.fullScreen)
        {
            // EscapeCheck is started only when the game begins fullscreen; a windowed start keeps
            // the Awake layout.
            StartCoroutine(EscapeCheck());
        }
    }

    public IEnumerator EscapeCheck() 
    {
        bool checkOn = true;
        // Polls once per frame until the first frame that is not fullscreen, lays the HUD out
        // again once, then ends, so later mode changes are not followed.
        while (checkOn)
        {
            if (!Screen.fullScreen)
            {
                ReSetRects();
                checkOn = false;
            }
            yield return null;
        }
    }

    public void ReSetRects()
    {
            speedGaugeRect = new Rect(Screen.width - 236,Screen.height - 236,speedGaugeTX.width,speedGaugeTX.height);
            mapGaugeRect = new Rect(-20, Screen.height - 236,mapGaugeTX.width,mapGaugeTX.height);
            boostGaugeRect = new Rect(Screen.width - 246, 12,boostGaugeTX.width,boostGaugeTX.height);
			needleK.ReSetRects();
			needleR.ReSetRects();
			hudBK.ReSetRects();

            mapCam.pixelRect = new Rect(40, 40, 136, 136);
    }

    public void InitHUD(GameObject pCar) 
    {
        carScript = (CarP)pCar.GetComponent(typeof(CarP));
        boostScript = (TurboP)pCar.GetComponentInChildren(typeof(TurboP));
        // Seeds the counter from the manager, which InitChallenge loads from saved progress before
        // it instantiates this HUD.
        secrets = FreeRoamManager.instance.secretHit;
        running = true;
        // Passes the car on to every component on this GameObject that has an Init method.
        SendMessage("Init", pCar);
    }

    public void StopHUD() 
    {
        running = false;
        carScript = null;
        boostScript = null;
    }

    public void OnGUI() 
    {
        GUI.skin = mySkin;
        GUI.depth = 2;

        GUI.BeginGroup (speedGaugeRect);
        GUI.DrawTexture(new Rect(0,0,256,256), speedGaugeTX);
        GUI.Label (new Rect (100,172,50,40), carKPM, "TitlesR");
        GUI.EndGroup();	
 
        GUI.BeginGroup (mapGaugeRect);
        GUI.DrawTexture(new Rect(0,0,256,256), mapGaugeTX);
        if (gimbalOn)
        {
            GUI.DrawTexture(new Rect(64,39,128,16), airControlTX);
        }
        if (GUI.Button(new Rect(23, 211, 44, 22), "MENU", "MenuB"))
        {
            FreeRoamManager.instance.FRPauseClick();
        }
        GUI.EndGroup();

        GUI.BeginGroup (boostGaugeRect);
        GUI.Label (new Rect (15,15,boostBarL,13), "", "BoostBar");
        GUI.DrawTexture(new Rect(0,0,256,64), boostGaugeTX);
        GUI.Label (new Rect (100,36,124,16), secrets.ToString("00") + " Of 20" ,"TextR");
        GUI.EndGroup();
    }

    public void Update() 
    {
        if (running)
        {
            carKPM = carScript.kmPerH.ToString("000");
            // The boost value is scaled to a bar width in pixels; for example, a boost of 0.5
            // gives a 100-pixel bar.
            boostBarL = (int)(200 * boostScript.boost);
            gimbalOn = carScript.highAir;
        }
    }

    public void AddSecret() {
        secrets += 1;
    }

    public void Main () {
	
    }
}
