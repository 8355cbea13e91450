/*
 * Draws fadeTX over the whole screen with an alpha held in guiColorU. Its coroutines animate that
 * alpha between 0, a semi-dark 0.8 and fully opaque 1. The blackened flag records that a fade
 * reached full opacity, and FadeOutGUI uses it to choose whether to fade from 1 or from 0.8. The
 * menuVis flag gates drawing and is cleared when a fade-out or cycle finishes.
 */
using System;

using UnityEngine;

[Serializable]
public class FadePane : MonoBehaviour
{
	public GUISkin mySkin;

	private Color guiColorU = new Color(1f, 1f, 1f, 0f);

	public Texture2D fadeTX;

	public bool menuVis;

	public bool blackened;

	public FadePane()
	{
	}

	public virtual void Awake()
	{
		menuVis = false;
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.color = guiColorU;
		GUI.depth = 0;
		if (menuVis)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeTX, ScaleMode.ScaleAndCrop);
		}
	}

	public virtual System.Collections.IEnumerator FadeInGUI(float fadeTime, bool semi)
	{
		menuVis = true;
		float t;
		if (semi)
		{
			t = 0f;
			while (t < fadeTime)
			{
				guiColorU.a = Mathf.Lerp(0f, 0.8f, t / fadeTime);
				yield return null;
				t += Time.deltaTime;
			}
			// Sets the end value exactly, since the last loop step leaves t just below fadeTime; a
			// fadeTime of 0 skips the loop and jumps straight here.
			guiColorU.a = 0.8f;
		}
		else
		{
			t = 0f;
			while (t < fadeTime)
			{
				guiColorU.a = Mathf.Lerp(0.8f, 1f, t / fadeTime);
				yield return null;
				t += Time.deltaTime;
			}
			guiColorU.a = 1f;
			blackened = true;
		}
	}

	public virtual System.Collections.IEnumerator FadeInGUIBlack(float fadeTime)
	{
		menuVis = true;
		float t = 0f;
		while (t < fadeTime)
		{
			guiColorU.a = Mathf.Lerp(0f, 1f, t / fadeTime);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a = 1f;
		blackened = true;
	}

	public virtual System.Collections.IEnumerator FadeOutGUI(float fadeTime)
	{
		float t;
		if (blackened)
		{
			// Outside the main menu the screen stays dark 1.2 seconds longer before fading out.
			if (Application.loadedLevelName != "MainMenu")
			{
				yield return new WaitForSeconds(1.2f);
			}
			t = 0f;
			while (t < fadeTime)
			{
				guiColorU.a = Mathf.Lerp(1f, 0f, t / fadeTime);
				yield return null;
				t += Time.deltaTime;
			}
			blackened = false;
		}
		else
		{
			t = 0f;
			while (t < fadeTime)
			{
				guiColorU.a = Mathf.Lerp(0.8f, 0f, t / fadeTime);
				yield return null;
				t += Time.deltaTime;
			}
		}
		guiColorU.a = 0f;
		menuVis = false;
	}

	/// <summary>
	/// Brightens from 0.8 to opaque over 0.15 seconds, holds for one second, then fades fully out
	/// over 0.4 seconds and hides the overlay.
	/// </summary>
	public virtual System.Collections.IEnumerator CycleGUI()
	{
		float t = 0f;
		while (t < 0.15f)
		{
			guiColorU.a = Mathf.Lerp(0.8f, 1f, t / 0.15f);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a = 1f;
		yield return new WaitForSeconds(1f);
		t = 0f;
		while (t < 0.4f)
		{
			guiColorU.a = Mathf.Lerp(1f, 0f, t / 0.4f);
			yield return null;
			t += Time.deltaTime;
		}
		guiColorU.a = 0f;
		blackened = false;
		menuVis = false;
	}

	public virtual void Main()
	{
	}
}
