/*
 * Draws a speed needle texture rotated about a pivot near the bottom-right corner. The angle is
 * derived each frame from the car script that Init attaches.
 */
using System;
using UnityEngine;

[Serializable]
public class NeedleKPM2 : MonoBehaviour
{
    public GUISkin mySkin;

    public CarP carScript;

    public float carKPM;

    public Rect kpmDialRect;

    public Vector2 kpmDialPivot;

    public Texture2D kpmDialTex;

    public NeedleKPM2()
    {
        carKPM = 50f;
    }

    public virtual void Awake()
    {
        // The pivot lies 16 px right of and 24 px below the dial's top-left corner, whatever the
        // screen size.
        kpmDialRect = new Rect((UnityEngine.Screen.width - 124f), (UnityEngine.Screen.height - 132f), kpmDialTex.width, kpmDialTex.height);
        kpmDialPivot = new Vector2((UnityEngine.Screen.width - 108f), (UnityEngine.Screen.height - 108f));
    }

    public virtual void ReSetRects()
    {
        kpmDialRect = new Rect((UnityEngine.Screen.width - 124f), (UnityEngine.Screen.height - 132f), kpmDialTex.width, kpmDialTex.height);
        kpmDialPivot = new Vector2((UnityEngine.Screen.width - 108f), (UnityEngine.Screen.height - 108f));
    }

    public virtual void Init(GameObject pCar)
    {
        carScript = ((CarP)pCar.GetComponent(typeof(CarP)));
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = mySkin;
        UnityEngine.GUI.depth = 1;
        // Rotates the GUI matrix, so the following label is drawn turned by carKPM degrees. Depth
        // 1 draws it above HUD layers with higher depths.
        UnityEngine.GUIUtility.RotateAroundPivot(carKPM, kpmDialPivot);
        UnityEngine.GUI.Label(kpmDialRect, kpmDialTex, "texture");
    }

    public virtual void Update()
    {
        // Example: 100 km/h gives 117 degrees; standing still gives 50.
        carKPM = ((carScript.kmPerH * 0.67f) + 50f);
    }

    public virtual void Main()
    {
    }
}
