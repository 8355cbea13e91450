/*
 * Shows one stage panel at a time. Start hides them all, and InitStager shows panel 0. NextStage
 * and PreviousStage hide the neighbouring panel, wait 0.25 seconds, then show the target, send it
 * InitPanel and redisplay prefs. Awake removes the mirror plane in low quality and, when the game
 * starts fullscreen, polls until fullscreen ends so the current panel can ReSetRects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SetupStager : MonoBehaviour
{
	public GameObject[] stages;
	public GameObject mirrorPlane;
	public int currentstage;
	public AudioClip[] guiSFX;
	private float[] guiSFXVolume;

	public SetupStager()
	{
		guiSFXVolume = new float[]
		{
			0.7f,
			0.5f,
			1f,
			0.5f,
			1f
		};
	}

	public virtual void Awake()
	{
		if (GameManager.instance.lowQ)
		{
			UnityEngine.Object.Destroy(mirrorPlane);
		}
		if (Screen.fullScreen)
		{
			StartCoroutine(EscapeCheck());
		}
	}

	public virtual void Start()
	{
		for (int i = 0; i < stages.Length; i++)
		{
			stages[i].active = false;
		}
	}

	public virtual IEnumerator EscapeCheck()
	{
		var checkOn = true;
		while (checkOn)
		{
			if (!Screen.fullScreen)
			{
				stages[currentstage].SendMessage("ReSetRects");
				// Stops polling after the first exit from fullscreen, so later exits are not
				// reported.
				checkOn = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void InitStager()
	{
		currentstage = 0;
		stages[currentstage].active = true;
		stages[currentstage].SendMessage("InitPanel");
	}

	public virtual IEnumerator NextStage(int stageNum)
	{
		// stageNum is the target index: NextStage(2) hides stages[1] and shows stages[2], so
		// stageNum must be at least 1 here.
		stages[stageNum - 1].active = false;
		currentstage = stageNum;
		yield return new WaitForSeconds(0.25f);
		stages[currentstage].active = true;
		stages[currentstage].SendMessage("InitPanel");
		GameManager.instance.DisplayPrefs(true);
	}

	public virtual IEnumerator PreviousStage(int stageNum)
	{
		// Mirrors NextStage: PreviousStage(1) hides stages[2] and shows stages[1].
		stages[stageNum + 1].active = false;
		currentstage = stageNum;
		yield return new WaitForSeconds(0.25f);
		stages[currentstage].active = true;
		stages[currentstage].SendMessage("InitPanel");
		GameManager.instance.DisplayPrefs(true);
	}

	public virtual void SetupSFX(int sNum)
	{
		audio.volume = guiSFXVolume[sNum];
		audio.clip = guiSFX[sNum];
		audio.Play();
	}

	public virtual void Main()
	{
	}
}
