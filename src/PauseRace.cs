/*
 * Runs the race pause menu, with Resume, a paid or free Restart, Choose Track and Main Menu.
 * PauseOn shows it, sets noReset on RaceManager and builds the restart label from the current
 * buy-in; PauseOff restores time and audio, picks the pane fade from its flags and fades the menu
 * out. When resumeButton is false, neither the Resume button nor the Pause key can close the menu.
 */
using System.Collections;
using UnityEngine;

public class PauseRace : MonoBehaviour
{
	public GUISkin skin;
	private Color guiColorU;
	public bool menuVis;
	public bool manualPause;
	
	/// <summary>
	/// PauseOff sets this back to true each time it runs.
	/// </summary>
	public bool resumeButton;
	
	public string restartString;
	
	public PauseRace()
	{
		this.guiColorU = new Color(1, 1, 1, 0);
		this.resumeButton = true;
		this.restartString = string.Empty;
	}
	
	public virtual void Start()
	{
		Time.timeScale = 1;
	}
	
	public virtual void Update()
	{
		if (Input.GetButtonDown("Pause"))
		{
			if (!this.menuVis)
			{
				this.manualPause = true;
				this.StartCoroutine_Auto(this.PauseOn());
			}
			else if (this.resumeButton)
			{
				this.PauseOff(true, false);
			}
		}
	}
	
	public virtual void OnGUI()
	{
		if (this.menuVis)
		{
			GUI.skin = this.skin;
			GUI.color = this.guiColorU;
			GUI.depth = -1;
			GUI.BeginGroup(new Rect(Screen.width / 2 - 85, Screen.height / 2 - 105, 170, 210), string.Empty, "BoxNoBracket");
			// With GUI.enabled false, Resume is drawn greyed and ignores clicks; it is set back to
			// true right after so the other buttons stay usable.
			GUI.enabled = this.resumeButton;
			if (GUI.Button(new Rect(10, 10, 150, 40), "Resume", "PlayButton"))
			{
				this.PauseOff(true, false);
			}
			GUI.enabled = true;
			if (GUI.Button(new Rect(10, 60, 150, 40), this.restartString, "PlayButton"))
			{
				// The bank must be strictly greater than the buy-in, so a bank equal to it is
				// refused with a sound; a free restart is never refused.
				if (StatusManager.instance.pBank > GameManager.instance.restartBuyIn || GameManager.instance.restartBuyIn == 0)
				{
					// With a buy-in of 500 and a bank of 600, the bank drops to 100.
					StatusManager.instance.pBank -= GameManager.instance.restartBuyIn;
					GameManager.instance.UpdatePlayerData(true, 0);
					if (this.manualPause)
					{
						GameManager.instance.PlayMainMusic(false);
					}
					RaceManager.instance.ResetRace();
					this.PauseOff(true, true);
				}
				else
				{
					GameManager.instance.PlaySFX(4);
				}
			}
			if (GUI.Button(new Rect(10, 110, 150, 40), "Choose Track", "PlayButton"))
			{
				RaceManager.instance.NewRace();
				this.PauseOff(false, false);
			}
			if (GUI.Button(new Rect(10, 160, 150, 40), "Main Menu", "PlayButton"))
			{
				RaceManager.instance.CleanUpCars();
				if (this.manualPause)
				{
					GameManager.instance.PlayMainMusic(false);
					Time.timeScale = 1;
					if (StatusManager.instance.pMute == 0)
					{
						AudioListener.volume = 1;
					}
				}
				GameManager.instance.FadePaneBlack(true);
				this.StartCoroutine_Auto(this.FadeOutGUI(0.3f, true));
			}
			GUI.EndGroup();
		}
	}
	
	public virtual IEnumerator PauseOn()
	{
		this.menuVis = true;
		// Stays true until a plain resume clears it in PauseOff; restart, Choose Track and Main
		// Menu leave it set.
		RaceManager.instance.noReset = true;
		GameManager.instance.StartCoroutine_Auto(GameManager.instance.FadePaneOn());
		RaceManager.instance.AllTextOff();
		if (GameManager.instance.restartBuyIn == 0)
		{
			this.restartString = "Restart (free)";
		}
		else
		{
			// A buy-in of 500 gives the label Restart ($500).
			this.restartString = "Restart ($" + GameManager.instance.restartBuyIn + ")";
		}
		this.StartCoroutine_Auto(this.FadeInGUI(0.25f));
		yield return new WaitForSeconds(0.27f);
		if (this.manualPause)
		{
			AudioListener.volume = 0;
			// From the normal scale of 1 this yields 0, freezing play until PauseOff sets it back
			// to 1.
			Time.timeScale = 1 - Time.timeScale;
		}
	}
	
	public virtual void PauseOff(bool noGUI, bool cycle)
	{
		Time.timeScale = 1;
		if (noGUI)
		{
			if (cycle)
			{
				GameManager.instance.FadePaneBlack(true);
			}
			else
			{
				GameManager.instance.FadePaneOff();
				RaceManager.instance.noReset = false;
			}
		}
		else
		{
			// Choose Track passes noGUI false, which fades the pane black with false instead of
			// clearing it.
			GameManager.instance.FadePaneBlack(false);
		}
		if (StatusManager.instance.pMute == 0)
		{
			AudioListener.volume = 1;
		}
		this.manualPause = false;
		this.resumeButton = true;
		GameManager.instance.PlaySFX(3);
		this.StartCoroutine_Auto(this.FadeOutGUI(0.3f, false));
	}
	
	public virtual IEnumerator FadeInGUI(float fadeTime)
	{
		float t = 0;
		while (t < fadeTime)
		{
			// At 0.05 s of a 0.25 s fade the alpha is 0.2.
			this.guiColorU.a = Mathf.Lerp(0, 1, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		this.guiColorU.a = 1;
	}
	
	public virtual IEnumerator FadeOutGUI(float fadeTime, bool mMenu)
	{
		float t = 0;
		while (t < fadeTime)
		{
			this.guiColorU.a = Mathf.Lerp(1, 0, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		this.guiColorU.a = 0;
		this.menuVis = false;
		if (mMenu)
		{
			GameManager.instance.StartCoroutine_Auto(GameManager.instance.OpenMenu());
		}
	}
}
