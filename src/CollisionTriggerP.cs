/*
 * Plays a randomly chosen collision sound when the car's trigger is entered, louder for harder
 * hits: against vehicles by relative speed, otherwise by the car's own speed.
 */
using UnityEngine;

[System.Serializable]
public class CollisionTriggerP : MonoBehaviour {

	public CarP carScript;
	public AudioClip[] collisionSFX;

	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Vehicles") {
			var otherVelocity = other.rigidbody.velocity;
			var relativeSpeed = Vector3.Magnitude(otherVelocity - carScript.velo);
			HitSFX(relativeSpeed);
		}
		else {
			HitSFX(carScript.carSpeed);
		}
	}

	public void HitSFX (float level) {
		// Example: level 10 gives volume 10/20 + 0.4 = 0.9; 20 or more plays at full volume.
		if(level < 20) {
			audio.volume = (level/20 + 0.4f);
			audio.clip = collisionSFX[Random.Range(0,collisionSFX.Length)];
			audio.Play();
		}
		else {
			audio.volume = 1;
			audio.clip = collisionSFX[Random.Range(0,collisionSFX.Length)];
			audio.Play();
		}
	}
}
