/*
 * Runs the title screen's main menu. On wake it hides the logo and splash, lays out the button
 * areas and starts a staggered fade-in. OnGUI then draws five menu buttons and an update-notes
 * button. Every button except Play opens another panel and clears canClick, which disables the
 * whole menu until that panel sets it back. Play fades the menu, logo, splash and skid textures
 * out, then hands control to GameManager's mode select. When started full screen, it polls for
 * leaving full screen and then recomputes the layout for the menu and whichever panel is open.
 */
using System;
using UnityEngine;
[Serializable]
public class MainMenu : UnityEngine.MonoBehaviour
{
	public GUISkin mySkin;

	/// <summary>
	/// Feeds GUI.enabled on each OnGUI pass. It is cleared when a panel opens or Play is pressed,
	/// and set back to true by the panel being closed (UpdateNotes does so on Done).
	/// </summary>
	public bool canClick;

	public InstructionsN instructions;

	public GameOptionsN gameOptions;

	public Credits credits;

	public UpdateNotes uNotes;

	public Awards awards;

	public Texture2D cw;

	public bool shogunDisplay;

	public Texture2D shogunTX;

	/// <summary>
	/// Tint for the menu's immediate-mode GUI. Its alpha starts at 0 and is what FadeInMenu and
	/// FadeOutGUI animate.
	/// </summary>
	private Color guiColorU;

	public GUITexture title;

	public GUITexture splash;

	public GUITexture skidA;

	public GUITexture skidB;

	/// <summary>
	/// Set when MenuOn starts and cleared only after FadeOutGUI finishes; OnGUI draws nothing while
	/// it is false.
	/// </summary>
	public bool menuVis;

	public bool buttonVis;

	public Rect menuRect;

	private Rect fsRect;

	public MainMenu()
	{
		canClick = true;
		guiColorU = new Color(1f, 1f, 1f, 0);
	}

	public virtual void Awake()
	{
		// Logo and splash start fully transparent so MenuOn's fades begin from nothing.
		Color titleColor = title.color;
		titleColor.a = 0f;
		title.color = titleColor;
		Color splashColor = splash.color;
		splashColor.a = 0f;
		splash.color = splashColor;
		shogunDisplay = GameManager.instance.shogun;
		GameManager.instance.DisplayPrefs(true);
		SetRects();
		// Example: a 768 pixel tall screen gives insetHeight 384 and halfInset 192, so each skid
		// covers (-128, -192, 256, 384), which is half the screen tall and centred on its texture
		// position. The escape poll is only started when the game begins full screen.
		if (Screen.fullScreen)
		{
			int insetHeight = checked(Screen.height/2);
			int halfInset = insetHeight/2;
			skidA.pixelInset = new Rect(-128f, checked(0 - halfInset), 256f, insetHeight);
			skidB.pixelInset = new Rect(-128f, checked(0 - halfInset), 256f, insetHeight);
			StartCoroutine_Auto(EscapeCheck());
		}
	}

	/// <summary>
	/// Centres the 386 wide menu horizontally (193 is half of it) and places it 140 pixels below
	/// the vertical centre; for 1024x768 that gives x 319, y 524. Unlike ReSetRects, it also starts
	/// the fade-in, so it belongs to first setup only.
	/// </summary>
	public virtual void SetRects()
	{
		menuRect = new Rect(checked(Screen.width/2 - 193), checked(Screen.height/2 + 140), 386f, 120f);
		fsRect = new Rect(5f, checked(Screen.height - 78), 150f, 50f);
		StartCoroutine_Auto(MenuOn());
	}

