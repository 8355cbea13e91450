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

	/// <summary>
	/// Both emitters are shared scene objects under /VehicleFX and are moved to each impact.
	/// </summary>
	public void Awake () {
		var furFX = GameObject.Find("/VehicleFX");
		smallBits = furFX.transform.Find("BitFX");
		sparks = furFX.transform.Find("SparkFX");
		smallBitsPE = (ParticleEmitter)smallBits.GetComponent(typeof(ParticleEmitter));
		sparksPE = (ParticleEmitter)sparks.GetComponent(typeof(ParticleEmitter));
	}

	public IEnumerator OnCollisionEnter (Collision collision) {
		// Only one burst at a time; bitsOn stays set for 1.5 s after emitting, and hits in that
		// window are ignored.
		if(!bitsOn) {
			bitsOn = true;
			var contact = collision.contacts[0];
			// Ground contacts throw debris; any other surface throws sparks.
			if(contact.otherCollider.tag == "Ground") {
				smallBits.position = contact.point;
				// The short wait lets the car velocity update after the impact before it is read.
				yield return new WaitForSeconds(0.005f);
				var veloDir = carScript.velo;
				var veloMag = carScript.carSpeed;
				// Points the emitter's up axis along the direction of travel, so particles fly
				// forward.
				smallBits.rotation = Quaternion.FromToRotation(Vector3.up, veloDir);

				// Debris launches at 96% of car speed and sparks at 100%; both add a tenth of the
				// speed as world velocity.
				var upV = veloMag * 0.96f;
				var swapV = smallBitsPE.localVelocity;
				swapV.y = upV;
				smallBitsPE.localVelocity = swapV;

				var upOffset = veloMag * 0.1f;
				var swapOffset = smallBitsPE.worldVelocity;
				swapOffset.y = upOffset;
				smallBitsPE.worldVelocity = swapOffset;

				StartCoroutine(FireBits());
			}
			else {
				sparks.position = contact.point;
				yield return new WaitForSeconds(0.005f);
				var veloDir = carScript.velo;
				var veloMag = carScript.carSpeed;
				sparks.rotation = Quaternion.FromToRotation(Vector3.up, veloDir);

				var upV = veloMag;
				var swapV = sparksPE.localVelocity;
				swapV.y = upV;
				sparksPE.localVelocity = swapV;

				var upOffset = veloMag * 0.1f;
				var swapOffset = sparksPE.worldVelocity;
				swapOffset.y = upOffset;
				sparksPE.worldVelocity = swapOffset;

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
