/*
 * Draws the driving HUD for the HotDog mode: a speed gauge, a map frame whose MENU button pauses
 * through HotDogManager, and a boost bar with a money readout. InitHUD binds a car's CarP and
 * TurboP; Update then copies speed, boost and air state into fields every frame, and OnGUI renders
 * from them. AddMoney and ResetMoney change the displayed total, and the layout follows the screen
 * size at Awake and once more after fullscreen ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HotDogHUD : MonoBehaviour
{
    public GUISkin mySkin;

    /// <summary>
    /// Update reads the car only while this is true. StopHUD clears it before dropping the car
    /// references.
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
    public int money;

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
        
        // The rectangles are measured from the screen edges; at 1280x720 the speed gauge sits at
        // (1044, 484).
        speedGaugeRect = new Rect(Screen.width - 236,Screen.height - 236,speedGaugeTX.width,speedGaugeTX.height);
        mapGaugeRect = new Rect(-20, Screen.height - 236,mapGaugeTX.width,mapGaugeTX.height);
        boostGaugeRect = new Rect(Screen.width - 246, 12,boostGaugeTX.width,boostGaugeTX.height);
    }

    public void Start() 
    {
        if(Screen.fullScreen)
        {
            // Only a fullscreen start watches for leaving fullscreen; a windowed start keeps the
            // Awake layout.
            StartCoroutine(EscapeCheck());
        }
    }

    public IEnumerator EscapeCheck() 
    {
        bool checkOn = true;
        // Checks each frame and stops after the first frame that is not fullscreen, so the layout
        // is redone at most once.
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
        running = true;
        // Hands the car to every component on this GameObject that has an Init method.
        SendMessage("Init", pCar);
    }
    
    public void ResetMoney()
    {
        money = 0;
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
            HotDogManager.instance.HDPauseClick();
        }
        GUI.EndGroup();

        GUI.BeginGroup (boostGaugeRect);
        GUI.Label (new Rect (15,15,boostBarL,13), "", "BoostBar");
        GUI.DrawTexture(new Rect(0,0,256,64), boostGaugeTX);
        // The money total is shown with a dollar sign; for example, 250 shows as "$250".
        GUI.Label (new Rect (100,36,124,16), "$" + money ,"TextR");
        GUI.EndGroup();
    }

    public void Update() 
    {
        if (running)
        {
            carKPM = carScript.kmPerH.ToString("000");
            // The boost value becomes a bar width, so a boost of 0.25 gives a 50-pixel bar.
            boostBarL = (int)(200 * boostScript.boost);
            gimbalOn = carScript.highAir;
        }
    }
    
    public void AddMoney(int amount)
    {
        // Adds the amount to the shown total only; the total returns to 0 only through ResetMoney.
        money += amount;
    }

    public void Main () {
	
    }
}