	public virtual System.Collections.IEnumerator EscapeCheck()
	{
		bool checkOn = true;
		while (checkOn)
		{
			if (!Screen.fullScreen)
			{
				UpdateRes();
				checkOn = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Repeats the size-dependent layout after a resolution change. While canClick is false a panel
	/// may be open, so the first of instructions, options, credits and awards whose menuVis is set
	/// gets its own ReSetRects, and the checks stop at that first match.
	/// </summary>
	public virtual void UpdateRes()
	{
		ReSetRects();
		int insetHeight = checked(Screen.height/2);
		int halfInset = insetHeight/2;
		skidA.pixelInset = new Rect(-128f, checked(0 - halfInset), 256f, insetHeight);
		skidB.pixelInset = new Rect(-128f, checked(0 - halfInset), 256f, insetHeight);
		if (!canClick)
		{
			if (instructions.menuVis)
			{
				instructions.ReSetRects();
				return;
			}
			if (gameOptions.menuVis)
			{
				gameOptions.ReSetRects();
				return;
			}
			if (credits.menuVis)
			{
				credits.ReSetRects();
				return;
			}
			if (awards.menuVis)
			{
				awards.ReSetRects();
				return;
			}
		}
	}

	public virtual void ReSetRects()
	{
		menuRect = new Rect(checked(Screen.width/2 - 193), checked(Screen.height/2 + 140), 386f, 120f);
		fsRect = new Rect(5f, checked(Screen.height - 78), 150f, 50f);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		// A depth of 10 draws this menu behind GUI with smaller depth, such as the update notes at
		// -1.
		GUI.depth = 10;
		GUI.enabled = canClick;
		if (menuVis)
		{
			GUI.BeginGroup(menuRect);
			// GUI.color is not reset afterwards, so the faded tint also applies to the
			// update-notes button, the cw texture and the shogun icons drawn later in this pass.
			GUI.color = guiColorU;
			if (GUI.Button(new Rect(60f, 14f, 76f, 42f), "Play", "hBrackets"))
			{
				// Play leaves canClick false; FadeOutGUI ends by opening mode select rather than
				// re-enabling the menu.
				canClick = false;
				MenuOff();
			}
			if (GUI.Button(new Rect(144f, 14f, 190f, 42f), "Instructions", "hBrackets"))
			{
				instructions.InitPanel();
				instructions.StartCoroutine_Auto(instructions.OpenStart(0.15f));
				canClick = false;
			}
			if (GUI.Button(new Rect(10f, 60f, 124f, 42f), "Options", "hBrackets"))
			{
				gameOptions.SetRects();
				gameOptions.StartCoroutine_Auto(gameOptions.OpenStart(0.15f));
				canClick = false;
			}
			if (GUI.Button(new Rect(144f, 60f, 110f, 42f), "Awards", "hBrackets"))
			{
				awards.InitPanel();
				awards.StartCoroutine_Auto(awards.OpenStart(0.15f));
				canClick = false;
			}
			if (GUI.Button(new Rect(264f, 60f, 112f, 42f), "Credits", "hBrackets"))
			{
				credits.SetRects();
				credits.StartCoroutine_Auto(credits.OpenStart(0.15f));
				canClick = false;
			}
			GUI.EndGroup();
			GUI.BeginGroup(fsRect);
			if (GUI.Button(new Rect(10f, 10f, 130f, 30f), "Update Notes", "Button"))
			{
				// Mirrors the Done button in UpdateNotes, which calls FadePaneOff and
				// PlayerData(true) and restores canClick.
				GameManager.instance.FadePaneTrans();
				uNotes.MenuOn();
				GameManager.instance.PlayerData(false);
				canClick = false;
			}
			GUI.EndGroup();
			GUI.DrawTexture(new Rect(15f, checked(Screen.height - 29), 256f, 16f), cw);
			if (shogunDisplay)
			{
				// Four 64 pixel icons, one inset near each screen corner, drawn with the same
				// faded tint.
				GUI.DrawTexture(new Rect(64f, 84f, 64f, 64f), shogunTX);
				GUI.DrawTexture(new Rect(64f, checked(Screen.height - 148), 64f, 64f), shogunTX);
				GUI.DrawTexture(new Rect(checked(Screen.width - 128), 84f, 64f, 64f), shogunTX);
				GUI.DrawTexture(new Rect(checked(Screen.width - 128), checked(Screen.height - 148), 64f, 64f), shogunTX);
			}
		}
		// Restores GUI.enabled so the disabled state does not outlast this pass.
		GUI.enabled = true;
	}

	public virtual System.Collections.IEnumerator MenuOn()
	{
		// Staggers three 0.4 second fades: the logo at 0 s, the splash at 0.2 s and the buttons at
		// 0.4 s, so everything is opaque about 0.8 s after the start.
		menuVis = true;
		StartCoroutine_Auto(FadeInLogo(0.4f));
		yield return new WaitForSeconds(0.2f);
		StartCoroutine_Auto(FadeInSplash(0.4f));
		yield return new WaitForSeconds(0.2f);
		StartCoroutine_Auto(FadeInMenu(0.4f));
	}

	public virtual void MenuOff()
	{
		GameManager.instance.PlaySFX(3);
		StartCoroutine_Auto(FadeOutGUI(0.3f));
	}

	public virtual System.Collections.IEnumerator FadeInLogo(float fadeTime)
	{
		// Lerps alpha by the elapsed fraction t/fadeTime once per frame. Because t can pass
		// fadeTime between frames, the final assignment pins alpha at exactly 1; the splash and
		// menu fades follow the same pattern.
		float t = 0;
		while (t < fadeTime)
		{
			Color titleColor = title.color;
			titleColor.a = Mathf.Lerp(0f, 1f, t/fadeTime);
			title.color = titleColor;
			yield return null;
			t += Time.deltaTime;
		}
		Color finalColor = title.color;
		finalColor.a = 1f;
		title.color = finalColor;
	}

	public virtual System.Collections.IEnumerator FadeInSplash(float fadeTime)
	{
		float t = 0;
		while (t < fadeTime)
		{
			Color splashColor = splash.color;
			splashColor.a = Mathf.Lerp(0f, 1f, t/fadeTime);
			splash.color = splashColor;
			yield return null;
			t += Time.deltaTime;
		}
		Color finalColor = splash.color;
		finalColor.a = 1f;
		splash.color = finalColor;
	}

	public virtual System.Collections.IEnumerator FadeInMenu(float fadeTime)
	{
		float t = 0;
		while (t < fadeTime)
		{
			checked
			{
				guiColorU.a = Mathf.Lerp(0f, 1f, t/fadeTime);
				yield return null;
				t += Time.deltaTime;
			}
		}
		guiColorU.a = 1f;
	}

	public virtual System.Collections.IEnumerator FadeOutGUI(float fadeTime)
	{
		// Fades the buttons, logo and splash from 1, and both skids from 0.5, down to 0 together
		// over fadeTime. It then pins them at 0 and hides the menu, and only after that starts
		// GameManager.OpenModeSelect, so mode select opens once the menu is gone.
		float t = 0;
		while (t < fadeTime)
		{
			guiColorU.a = Mathf.Lerp(1f, 0f, t/fadeTime);
			Color titleColor = title.color;
			titleColor.a = Mathf.Lerp(1f, 0f, t/fadeTime);
			title.color = titleColor;
			Color splashColor = splash.color;
			splashColor.a = Mathf.Lerp(1f, 0f, t/fadeTime);
			splash.color = splashColor;
			Color skidAColor = skidA.color;
			skidAColor.a = Mathf.Lerp(0.5f, 0f, t/fadeTime);
			skidA.color = skidAColor;
			Color skidBColor = skidB.color;
			skidBColor.a = Mathf.Lerp(0.5f, 0f, t/fadeTime);
			skidB.color = skidBColor;
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a = 0;
		Color finalTitle = title.color;
		finalTitle.a = 0f;
		title.color = finalTitle;
		Color finalSplash = splash.color;
		finalSplash.a = 0f;
		splash.color = finalSplash;
		Color finalSkidA = skidA.color;
		finalSkidA.a = 0f;
		skidA.color = finalSkidA;
		Color finalSkidB = skidB.color;
		finalSkidB.a = 0f;
		skidB.color = finalSkidB;
		menuVis = false;
		GameManager.instance.StartCoroutine_Auto(GameManager.instance.OpenModeSelect());
	}

	public virtual void Main()
	{
	}
}
