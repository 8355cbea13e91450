/*
 * Draws the speed gauge's background on the lowest GUI layer, depth 4, so the other HUD parts draw
 * over it.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerHUDbk : MonoBehaviour
{
    public GUISkin mySkin;

    public Texture2D speedGaugeBkTX;

    public Rect speedGaugeBkRect;

    public PlayerHUDbk()
    {
    }

    public virtual void Awake()
    {
        // Uses the same anchor as PlayerHUD's speed gauge. The 128 px texture is drawn at 64, 64,
        // which centres it in the 256 px area.
        speedGaugeBkRect = new Rect((UnityEngine.Screen.width - 236f), (UnityEngine.Screen.height - 236f), 256f, 256f);
    }

    public virtual void ReSetRects()
    {
        speedGaugeBkRect = new Rect((UnityEngine.Screen.width - 236f), (UnityEngine.Screen.height - 236f), 256f, 256f);
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = mySkin;
        UnityEngine.GUI.depth = 4;
        UnityEngine.GUI.BeginGroup(speedGaugeBkRect);
        UnityEngine.GUI.DrawTexture(new Rect(64f, 64f, 128f, 128f), speedGaugeBkTX);
        UnityEngine.GUI.EndGroup();
    }

    public virtual void Main()
    {
    }
}
