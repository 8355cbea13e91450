/*
 * Runs the hot dog challenge's pause menu: the Pause button opens it through PauseOn or closes it
 * through PauseOff, and OnGUI draws it while menuVis is true. Fades animate the alpha of
 * guiColorU, which OnGUI applies as GUI.color, and menuVis is cleared only when FadeOutGUI ends,
 * so the buttons stay live during the fade. Only a pause the player asked for, flagged by
 * manualPause, freezes time and mutes audio.
 */
using System.Collections;
using UnityEngine;

public class PauseHotDog : MonoBehaviour
{
	public GUISkin skin;
	private Color guiColorU;
	public bool menuVis;
	public bool manualPause;
	
	public PauseHotDog()
	{
		// Alpha starts at 0 so the menu is invisible until FadeInGUI raises it.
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
			// With money in the purse the player may only resume or cash out; with an empty purse
			// a taller box offers restart and main menu instead.
			if (HotDogManager.instance.purse > 0)
			{
				// Centring subtracts half the box size: 170 by 110 gives offsets 85 and 55.
				GUI.BeginGroup(new Rect(Screen.width / 2 - 85, Screen.height / 2 - 55, 170, 110), string.Empty, "BoxNoBracket");
				if (GUI.Button(new Rect(10, 10, 150, 40), "Resume", "PlayButton"))
				{
					this.PauseOff(true, false);
				}
				if (GUI.Button(new Rect(10, 60, 150, 40), "Cash Out", "PlayButton"))
				{
					HotDogManager.instance.StopChallenge();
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
					HotDogManager.instance.ResetChallenge();
					this.PauseOff(true, true);
				}
				if (GUI.Button(new Rect(10, 110, 150, 40), "Main Menu", "PlayButton"))
				{
					HotDogManager.instance.CleanUpCar();
					// Time is restored only when this menu froze it; with the scale left at 0,
					// deltaTime would stay 0 and FadeOutGUI below would never finish.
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
		HotDogManager.instance.AllTextOff();
		this.StartCoroutine_Auto(this.FadeInGUI(0.25f));
		// Waiting 0.27 s lets the 0.25 s fade-in finish while time still runs, since both the wait
		// and the fade use scaled time.
		yield return new WaitForSeconds(0.27f);
		if (this.manualPause)
		{
			AudioListener.volume = 0;
			// Flips the scale between 1 and 0: from the usual 1 this gives 0, freezing the game.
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
			}
		}
		if (StatusManager.instance.pMute == 0)
		{
			AudioListener.volume = 1;
		}
		this.manualPause = false;
		GameManager.instance.PlaySFX(3);
		this.StartCoroutine_Auto(this.FadeOutGUI(0.3f, false));
	}
	
	public virtual IEnumerator FadeInGUI(float fadeTime)
	{
		float t = 0;
		while (t < fadeTime)
		{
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
