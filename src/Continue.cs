/*
 * Draws a centred Continue button once Init sets menuVis, then hands resuming to the linked
 * FullScreenCheck and disables itself.
 */
using UnityEngine;

[System.Serializable]
public class Continue : MonoBehaviour 
{
	public GUISkin mySkin;
	
	public bool menuVis;
	
	public FullScreenCheck         checker;
	
	public virtual void Init()
	{
		menuVis = true;
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = -1;
		
		if (menuVis)
		{
			GUI.BeginGroup(new Rect(Screen.width / 2 - 60, Screen.height / 2 - 25, 120, 50), string.Empty , "Panel");

			if (GUI.Button( new Rect(10,10,100,30), "Continue", "Button" ))
			{
				menuVis = false;
				// The coroutine runs on checker, so it keeps going after this component disables
				// itself.
				checker.StartCoroutine_Auto(checker.EscPause(false));
				enabled = false;
			}
			
			GUI.EndGroup();
		}
	}
}
