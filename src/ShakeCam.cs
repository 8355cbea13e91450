/*
 * Shakes this transform in a shrinking circle in its local x and y while CameraShake runs as a
 * coroutine, then zeroes those two axes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShakeCam : MonoBehaviour {
	
	public float decreasePercentage = 0.8f;
	public float shakeSpeed = 75;
	public int numberOfShakes = 3;
	
	private Transform thisTrans;
	
	public void Awake(){
		thisTrans = transform;
	
	}
	
	public IEnumerator CameraShake (bool soft) {
		float hitTime = Time.time;
		int shakeCounter = numberOfShakes;
		
		float shakeDistance;
		
		if(soft)
		shakeDistance = 0.03f;
		else
		shakeDistance = 0.2f;
		
		while (shakeCounter > 0)  {
			
			// Each circle takes 2π/shakeSpeed seconds, about 0.084 s at 75; a hard shake's radius
			// goes 0.2, 0.16, 0.128 over three circles.
			float timer = (Time.time - hitTime)*shakeSpeed;
			Vector3 shakePos = thisTrans.localPosition;
			shakePos.x = Mathf.Sin (timer)*shakeDistance;
			thisTrans.localPosition = shakePos;
			shakePos = thisTrans.localPosition;
		    shakePos.y = Mathf.Cos (timer)*shakeDistance;
			thisTrans.localPosition = shakePos;
		
		if (timer > Mathf.PI*2) {			
			hitTime = Time.time;
			shakeDistance = shakeDistance*decreasePercentage;
			shakeCounter--;			
		}
		
		yield return null; }
		
		// z is kept; only x and y are reset.
		Vector3 restPos = thisTrans.localPosition;
		restPos.x = 0; 
		thisTrans.localPosition = restPos;
		restPos = thisTrans.localPosition;
		restPos.y = 0;
		thisTrans.localPosition = restPos;
		}
	
}
