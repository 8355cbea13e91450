/*
 * Shows the pause menu for the interceptor challenge, driven by the Pause button in Update and
 * drawn by OnGUI while menuVis is true. PauseOn raises the menu and, for a manual pause, freezes
 * time and mutes audio; PauseOff undoes both and starts FadeOutGUI, whose end hides the menu and
 * can open the main menu. All fades run on the alpha of guiColorU, applied as GUI.color.
 */
using System.Collections;
using UnityEngine;

public class PauseInterceptor : MonoBehaviour
{
	public GUISkin skin;
	private Color guiColorU;
	public bool menuVis;
	public bool manualPause;
	
	public PauseInterceptor()
	{
		this.guiColorU = new Color(1, 1, 1, 0);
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
			else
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
			if (InterceptorManager.instance.purse > 0)
			{
				GUI.BeginGroup(new Rect(Screen.width / 2 - 85, Screen.height / 2 - 55, 170, 110), string.Empty, "BoxNoBracket");
				if (GUI.Button(new Rect(10, 10, 150, 40), "Resume", "PlayButton"))
				{
					this.PauseOff(true, false);
				}
				if (GUI.Button(new Rect(10, 60, 150, 40), "Cash Out", "PlayButton"))
				{
					InterceptorManager.instance.StopChallenge();
					// Passing false for noGUI skips both pane fade calls after StopChallenge.
					this.PauseOff(false, false);
				}
				GUI.EndGroup();
			}
			else
			{
				GUI.BeginGroup(new Rect(Screen.width / 2 - 85, Screen.height / 2 - 80, 170, 160), string.Empty, "BoxNoBracket");
				if (GUI.Button(new Rect(10, 10, 150, 40), "Resume", "PlayButton"))
				{
					this.PauseOff(true, false);
				}
				if (GUI.Button(new Rect(10, 60, 150, 40), "Restart", "PlayButton"))
				{
					GameManager.instance.PlayMainMusic(false);
					InterceptorManager.instance.ResetChallenge();
					// With cycle true the pane fades to black rather than being cleared.
					this.PauseOff(true, true);
				}
				if (GUI.Button(new Rect(10, 110, 150, 40), "Main Menu", "PlayButton"))
				{
					InterceptorManager.instance.CleanUpCars();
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
	}
	
	public virtual IEnumerator PauseOn()
	{
		this.menuVis = true;
		GameManager.instance.StartCoroutine_Auto(GameManager.instance.FadePaneOn());
		InterceptorManager.instance.AllTextOff();
		this.StartCoroutine_Auto(this.FadeInGUI(0.25f));
		yield return new WaitForSeconds(0.27f);
		if (this.manualPause)
		{
			AudioListener.volume = 0;
			Time.timeScale = 1 - Time.timeScale;
		}
	}
	
	public virtual void PauseOff(bool noGUI, bool cycle)
	{
		// Restoring the scale first matters: with it at 0, Time.deltaTime is 0 and FadeOutGUI
		// would never advance.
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
			}
		}
		if (StatusManager.instance.pMute == 0)
		{
			AudioListener.volume = 1;
		}
		this.manualPause = false;
		this.StartCoroutine_Auto(this.FadeOutGUI(0.3f, false));
	}
	
	public virtual IEnumerator FadeInGUI(float fadeTime)
	{
		float t = 0;
		while (t < fadeTime)
		{
			// Alpha follows elapsed time: at 0.1 s of a 0.25 s fade it is 0.4.
			this.guiColorU.a = Mathf.Lerp(0, 1, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		// The loop exits before writing its last value, so alpha is set to exactly 1 here.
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
		// Cleared only after the fade, so OnGUI keeps drawing the menu as it fades out.
		this.menuVis = false;
		if (mMenu)
		{
			// Started on GameManager, so the menu opening runs on that object rather than on this
			// component.
			GameManager.instance.StartCoroutine_Auto(GameManager.instance.OpenMenu());
		}
	}
}
