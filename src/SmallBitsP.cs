/*
 * Fires a one-shot particle burst at the first contact point of a collision: dirt bits against
 * Ground-tagged surfaces and sparks against anything else. Awake finds both shared emitters under
 * /VehicleFX. Each burst aims its emitter along the car's velocity and scales the launch speeds by
 * the car's speed. The bitsOn flag blocks new bursts until 1.5 seconds after the last emission.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmallBitsP : MonoBehaviour {

	public CarP carScript;
	public bool bitsOn;
	public Transform smallBits;
	public Transform sparks;
	public ParticleEmitter smallBitsPE;
	public ParticleEmitter sparksPE;

	public void Awake () {
		var vehicleFX = GameObject.Find("/VehicleFX");
		smallBits = vehicleFX.transform.Find("BitFX");
		sparks = vehicleFX.transform.Find("SparkFX");
		smallBitsPE = (ParticleEmitter)smallBits.GetComponent(typeof(ParticleEmitter));
		sparksPE = (ParticleEmitter)sparks.GetComponent(typeof(ParticleEmitter));
	}

	public IEnumerator OnCollisionEnter (Collision collision) {
		if(!bitsOn) {
			bitsOn = true;
			// Only the first contact is used, whatever the number of contacts.
			var contact = collision.contacts[0];
			if(contact.otherCollider.tag == "Ground") {
				smallBits.position = contact.point;
				yield return new WaitForSeconds(0.005f);
				var veloDir = carScript.velo;
				var veloMag = carScript.carSpeed;
				// FromToRotation turns the emitter's up axis toward the car's velocity, so the
				// local y velocity throws particles in the direction of travel.
				smallBits.rotation = Quaternion.FromToRotation(Vector3.up, veloDir);

				// Example: at speed 50 the bits launch at 48 locally with a world upward offset of
				// 5; the sparks below use the full 50.
				var upV = veloMag * 0.96f;
				var localVelocity = smallBitsPE.localVelocity;
				localVelocity.y = upV;
				smallBitsPE.localVelocity = localVelocity;

				var upOffset = veloMag * 0.1f;
				var worldVelocity = smallBitsPE.worldVelocity;
				worldVelocity.y = upOffset;
				smallBitsPE.worldVelocity = worldVelocity;

				StartCoroutine(FireBits());
			}
			else {
				sparks.position = contact.point;
				yield return new WaitForSeconds(0.005f);
				var veloDir = carScript.velo;
				var veloMag = carScript.carSpeed;
				sparks.rotation = Quaternion.FromToRotation(Vector3.up, veloDir);

				var upV = veloMag;
				var localVelocity = sparksPE.localVelocity;
				localVelocity.y = upV;
				sparksPE.localVelocity = localVelocity;

				var upOffset = veloMag * 0.1f;
				var worldVelocity = sparksPE.worldVelocity;
				worldVelocity.y = upOffset;
				sparksPE.worldVelocity = worldVelocity;

				StartCoroutine(FireSparks());
			}
		}
	}

	public IEnumerator FireBits () {
		smallBitsPE.Emit();
		yield return new WaitForSeconds(1.5f);
		bitsOn = false;
	}

	public IEnumerator FireSparks () {
		sparksPE.Emit();
		yield return new WaitForSeconds(1.5f);
		bitsOn = false;
	}
}
