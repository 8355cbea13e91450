/*
 * Shows a fixed page of release notes over the main menu, faded in by MenuOn and out by the Done
 * button. MainMenu's Update Notes button dims the scene, calls MenuOn and disables the menu. Done
 * reverses each of those steps and fades this page out, clearing menuVis once the fade ends. The
 * text is laid out in four fixed columns around the screen centre, with the Done button below
 * them.
 */
using System;
using UnityEngine;
[Serializable]
public class UpdateNotes : UnityEngine.MonoBehaviour
{
	public GUISkin mySkin;

	/// <summary>
	/// Alpha starts at 0. OnGUI applies it to the Done button and every column, so the whole page
	/// fades as one.
	/// </summary>
	private Color guiColorU;

	public Rect updateR;

	public bool menuVis;

	/// <summary>
	/// The menu whose canClick this panel restores on Done.
	/// </summary>
	public MainMenu mm;

	public UpdateNotes()
	{
		guiColorU = new Color(1f, 1f, 1f, 0);
		updateR = new Rect(0, 0, 0, 0);
	}

	public virtual void Awake()
	{
		SetRects();
	}

	public virtual void SetRects()
	{
		updateR = new Rect(250f, 230f, 280f, 140f);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		// A depth of -1 is lower than the main menu's 10, so this page draws in front of it.
		GUI.depth = -1;
		if (menuVis)
		{
			GUI.color = guiColorU;
			// A 300 by 32 strip centred horizontally and 250 pixels below centre, which sits under
			// the bottom edge of the columns (centre + 235).
			GUI.BeginGroup(new Rect(checked(Screen.width/2 - 150), checked(Screen.height/2 + 250), 300f, 32f), string.Empty, "Empty");
			// Done undoes what MainMenu's Update Notes button did: FadePaneOff pairs with
			// FadePaneTrans, and PlayerData(true) with PlayerData(false). canClick is restored so
			// the menu accepts clicks while this page fades out.
			if (GUI.Button(new Rect(110f, 3f, 80f, 26f), "Done", "ButtonXS"))
			{
				GameManager.instance.FadePaneOff();
				GameManager.instance.PlayerData(true);
				mm.canClick = true;
				MenuOff();
			}
			GUI.EndGroup();
			// Columns are 180 wide with left edges at centre -375, -185, +5 and +195. That 190
			// pixel step leaves 10 pixel gaps and spans 750 pixels centred on screen. Each column
			// is 495 tall, starting 260 above centre; on 1024x768 the first one starts at x 137, y
			// 124.
			GUILayout.BeginArea(new Rect(checked(Screen.width/2 - 375), checked(Screen.height/2 - 260), 180f, 495f));
			GUILayout.Label("Race Mode");
			GUILayout.Label("The AI has been adjusted for the first 3 tracks, they still start out ahead of you but as the race progresses it will be easier to build a lead if you're ahead and catch up if you're behind.", "Panel");
			GUILayout.Label("Removed reset limit in race mode (except for chicken style races).", "Panel");
			GUILayout.Label("You do not have to hit all stunt markers to get a marker bonus now, but if you do hit them all the marker bonus is doubled.", "Panel");
			GUILayout.Label("Fixed a bug where your car could be destroyed after crossing the finish line.", "Panel");
			GUILayout.Label("Fixed a bug when hitting reset before a normal race starts could show an incorrect message.", "Panel");
			GUILayout.Label("Adjusted car health a bit so your car doesn't blow up as quickly from enemy collisions.", "Panel");
			GUILayout.EndArea();
			GUILayout.BeginArea(new Rect(checked(Screen.width/2 - 185), checked(Screen.height/2 - 260), 180f, 495f));
			GUILayout.Label("MiniMap");
			GUILayout.Label("Map arrows more defined so they are somewhat easier to see.", "Panel");
			GUILayout.Label("Made health indicator brighter and labeled it 'Health'.", "Panel");
			GUILayout.Label("Removed reset count indicator (above minimap) and replaced with 'Air Control' indicator which lights up when you car switches to air control from gas-break control. This can make it easier to tell when the car is airborne but still low to the ground - if you have a fast computer switching on dynamic shadows (set Shadow Quality to 'Medium' or 'High' in the options menu) can also help.", "Panel");
			GUILayout.EndArea();
			GUILayout.BeginArea(new Rect(checked(Screen.width/2 + 5), checked(Screen.height/2 - 260), 180f, 495f));
			GUILayout.Label("General");
			GUILayout.Label("Lowered prices of Dominator, Wedge GT, speed & pickup upgrades.", "Panel");
			GUILayout.Label("Added note on how to preview and buy paint & rims in the car select menu.", "Panel");
			GUILayout.Label("Fixed paint buy button so it won't drain money if repeatedly hit on same color.", "Panel");
			GUILayout.Label("Fixed a bug where leaving hot dog or interceptor before winning anything, while also using the in-car camera would bork the rendering.", "Panel");
			GUILayout.Label("Fixed a bug in track select where changing options and tracks could sometimes show a zero difficulty.", "Panel");
			GUILayout.Label("Fixed a bug where starting a profile but not doing anything else would not save the player name when returning.", "Panel");
			GUILayout.EndArea();
			GUILayout.BeginArea(new Rect(checked(Screen.width/2 + 195), checked(Screen.height/2 - 260), 180f, 495f));
			GUILayout.Label("Points & Awards");
			GUILayout.Label("You now earn points for money earned, money spent on cars and car upgrades, and for the new awards / achievements detailed below. Points are displayed in the lower right corner of the main menu screen.", "Panel");
			GUILayout.Label("Added 30 in-game awards you can win to earn more points. For people who have been playing a while you will probably see an initial score as the game will account as best it can for what you have done so far and grant you the relevant awards and points - some things were not necessary to record to save data before so there may be a few things you've done that you will need to do over. You can access the awards list from the main menu.", "Panel");
			GUILayout.EndArea();
		}
	}

	public virtual void MenuOn()
	{
		// The page is drawn at once but at alpha 0, reaching full opacity after 0.5 seconds.
		menuVis = true;
		StartCoroutine_Auto(FadeInGUI(0.5f));
	}

	public virtual void MenuOff()
	{
		GameManager.instance.PlaySFX(3);
		StartCoroutine_Auto(FadeOutGUI(0.3f));
	}

	public virtual System.Collections.IEnumerator FadeInGUI(float fadeTime)
	{
		// Uses the same per-frame lerp as the menu fades. The last assignment pins alpha at 1,
		// since t usually overshoots fadeTime.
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
		// menuVis is cleared only after the 0.3 second fade, so the page keeps drawing until then.
		float t = 0;
		while (t < fadeTime)
		{
			checked
			{
				guiColorU.a = Mathf.Lerp(1f, 0f, t/fadeTime);
				yield return null;
				t += Time.deltaTime;
			}
		}
		guiColorU.a = 0;
		menuVis = false;
	}

	public virtual void Main()
	{
	}
}
