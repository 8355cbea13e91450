/*
 * Plays the landing sound when the trigger is entered and ignores further entries for one second
 * after each play.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SuspensionTriggerP : MonoBehaviour {

	public bool playing;

	public void OnTriggerEnter () {
		StartCoroutine(Landing());
	}

	public IEnumerator Landing () {
		if(!playing) {
			playing = true;
			audio.Play();
			yield return new WaitForSeconds(1.0f);
			playing = false;
		}
	}
}
