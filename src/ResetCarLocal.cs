/*
 * Lets the player pop the car upward with the Jump button while its speed is below 60, then blocks
 * repeats for 1.5 seconds through the allowed flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResetCarLocal : MonoBehaviour {

	public CarP carScript;
	public bool allowed = true;
	public Rigidbody car;

	public void Update () {
		if(Input.GetButton("Jump") && carScript.carSpeed < 60 && allowed) {
			ResetCar();
		}
	}

	public void ResetCar () {
		allowed = false;
		car.AddForceAtPosition(Vector3.up * 6, gameObject.transform.position, ForceMode.Impulse);
		StartCoroutine(WaitTime());
	}

	public IEnumerator WaitTime () {
		yield return new WaitForSeconds(1.5f);
		allowed = true;
	}
}
