/*
 * On hitting a vehicle, sends it the collision's relative speed through a CalcHealth message.
 */
using UnityEngine;

[System.Serializable]
public class InterceptorDamage : MonoBehaviour {

	public void OnCollisionEnter (Collision collision) {
		if(collision.gameObject.tag == "Vehicles") {
			var sp = collision.relativeVelocity.magnitude;
			collision.gameObject.SendMessage("CalcHealth", sp);
		}
	}
}
