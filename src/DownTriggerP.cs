/*
 * Counts colliders currently inside the trigger and, while any remain, switches the car to its low
 * gimbal and down state, otherwise to its high gimbal and up state.
 */
using UnityEngine;

[System.Serializable]
public class DownTriggerP : MonoBehaviour {

	public CarP carScript;
	public int downCount;

	public void OnTriggerEnter () {
		downCount = downCount + 1;
		ControlChange();
	}

	public void OnTriggerExit () {
		downCount = downCount - 1;
		ControlChange();
	}

	public void ControlChange () {
		if(downCount > 0) {
			carScript.curGimbal = carScript.lowGimbal;
			carScript.CarDown();
		}
		else {
			carScript.curGimbal = carScript.highGimbal;
			carScript.CarUp();
		}
	}
}
