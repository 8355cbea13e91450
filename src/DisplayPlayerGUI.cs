/*
 * Draws a HUD with the player's name at the top left, bank at the top right and score at the
 * bottom right. OnGUI shows only cached copies, so these figures change only when UpdateStats
 * copies them from StatusManager.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class DisplayPlayerGUI : MonoBehaviour
{
    public GUISkin mySkin;
    public string dName = string.Empty;
    public int dBank;
    public int dScore;

    public void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.depth = -1;

        GUI.Label(new Rect(20f, 10f, 400f, 30f), dName, "BasicText");
        GUI.Label(new Rect(Screen.width - 200, 10f, 180f, 30f), new StringBuilder().Append("$").Append(dBank).ToString(),
            "TextR");
        GUI.Label(new Rect(Screen.width - 200, Screen.height - 40, 180f, 30f), dScore.ToString(), "TextR");
    }

    public void UpdateStats()
    {
        // When GameManager's shogun flag is set, the name gets a "SHOGUN" prefix.
        if (GameManager.instance.shogun)
            dName = new StringBuilder().Append("SHOGUN   ").Append(StatusManager.instance.pName).ToString();
        else
            dName = StatusManager.instance.pName;
        dBank = StatusManager.instance.pBank;
        dScore = StatusManager.instance.pScore;
    }

    public void Main()
    {
    }
}
