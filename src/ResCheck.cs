/*
 * Polls once per frame while fullscreen and calls RaceManager.SetRes a single time when fullscreen
 * is left.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResCheck : MonoBehaviour 
{
	public virtual void Start()
	{
		if (Screen.fullScreen)
			StartCoroutine_Auto(EscapeCheck());
	}
	
	public virtual IEnumerator EscapeCheck()
	{
		bool checkOn = true;
		while (checkOn)
		{
			if (!Screen.fullScreen)
			{
				RaceManager.instance.SetRes();
				checkOn = false;
			}
			yield return null;
		}
	}
}
