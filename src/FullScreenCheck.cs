/*
 * Watches for leaving fullscreen and then pauses the game behind a Continue overlay. EscapeCheck
 * polls Screen.fullScreen, and on exit shows the overlay and sets timeScale to 0. Continue calls
 * SetRes, which refreshes GameManager and the manager for the cached mode. SetRes then resumes
 * through EscPause(false). Mode 0 goes to RaceManager, 1 to HotDogManager, 2 to
 * InterceptorManager, and any other value to FreeRoamManager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FullScreenCheck : MonoBehaviour 
{
	private int currentMode;
	
	public GUISkin mySkin;

	public bool menuVis;
	
	public Texture2D fadeTX;
	
	public virtual void Start()
	{
		// The mode is read once here, so later changes to gameMode do not affect this component.
		currentMode = GameManager.instance.gameMode;
		if (Screen.fullScreen)
			StartCoroutine_Auto(EscapeCheck());
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = -1;

		if (menuVis)
		{
			GUI.DrawTexture(
				new Rect(0,0,Screen.width, Screen.height),
				fadeTX,
				ScaleMode.ScaleAndCrop
				);
				
			GUI.BeginGroup(new Rect(Screen.width / 2 - 60, Screen.height / 2 - 25, 120, 50), string.Empty , "Panel");

			if (GUI.Button( new Rect(10,10,100,30), "Continue", "Button" ))
			{
				menuVis = false;
				SetRes();
			}
			
			GUI.EndGroup();
		}
	}
	
	public virtual IEnumerator EscapeCheck()
	{
		bool checkOn = true;
		// Polls every 0.1 s and stops after the first exit from fullscreen, so one run pauses only
		// once.
		while (checkOn)
		{
			if (!Screen.fullScreen)
			{
				checkOn = false;
				menuVis = true;
				Time.timeScale = 0;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public virtual void SetRes()
	{
		GameManager.instance.SetRes();
		if (GameManager.instance.carRunning)
		{
			if (currentMode == 0)
			{
				RaceManager.instance.SetRes();
				RaceManager.instance.noReset = true;
				RaceManager.instance.AllTextOff();
			}
			else if (currentMode == 1)
			{
				HotDogManager.instance.SetRes();
				HotDogManager.instance.AllTextOff();
			}
			else if (currentMode == 2)
			{
				InterceptorManager.instance.SetRes();
				InterceptorManager.instance.AllTextOff();	
			}
			else
			{
				FreeRoamManager.instance.SetRes();
				FreeRoamManager.instance.AllTextOff();
			}
		}
		else
		{
			if (currentMode == 0)
				RaceManager.instance.SetRes();
			else if (currentMode == 1)
				HotDogManager.instance.SetRes();
			else if (currentMode == 2)
				InterceptorManager.instance.SetRes();
			else
				FreeRoamManager.instance.SetRes();	
		}
		StartCoroutine_Auto(EscPause(false));
	}
	
	public virtual IEnumerator EscPause(bool pauseOn)
	{
		// The true branch only refreshes resolution and text and never changes timeScale.
		if (pauseOn == true)
		{
			if (Time.timeScale == 1 && GameManager.instance.carRunning)
			{
				if (currentMode == 0)
				{
					RaceManager.instance.SetRes();
					RaceManager.instance.noReset = true;
					RaceManager.instance.AllTextOff();
				}
				else if (currentMode == 1)
				{
					HotDogManager.instance.SetRes();
					HotDogManager.instance.AllTextOff();
				}
				else if (currentMode == 2)
				{
					InterceptorManager.instance.SetRes();
					InterceptorManager.instance.AllTextOff();	
				}
				else
				{
					FreeRoamManager.instance.SetRes();
					FreeRoamManager.instance.AllTextOff();
				}
			}
			else
			{
				if (currentMode == 0)
					RaceManager.instance.SetRes();
				else if (currentMode == 1)
					HotDogManager.instance.SetRes();
				else if (currentMode == 2)
					InterceptorManager.instance.SetRes();
				else
					FreeRoamManager.instance.SetRes();	
			}
		}
		else
		{
			if (currentMode == 0)
			{
				// Races resume through a new countdown, so timeScale is not restored here.
				RaceManager.instance.NewCountDown();
				GameManager.instance.FadePaneOff();
			}
			else
			{
				GameManager.instance.FadePaneOff();	
				// Time is still stopped here, so the 0.2 s are counted on real time.
				float resumeAt = Time.realtimeSinceStartup + 0.2f;
				while (Time.realtimeSinceStartup < resumeAt)
					yield return null;
				Time.timeScale = 1;
			}
		}
	}
}
