/*
 * Draws an engine-speed needle the same way as the speed needle. A texture is rotated about a
 * fixed bottom-right pivot by an angle taken each frame from the attached car script.
 */
using System;
using UnityEngine;

[Serializable]
public class NeedleRPM2 : MonoBehaviour
{
    public GUISkin mySkin;

    public CarP carScript;

    public float carRPM;

    public Rect rpmDialRect;

    public Vector2 rpmDialPivot;

    public Texture2D rpmDialTex;

    public NeedleRPM2()
    {
        carRPM = 50f;
    }

    public virtual void Awake()
    {
        rpmDialRect = new Rect((UnityEngine.Screen.width - 124f), (UnityEngine.Screen.height - 132f), rpmDialTex.width, rpmDialTex.height);
        rpmDialPivot = new Vector2((UnityEngine.Screen.width - 108f), (UnityEngine.Screen.height - 108f));
    }

    public virtual void ReSetRects()
    {
        rpmDialRect = new Rect((UnityEngine.Screen.width - 124f), (UnityEngine.Screen.height - 132f), rpmDialTex.width, rpmDialTex.height);
        rpmDialPivot = new Vector2((UnityEngine.Screen.width - 108f), (UnityEngine.Screen.height - 108f));
    }

    public virtual void Init(GameObject pCar)
    {
        carScript = ((CarP)pCar.GetComponent(typeof(CarP)));
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = mySkin;
        // Depth 3 draws it beneath the speed needle and the HUD but above the gauge background at
        // depth 4.
        UnityEngine.GUI.depth = 3;
        UnityEngine.GUIUtility.RotateAroundPivot(carRPM, rpmDialPivot);
        UnityEngine.GUI.Label(rpmDialRect, rpmDialTex, "texture");
    }

    public virtual void Update()
    {
        // Example: 3000 rpm gives 130 degrees; 0 rpm gives 40.
        carRPM = ((carScript.engineRPM * 0.03f) + 40f);
    }

    public virtual void Main()
    {
    }
}
