/*
 * Shows a fading fullscreen confirmation panel and reports the choice upward. MenuOn makes the
 * panel visible and fades its alpha in. Cancel sends "CancelFS" and Confirm sends "FullScreen"
 * through SendMessageUpwards, which matches FullScreenButton's handlers of those names. Both
 * buttons then call MenuOff, which plays a sound and fades the panel out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ConfirmFS : MonoBehaviour 
{
	/// <summary>
	/// Alpha starts at 0, so the panel is invisible until FadeInGUI raises it.
	/// </summary>
	private Color guiColorU = new Color(1, 1, 1, 0);
	public GUISkin mySkin;
	
	public Rect confirmR = new Rect(0, 0, 0, 0);
	
	public bool  menuVis;
	
	public virtual void Awake()
	{
		SetRects();
	}
	
	public virtual void SetRects()
	{
		// Fixed pixel position and size that do not scale with the screen.
		confirmR = new Rect(250, 230, 280, 140);
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = -1;
		
		if (menuVis)
		{
			GUI.color = guiColorU;
			
			// Button rectangles below are relative to this group's top-left corner.
			GUI.BeginGroup(confirmR, string.Empty , "Panel");
			
			GUI.Label(new Rect(5, 7, 270, 83), "Fullscreen is beta. If you have any issues please PM me with details. You may need to adjust graphic settings in options menu for best performance. Fullscreen will not work with Internet Explorer version 8 or higher.", "NoteText");

			if (GUI.Button( new Rect(40,100,80,30), "Cancel", "Button" ))
			{
				GameManager.instance.FadePaneOff();
				SendMessageUpwards("CancelFS");
				// menuVis only clears when FadeOutGUI ends, so the panel stays drawn and clickable
				// during the 0.3 s fade.
				MenuOff();
			}
			
			if (GUI.Button( new Rect(160,100,80,30), "Confirm", "Button" ))
			{
				SendMessageUpwards("FullScreen");
				MenuOff();
			}

			 GUI.EndGroup();
		}
	}
	
	public virtual void MenuOn()
	{
		menuVis = true;
		StartCoroutine_Auto(FadeInGUI(0.5f));
	}
	
	public virtual void MenuOff()
	{
		GameManager.instance.PlaySFX(3);
		StartCoroutine_Auto(FadeOutGUI(0.3f));
	}
	
	public virtual IEnumerator FadeInGUI( float fadeTime  )
	{
		float t = 0;
		while (t < fadeTime)
		{
			// Alpha follows t/fadeTime on scaled time; for example, with fadeTime 0.5 and t 0.25
			// it is 0.5.
			guiColorU.a = Mathf.Lerp(0, 1, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a = 1;
	}
	
	public virtual IEnumerator FadeOutGUI( float fadeTime  )
	{
		float t = 0;
		while (t < fadeTime)
		{
			guiColorU.a = Mathf.Lerp(1, 0, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a = 0;
		menuVis = false;
	}
}
