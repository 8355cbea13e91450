/*
 * Shows a guiTexture marker over a target car. InitPointer must run first, because it caches this
 * transform and the main camera, which LateUpdate and IsVisible read. StartPointer shows the
 * marker after four seconds and starts IsVisible, which dims the marker while the car is blocked
 * from view; StopPointer hides it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BeaconAI : MonoBehaviour {
	
	public Transform targetCar; // The car to follow
	public Vector3 offset = Vector3.up;
	public bool running = false;
	public Camera cam;
	public Transform thisTransform;
	public Transform camTransform;
	
	// InitPointer
	public void InitPointer(){
		guiTexture.color = Color.green;
		guiTexture.enabled = false;
		thisTransform = transform;
		cam = Camera.main;
		camTransform = cam.transform;
	}
	
	// StartPointer
	public IEnumerator StartPointer(GameObject car){ 
		targetCar = car.transform;
		running = true;
		yield return new WaitForSeconds(4);
		guiTexture.enabled = true;
		guiTexture.color = Color.green;
		StartCoroutine(IsVisible());
	}
	
	// StopPointer
	public void StopPointer( Transform pH){ 
		guiTexture.enabled = false;
		running = false;
		// A StartPointer still waiting out its four seconds ends here, so it cannot show the marker.
		StopAllCoroutines();
		targetCar = pH;
	}

	// IsVisible
	public IEnumerator IsVisible(){
		while(running){
			var dirToCamera = (camTransform.position - targetCar.position).normalized;
			var dist = Vector3.Distance(camTransform.position, targetCar.position);
			// The ray runs from the car toward the camera for exactly their distance, so any
			// collider in between drops alpha to 0.2.
			if(Physics.Raycast(targetCar.position, dirToCamera,dist)){	
				var color = guiTexture.color;
				color.a = 0.2f;
				guiTexture.color = color;
			}
			else{
				var color = guiTexture.color;
				color.a = 0.5f;
				guiTexture.color = color;
			}
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	// DisplayHealth
	public void DisplayHealth(float health){ // from 0 to 100
		// Above 50 only red rises, e.g. 75 gives r 0.5; below 50 red is full and green falls, e.g.
		// 25 gives g 0.5.
		if(health >= 50){
			var redAmt = (100-health)*0.02f;
			var color = guiTexture.color;
			color.r = redAmt;
			guiTexture.color = color;
		}
		else{
			var color = guiTexture.color;
			color.r = 1.0f;
			guiTexture.color = color;
			var greenAmt = health*0.02f;
			color = guiTexture.color;
			color.g = greenAmt;
			guiTexture.color = color;
		
		}
	}
	
	// LateUpdate
	public void LateUpdate(){
		if (running){
			var localTarget = camTransform.InverseTransformPoint(targetCar.position);
			// Clamping camera-space depth to at least 1 keeps a car behind the camera from
			// projecting mirrored across the screen.
			localTarget.z = Mathf.Max(localTarget.z, 1f);
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(localTarget + offset));
			// An off-screen car pins the marker to the nearest viewport edge.
			thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, 0f, 1f), 
													Mathf.Clamp(thisTransform.position.y, 0f, 1f), 
													thisTransform.position.z);
		}
	}
}
