/*
 * Plays the attached audio source on every collision this object receives.
 */
using UnityEngine;
[System.Serializable]
public class SimpleHitSound : MonoBehaviour {
	public virtual void OnCollisionEnter ( ) {
		audio.Play();
	}
	public virtual void Main () {}
}
