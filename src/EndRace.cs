/*
 * Shows the end-of-race payout panel and the choices that follow it. CalcTake stores the race
 * figures and computes the total. It then starts DisplayTake, which reveals one line at a time,
 * credits score and bank, and finally shows the buttons. PauseOn opens the panel and builds the
 * restart label from the current buy-in. Restart, Choose Track and Main Menu each close the panel
 * through PauseOff or FadeOutGUI.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndRace : MonoBehaviour 
{
	public GUISkin skin;
	
	private Color guiColorU = new Color(1, 1, 1, 0);
	
	public bool menuVis;
	public bool buttonVis;
	
	
	public string restartString = string.Empty;
	
	public string raceName = string.Empty;
	
	public int basePurse;
	public int markerBonus;
	public int gimbalBonus;
	public float boostBonus;
	public int totalTake;
	
	/// <summary>
	/// The D strings are the text actually drawn; they stay empty until DisplayTake reveals each
	/// amount.
	/// </summary>
	public string basePurseD = string.Empty;
	public string markerBonusD = string.Empty;
	public string gimbalBonusD = string.Empty;
	public string boostBonusD = string.Empty;
	public string totalTakeD = string.Empty;
	
	
	public virtual void Start()
	{
		// Resets timeScale because the WaitForSeconds delays in DisplayTake and the fades run on
		// scaled time.
		Time.timeScale = 1;
	}
	
	public virtual void CalcTake( string track ,  int purse ,  int markerB ,  int gimbalB ,  float boostS )
	{
		raceName = track;
		basePurse = purse;
		gimbalBonus = gimbalB;
		markerBonus = markerB;
		// Boost surplus becomes dollars at 100 per unit, rounded; 0.456 gives 45.6, which rounds
		// to 46.
		boostBonus = Mathf.Round(boostS * 100);
		// With a purse of 500, marker 200, gimbal 100 and boost 46, the total is 846.
		totalTake = (int)(basePurse + markerBonus + gimbalBonus + boostBonus);
		StartCoroutine_Auto(DisplayTake());
	}
	
	public virtual IEnumerator DisplayTake()
	{
		// Clearing first hides the figures from any earlier race until they are revealed again.
		basePurseD = string.Empty;
		markerBonusD = string.Empty;
		gimbalBonusD = string.Empty;
		boostBonusD = string.Empty;
		totalTakeD = string.Empty;
		
		// Each step waits 0.7 s and plays a sound, in the order base, air control, marker, boost,
		// total; that is about 3.5 s before the total appears.
		yield return new WaitForSeconds(0.7f);
		RaceManager.instance.RaceSFX(6);
		basePurseD = "$" + basePurse;
		yield return new WaitForSeconds(0.7f);
		RaceManager.instance.RaceSFX(6);
		gimbalBonusD = "$" + gimbalBonus;
		yield return new WaitForSeconds(0.7f);
		RaceManager.instance.RaceSFX(6);
		markerBonusD = "$" + markerBonus;
		yield return new WaitForSeconds(0.7f);
		RaceManager.instance.RaceSFX(6);
		boostBonusD = "$" + boostBonus;
		yield return new WaitForSeconds(0.7f);
		RaceManager.instance.RaceSFX(6);
		totalTakeD = "$" + totalTake;
		
		// Score rises by twice the take, while the bank rises by the take itself; the data update
		// then stores it.
		StatusManager.instance.UpdateScore(totalTake * 2);
		StatusManager.instance.pBank = StatusManager.instance.pBank + totalTake;
		GameManager.instance.UpdatePlayerData(true, 0);
		yield return new WaitForSeconds(0.7f);
		// Buttons appear only after the whole reveal, so the player cannot leave before the payout
		// is credited.
		buttonVis = true;
	}
	
	public virtual void OnGUI()
	{
		if ( menuVis  )
		{
			GUI.skin = skin;
			GUI.color = guiColorU;
			GUI.depth = -1;
			
			// The leading space pads the race name shown as the group title.
			GUI.BeginGroup(new Rect(Screen.width / 2 - 168, Screen.height / 2 - 168, 336, 336), " " + raceName, "BoxNoBracket");
			
			GUI.Label(new Rect(20, 30, 180, 25), "Base Purse");
			GUI.Label(new Rect(220, 30, 100, 25), basePurseD, "TextR");

			GUI.Label(new Rect(20, 60, 180, 25), "Air Control Bonus");
			GUI.Label(new Rect(220, 60, 100, 25), gimbalBonusD, "TextR");
			
			GUI.Label(new Rect(20, 90, 180, 25), "Stunt Marker Bonus");
			GUI.Label(new Rect(220, 90, 100, 25), markerBonusD, "TextR");
			
			GUI.Label(new Rect(20, 120, 180, 30), "Boost Surplus Bonus");
			GUI.Label(new Rect(220, 120, 100, 25), boostBonusD, "TextR");

			GUI.Label(new Rect(20, 150, 180, 25), "Total Take");
			GUI.Label(new Rect(220, 150, 100, 25), totalTakeD, "TextR");
			
			if (buttonVis)
			{
				if (GUI.Button( new Rect(93,185,150,40), restartString, "PlayButton" ))
				{ 
					// Requires strictly more than the buy-in, so a bank exactly equal to it cannot
					// restart; a free restart always can.
					if (StatusManager.instance.pBank > GameManager.instance.restartBuyIn || GameManager.instance.restartBuyIn == 0)
					{
						StatusManager.instance.pBank = StatusManager.instance.pBank - GameManager.instance.restartBuyIn;
						GameManager.instance.UpdatePlayerData(true, 0);
						RaceManager.instance.ResetRace();
						// noGUI and cycle are both true, so this takes the black-fade branch and
						// restores volume when not muted.
						PauseOff(true , true);
					}
					else
						GameManager.instance.PlaySFX(4);
				}
				
				if (GUI.Button( new Rect(93,235,150,40), "Choose Track", "PlayButton" ))
				{
					RaceManager.instance.NewRace();
					// Passing false makes PauseOff call FadePaneBlack(false) and skip the volume
					// restore.
					PauseOff(false, false);
				}
				
				if (GUI.Button( new Rect(93,285,150,40), "Main Menu", "PlayButton" ))
				{
					// This path does not use PauseOff, so it hides the buttons and fades out by
					// itself.
					buttonVis = false;
					GameManager.instance.FadePaneBlack(true);
					RaceManager.instance.CleanUpCars();
					GameManager.instance.StartCoroutine_Auto(GameManager.instance.OpenMenu());
					StartCoroutine_Auto(FadeOutGUI(0.3f));
				}
			}
			
			GUI.EndGroup();
		}
	}
	
	public virtual void PauseOn()
	{
		menuVis = true;
		GameManager.instance.StartCoroutine_Auto(GameManager.instance.FadePaneOn());
		RaceManager.instance.AllTextOff();
		
		// A buy-in of 0 gives the label "Restart (free)"; 250 gives "Restart ($250)".
		if (GameManager.instance.restartBuyIn == 0)
			restartString = "Restart (free)";
		else
			restartString = "Restart ($" + GameManager.instance.restartBuyIn + ")";
		
		StartCoroutine_Auto(FadeInGUI(0.3f));
	}
	
	public virtual void PauseOff(bool noGUI, bool cycle)
	{
		// noGUI chooses between clearing the pane (cycle false) or fading it to black (cycle
		// true). Otherwise FadePaneBlack(false) is called.
		if (noGUI == true)
		{
			if (cycle == true)
				GameManager.instance.FadePaneBlack(true);
			else
				GameManager.instance.FadePaneOff();
			
			if (StatusManager.instance.pMute == 0)
				AudioListener.volume = 1;
		}
		else
			GameManager.instance.FadePaneBlack(false);
		
		buttonVis = false;
		GameManager.instance.PlaySFX(3);
		StartCoroutine_Auto(FadeOutGUI(0.3f));
	}
		
	public virtual IEnumerator FadeInGUI( float fadeTime  )
	{
		float t = 0;
		while (t < fadeTime)
		{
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
