/*
 * Acts as a trigger that, when a collider enters, spawns a particle burst turned along that body's
 * velocity and reports its number to FreeRoamManager.SecretHit; Init sets that number.
 */
using UnityEngine;
[System.Serializable]
public class Secrets : MonoBehaviour {
	public int secretNum;
	public ParticleEmitter smallBits;
	public virtual void Init (int mNum ) {
		secretNum = mNum;
	}
	public virtual void OnTriggerEnter ( Collider other  ) {
		Vector3 hitVelo = other.rigidbody.velocity;
		ParticleEmitter particles = (ParticleEmitter)Object.Instantiate(smallBits, transform.position, Quaternion.identity);
		particles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hitVelo);
		// Local upward speed is 1.2 times the hit speed, so a body at 10 units/s gives 12; world
		// upward speed gains a tenth of it.
		float upStrength = hitVelo.magnitude * 1.2f;
		Vector3 localVelocity = particles.localVelocity;
		localVelocity.y = upStrength;
		particles.localVelocity = localVelocity;
		float worldUpSpeed = particles.worldVelocity.y + hitVelo.magnitude * 0.1f;
		Vector3 worldVelocity = particles.worldVelocity;
		worldVelocity.y = worldUpSpeed;
		particles.worldVelocity = worldVelocity;
		FreeRoamManager.instance.SecretHit(secretNum);
	}
	public virtual void Main () {}
}
