/*
 * Polls the surface under the car every waitTime seconds with a 20-unit downward ray, choosing
 * offroad or track suspension by the hit object's tag, and indexes the matching tire effect by
 * state 0 or 1.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class GroundStateP : MonoBehaviour {

	public CarP carScript;
	public float waitTime = 0.2f;
	RaycastHit hit;
	public Vector3 worldDown = Vector3.down;
	public int currentState;

	public void Start () {
		StartCoroutine(CheckGround());
	}

	public IEnumerator CheckGround () {
		while(true) {				//Run forever...
			hit = new RaycastHit();
			if(Physics.Raycast(transform.position, worldDown, out hit, 20)) {
				if(hit.transform.tag == "Ground") {
					currentState = 0;			//Offroad
					carScript.GroundSuspension();
				}
				else if (hit.transform.tag == "SceneMesh") {
					currentState = 1;			//Out on race track
					carScript.AsphaltSuspension();
				}
				// Runs for any hit, so an untagged surface keeps the previous state and reapplies
				// its tire effect.
				carScript.currentTireFX = carScript.tireFX[currentState];
			}
	      	yield return new WaitForSeconds(waitTime);	//Wait for a while...
		}
	}
}
