/*
 * Race version of the collision sound trigger that also wears down player health. A vehicle hit
 * subtracts its relative speed from health when the car takes user input, flags the hit to the
 * race manager, and reports health, or starts the destroyed sequence once health reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class CollisionTriggerRaceP : MonoBehaviour {

	public CarP carScript;
	public AudioClip[] collisionSFX;
	public float health = 100;
	/// <summary>
	/// Cleared on destruction so later hits neither update the health display nor restart the
	/// destroyed coroutine.
	/// </summary>
	bool checkDamage = true;

	public void Start () {
		// Style 2 starts at 40 health and the others at 140, overriding the inspector value.
		if(GameManager.instance.currentStyle != 2) {health = 140;}
		else {health = 40;}
	}

	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Vehicles") {
			var otherVelocity = other.rigidbody.velocity;
			var relativeSpeed = Vector3.Magnitude(otherVelocity - carScript.velo);
			HitSFX(relativeSpeed);
			if(carScript.queryUserInput) {
				health -= relativeSpeed;
				RaceManager.instance.carHit = true;
				CalcHealth(carScript.velo);
			}
		}
		else {
			HitSFX(carScript.carSpeed);
		}
	}

	public void CalcHealth (Vector3 dir) {
		if(checkDamage) {
			if(health <= 0) {
				checkDamage = false;
				RaceManager.instance.PlayerHealthGUI(0);
				RaceManager.instance.StartCoroutine(RaceManager.instance.PlayerCarDestroyed(dir));
			}
			else {
				RaceManager.instance.PlayerHealthGUI(health);
			}
		}
	}

	public void HitSFX (float level) {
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
