/*
 * Moves a camera holder behind a target car each frame and switches the player camera between this
 * holder and two holders found on the car: reverse and first person. InitHolder binds the car and
 * applies the saved view through SetCam. InitCam parents the camera to this holder. Update reacts
 * to the reverse and view-switch buttons. currentView, which cycles 1 to 3, decides the field of
 * view, the height and where the camera returns after reversing.
 */
using UnityEngine;

[System.Serializable]
public class FollowHolder : MonoBehaviour{
	
	public Transform target;
	
	private Transform thisTrans;
	
	public CarP carScript;
	public Transform revCamH;
	public Transform fpCamH;
	
	public Transform playerCamT;
	public Camera playerCam;
	
	public float targetHeight = 1.0f;
	public float distance = 4.0f;
	public float heightDifference = 1.6f;
	public float heightDamping = 16.0f;
	public float rotationDamping = 8.0f;
	public float smoothTime = 0.3f;
	public float smoothTimeB = 0.05f;
	public float maxSpeed = 20.0f;
	
	
	private float yVelocity = 0.0f;
	private float yVelocityB = 0.0f;
	private Vector3 velocity = Vector3.zero;
	
	public float defaultFOV = 65;
	public int currentView	= 1;
	
	public int layerMask = 512; //9
	


	public void Awake () {
		thisTrans = transform;
	}
	
	
	public void InitHolder(GameObject pCar){
		
		// A previous target's whole GameObject is destroyed before the new car is bound.
		if(target != null)
     	Destroy(target.transform.gameObject);
		
		target = pCar.transform;
		carScript = (CarP)pCar.GetComponent(typeof(CarP));
		
		revCamH = pCar.transform.Find("RevCamHolder");
		fpCamH = pCar.transform.Find("FPCamHolder");
		
		
		// The stored view is zero-based, so a saved value of 2 gives view 3, first person.
		currentView = StatusManager.instance.pViewQ + 1; //set view from preferences
		SetCam();
		
			
	}
	
	
	/// <summary>
	/// Repoints target and the reverse holder at the given transform and drops the car script; that
	/// transform needs a rigidbody, which LateUpdate reads every frame.
	/// </summary>
	public void StopHolder(Transform dummy){
		
		target = dummy;
		carScript = null;
		revCamH = dummy;
		
	}
	
	
	public void InitCam(GameObject pCam){
		
		playerCamT = pCam.transform;
		playerCam = (Camera)pCam.GetComponent(typeof(Camera));
		
		playerCamT.parent = thisTrans;
		playerCamT.localPosition = Vector3.zero;
		playerCamT.localRotation = Quaternion.identity;
		
		}
	
	
	public void FPCheck(){
		
		// Only in view 3 is the mode manager told the camera is first person; gameMode 0, 1 and 2
		// select the race, hot dog and interceptor managers.
		if(currentView == 3)
			if(GameManager.instance.gameMode == 0)
			RaceManager.instance.fpCam = true;
			else if(GameManager.instance.gameMode == 1)
			HotDogManager.instance.fpCam = true;
			else if(GameManager.instance.gameMode == 2)
			InterceptorManager.instance.fpCam = true;
	}
	
	
	public void ReleaseCam(){
	
        if(currentView == 3){
		playerCam.fieldOfView = 80;
		heightDifference = 2.0f;
		
		FollowCam();
		}
	
	}
	
	
	public void Update () {
		
		if (Input.GetButtonDown ("Fire3"))
		{
			RevCam();
		}
		if (Input.GetButtonUp ("Fire3"))
		{
			// Releasing the reverse button returns the camera to first person in view 3 and to
			// this holder otherwise, view 2 included.
			if(currentView == 3)
			FpCam();
			else
			FollowCam();
		}

		
		if (Input.GetButtonDown ("CamSwitch"))
		{			
			if(currentView == 1)
			{
				playerCam.fieldOfView = 70;
				heightDifference = 1.6f;
				
				currentView = 2;
			}
			else if(currentView == 2)
			{
				playerCam.fieldOfView = 70;
				
				FpCam();
				
				currentView = 3;
			
			}
			else if(currentView == 3)
			{
				playerCam.fieldOfView = 80;
				heightDifference = 2.0f;
				
				FollowCam();
				
				currentView = 1;
			}
			
			
			
			// Every view change clears the current mode's fpCam flag, including the switch into
			// view 3.
			if(GameManager.instance.gameMode == 0)
			RaceManager.instance.fpCam = false;
			else if(GameManager.instance.gameMode == 1)
			HotDogManager.instance.fpCam = false;
			else if(GameManager.instance.gameMode == 2)
			InterceptorManager.instance.fpCam = false;
		
		}
		
	}
	
	
	public void SetCam(){
	
		if(currentView == 1)
		{
			playerCam.fieldOfView = 80;
			heightDifference = 2.0f;
			
			FollowCam();
		}
		else if(currentView == 2)
		{
			playerCam.fieldOfView = 70;
			heightDifference = 1.6f;
		}
		else if(currentView == 3)
		{
			playerCam.fieldOfView = 70;
			
			FpCam();
		
		}
	}
	
	
	public void LateUpdate () {
		
		float wantedAngle;
		// Above 1 unit per second the holder turns toward the direction of travel, so it follows a
		// sliding or reversing car; slower, it uses the car's facing.
		if(target.rigidbody.velocity.magnitude > 1)
		wantedAngle = Quaternion.LookRotation(target.rigidbody.velocity).eulerAngles.y;
		else
		wantedAngle = Quaternion.LookRotation(target.forward).eulerAngles.y;
		
		Vector3 wantedPosition = target.position;
		
		Vector3 myPos = thisTrans.position;
		
		// Damp the rotation around the y-axis
		float angle = thisTrans.eulerAngles.y;	
		// velocity.x and velocity.y carry the damping state for angle and height between frames;
		// smoothTime 0.3 lets the turn lag behind the car.
		angle = Mathf.SmoothDampAngle(angle, wantedAngle, ref velocity.x, smoothTime);
	
		// Example: at angle 0 and distance 4 the holder sits 4 units along -z from the car.
		wantedPosition += Quaternion.Euler(0,  angle, 0) * Vector3.back * distance;

		// Damp the height
		wantedPosition.y = Mathf.SmoothDamp(myPos.y, target.position.y + heightDifference, ref velocity.y, smoothTimeB);

 		thisTrans.position = wantedPosition;
 		
 		Vector3 lookTarget = target.position;
		lookTarget.y += targetHeight;
		thisTrans.LookAt(lookTarget);
		
	}
	
	
	public void RevCam(){
		
		playerCamT.parent = revCamH;
		playerCamT.localPosition = Vector3.zero;
		playerCamT.localRotation = Quaternion.identity;
	
	}
	
	
	public void FollowCam(){
		
		playerCamT.parent = thisTrans;
		playerCamT.localPosition = Vector3.zero;
		playerCamT.localRotation = Quaternion.identity;
	
	}
	
	
	public void FpCam(){
		
		playerCamT.parent = fpCamH;
		playerCamT.localPosition = Vector3.zero;
		playerCamT.localRotation = Quaternion.identity;
		
	}

}
