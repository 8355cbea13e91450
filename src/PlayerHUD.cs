/*
 * Runs the player's on-screen dashboard: a speed readout, a minimap frame with air-control and
 * health indicators and a menu button, and a boost bar with progress markers. InitHUD binds it to
 * a car and passes the car to sibling components through an Init message. While running, Update
 * copies speed, boost and air state into fields that OnGUI draws. Layout rectangles come from the
 * screen size; ReSetRects recomputes them, relays to the needle and background components and
 * resizes the map camera.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerHUD : MonoBehaviour
{
    public GUISkin mySkin;

    private bool running;

    public CarP carScript;

    public TurboP boostScript;

    public Texture2D speedGaugeTX;

    public Rect speedGaugeRect;

    public Texture2D mapGaugeTX;

    public Rect mapGaugeRect;

    public Texture2D boostGaugeTX;

    public Rect boostGaugeRect;

    public Texture2D boostGaugeTXbk;

    public int boostBarL;

    public Texture2D airControlTX;

    private bool gimbalOn;

    public Texture2D healthTX;

    public Color healthColor;

    private Color baseColor;

    public Texture2D proMarkerTXn;

    public Texture2D proMarkerTXo;

    public int pmTotalW;

    public int pmCurrentW;

    public NeedleKPM2 needleK;

    public NeedleRPM2 needleR;

    public PlayerHUDbk hudBK;

    public Camera mapCam;

    public string carKPM;

    public PlayerHUD()
    {
        running = true;
        baseColor = Color.white;
        carKPM = "000";
    }

    public virtual void Awake()
    {
        // The needles, the background and this HUD share one GameObject. The map camera must be a
        // root object named MapCam.
        needleK = ((NeedleKPM2)gameObject.GetComponent("NeedleKPM2"));
        needleR = ((NeedleRPM2)gameObject.GetComponent("NeedleRPM2"));
        hudBK = ((PlayerHUDbk)gameObject.GetComponent("PlayerHUDbk"));
        GameObject camMap = GameObject.Find("/MapCam");
        mapCam = ((Camera)camMap.GetComponent(typeof(Camera)));
        speedGaugeRect = new Rect((UnityEngine.Screen.width - 236f), (UnityEngine.Screen.height - 236f), speedGaugeTX.width, speedGaugeTX.height);
        mapGaugeRect = new Rect(-20f, (UnityEngine.Screen.height - 236f), mapGaugeTX.width, mapGaugeTX.height);
        boostGaugeRect = new Rect((UnityEngine.Screen.width - 246f), 12f, boostGaugeTX.width, boostGaugeTX.height);
    }

    public virtual void Start()
    {
        if (UnityEngine.Screen.fullScreen) {
            StartCoroutine(EscapeCheck());
        }
    }

    /// <summary>
    /// Polls once per frame and runs only if the game started fullscreen. On the first frame out of
    /// fullscreen it re-lays out the HUD, asks RaceManager to set the resolution and ends.
    /// </summary>
    public virtual IEnumerator EscapeCheck()
    {
        bool checkOn = true;
        while (checkOn) {
            if (!UnityEngine.Screen.fullScreen) {
                ReSetRects();
                RaceManager.instance.SetRes();
                checkOn = false;
            }
            yield return null;
        }
    }

    public virtual void ReSetRects()
    {
        speedGaugeRect = new Rect((UnityEngine.Screen.width - 236f), (UnityEngine.Screen.height - 236f), speedGaugeTX.width, speedGaugeTX.height);
        mapGaugeRect = new Rect(-20f, (UnityEngine.Screen.height - 236f), mapGaugeTX.width, mapGaugeTX.height);
        boostGaugeRect = new Rect((UnityEngine.Screen.width - 246f), 12f, boostGaugeTX.width, boostGaugeTX.height);
        needleK.ReSetRects();
        needleR.ReSetRects();
        hudBK.ReSetRects();
        // pixelRect counts from the screen's bottom-left, giving a 136 px square map view 40 px in
        // from that corner.
        mapCam.pixelRect = new Rect(40f, 40f, 136f, 136f);
    }

    public virtual void InitHUD(GameObject pCar)
    {
        carScript = ((CarP)pCar.GetComponent(typeof(CarP)));
        boostScript = ((TurboP)pCar.GetComponentInChildren(typeof(TurboP)));
        running = true;
        healthColor = UnityEngine.Color.green;
        // Reaches every component on this GameObject that has an Init method, including both
        // needles.
        SendMessage("Init", pCar);
    }

    public virtual void StopHUD()
    {
        running = false;
        carScript = null;
        boostScript = null;
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = mySkin;
        UnityEngine.GUI.depth = 2;
        UnityEngine.GUI.BeginGroup(speedGaugeRect);
        // Inside a group, coordinates are relative to its rectangle and drawing is clipped to it.
        UnityEngine.GUI.DrawTexture(new Rect(0f, 0f, 256f, 256f), speedGaugeTX);
        UnityEngine.GUI.Label(new Rect(100f, 172f, 50f, 40f), carKPM, "TitlesR");
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.BeginGroup(mapGaugeRect);
        UnityEngine.GUI.DrawTexture(new Rect(0f, 0f, 256f, 256f), mapGaugeTX);
        if (gimbalOn) {
            UnityEngine.GUI.DrawTexture(new Rect(64f, 39f, 128f, 16f), airControlTX);
        }
        UnityEngine.GUI.color = healthColor;
        UnityEngine.GUI.DrawTexture(new Rect(64f, 200f, 128f, 16f), healthTX);
        UnityEngine.GUI.color = baseColor;
        if (UnityEngine.GUI.Button(new Rect(23f, 211f, 44f, 22f), "MENU", "MenuB")) {
            RaceManager.instance.RacePauseClick();
        }
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.BeginGroup(boostGaugeRect);
        // The bar is drawn before the gauge texture so the texture overlays it; its width is
        // boostBarL pixels.
        UnityEngine.GUI.Label(new Rect(15f, 15f, boostBarL, 13f), string.Empty, "BoostBar");
        UnityEngine.GUI.DrawTexture(new Rect(0f, 0f, 256f, 64f), boostGaugeTX);
        // Each group clips the same 128 px strip to 12 px per marker. With 5 markers in total and
        // 2 reached, the plain strip shows 60 px and the reached strip 24 px on top.
        UnityEngine.GUI.BeginGroup(new Rect(100f, 37f, pmTotalW, 16f));
        UnityEngine.GUI.Label(new Rect(0f, 0f, 128f, 16f), proMarkerTXn, "Empty");
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.BeginGroup(new Rect(100f, 37f, pmCurrentW, 16f));
        UnityEngine.GUI.Label(new Rect(0f, 0f, 128f, 16f), proMarkerTXo, "Empty");
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();
    }

    public virtual void Update()
    {
        if (running) {
            // Example: 87.4 km/h shows as "087", and a boost of 0.5 gives a 100 px bar.
            carKPM = carScript.kmPerH.ToString("000");
            boostBarL = ((int)(200f * boostScript.boost));
            gimbalOn = carScript.highAir;
        }
    }

    public virtual void TotalMarkers(int pmTotal)
    {
        pmTotalW = (pmTotal * 12);
    }

    public virtual void CurrentMarkers(int pmCurrent)
    {
        pmCurrentW = (pmCurrent * 12);
    }

    public virtual void SetHealth(float health)
    {
        if (health >= 70f) {
            // At 70 or more only red changes: 100 gives 0.8 and 140 gives 0. Below 70, red is full
            // and green scales down, so 25 gives 0.5. Green keeps its last value when health rises
            // back.
            healthColor.r = ((140f - health) * 0.02f);
        }
        else {
            healthColor.r = 1f;
            healthColor.g = (health * 0.02f);
        }
    }

    public virtual void Main()
    {
    }
}
