/*
 * Keeps this object's camera off except while the RevCam button is held down.
 */
using UnityEngine;

[System.Serializable]
public class ReverseCam : MonoBehaviour {
	
	public void Start(){
		// Starts off so the view shows only on demand.
		CameraOff ();
	}

	public void Update () {

		if (Input.GetButtonDown ("RevCam"))
		{
			CameraOn();
		}
		if (Input.GetButtonUp ("RevCam"))
		{
			CameraOff();
		}
		
	}

	public void CameraOn() {   
		camera.enabled = true;   
	}


	public void CameraOff() {   
		camera.enabled = false;   
	}

}
