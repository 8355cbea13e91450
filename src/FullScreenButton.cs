/*
 * Shows a Fullscreen button while the game runs windowed. Clicking it dims the screen, opens the
 * ConfirmFS panel and blocks further clicks. The panel's reply comes back to CancelFS or
 * FullScreen, which re-enable clicking. FullScreen then switches mode, restarts the menu's escape
 * watch and refreshes the resolution.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FullScreenButton : MonoBehaviour 
{
	public GUISkin mySkin;
	
	public bool menuVis;
	public bool canClick = true;
	
	public ConfirmFS confirm;
	public MainMenu mm;
	
	private Rect fsRect;
	
	public virtual void Awake()
	{
		StartCoroutine_Auto(SetRects());
	}
	
	public virtual IEnumerator SetRects()
	{
		if (!Screen.fullScreen)
		{
			// Placed 78 px above the bottom edge; in fullscreen this never runs, so menuVis stays
			// false and the button is never drawn.
			fsRect = new Rect(5, Screen.height - 78, 120, 50);
			yield return new WaitForSeconds(0.5f);
			menuVis = true;
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 10;
		GUI.enabled = canClick;
		
		if (menuVis)
		{
			GUI.BeginGroup(fsRect);
			
			if (GUI.Button( new Rect(10,10,100,30), "Fullscreen", "Button" ))
			{
				GameManager.instance.FadePaneTrans();
				confirm.MenuOn();
				GameManager.instance.PlayerData(false);
				// Stays disabled until CancelFS or FullScreen sets it back.
				canClick = false;
			}
			
			GUI.EndGroup();
		}
		GUI.enabled = true;
	}
	
	public virtual void CancelFS()
	{
		canClick = true;
		GameManager.instance.PlayerData(true);
	}
	
	public virtual IEnumerator FullScreen()
	{
		canClick = true;
		menuVis = false;
		Screen.SetResolution(9000, 9000, true);
		// Waits one frame so the mode change can take effect before the watch and resolution
		// update run.
		yield return null;
		mm.StartCoroutine_Auto(mm.EscapeCheck());
		mm.UpdateRes();
		GameManager.instance.FadePaneOff();
		GameManager.instance.PlayerData(true);
	}
}
