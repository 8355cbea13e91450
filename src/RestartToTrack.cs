/*
 * Respawns the car at the last spawn waypoint passed when Jump is pressed, unless the race manager
 * forbids resets. It tracks the next expected waypoint as the car enters waypoint triggers and
 * stores the reset pose from each spawn point along the way.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RestartToTrack : MonoBehaviour {

	public WayPoint activeWayPoint;
	public TurboP turbo;
	public Vector3 resetPosition;
	public Quaternion resetRotation;
	public int revReset;

	public void Start () {
		StartCoroutine(Init());
	}

	public IEnumerator Init () {
		// A reset during this first second uses the default zero position and rotation.
		yield return new WaitForSeconds(1);
		resetPosition = transform.position;
		resetRotation = transform.rotation;
		activeWayPoint = WayPoint.start;
		if(GameManager.instance.pRevReset == true) {
			revReset = 180;
		}
	}

	public void Update () {
		if(Input.GetButtonDown ("Jump")) {
			if(!RaceManager.instance.noReset) {
				ResetCar();
			}
			else {
				if(GameManager.instance.currentStyle == 2) {
					RaceManager.instance.StartCoroutine(RaceManager.instance.DisplayText(4, 0));
				}
			}
		}
	}

	public void ResetCar () {
		turbo.ResetToBoost();
		transform.position = resetPosition;
		transform.rotation = resetRotation;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		// Turns the car by revReset degrees, 180 when reverse reset is on, then shifts it 10 units
		// along world x.
		transform.Rotate(0.0f, revReset, 0.0f);
		transform.position = transform.position + (Vector3.right * 10);
	}

	public void OnTriggerEnter (Collider triggerWaypoint) {
		 	  if(activeWayPoint.collider == triggerWaypoint) {					//The collider in the next waypoint...
				if(activeWayPoint.spawnPoint) {
					resetPosition = triggerWaypoint.transform.position;
					// Raised 3 units above the waypoint so the car drops onto the track.
					resetPosition.y = resetPosition.y + 3;
					resetRotation = triggerWaypoint.transform.rotation;
				}
				activeWayPoint = activeWayPoint.next;
				}
			else if(triggerWaypoint.bounds.size.y == 30) {
				activeWayPoint = (WayPoint)triggerWaypoint.GetComponent(typeof(WayPoint));
				activeWayPoint = activeWayPoint.next;
			}
	}
}
