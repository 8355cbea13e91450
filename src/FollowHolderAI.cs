/*
 * Keeps a holder behind an AI car with the same damped chase maths as the player holder, without
 * view switching or a reverse camera. InitHolder must set target before the first LateUpdate,
 * which reads its rigidbody every frame. InitCam parents the camera to the holder with zero
 * offsets.
 */
using UnityEngine;

[System.Serializable]
public class FollowHolderAI : MonoBehaviour	{
	
	public Transform target;
	public CarAI1 carScript;
	public Transform playerCamT;
	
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


	
	public void InitHolder(GameObject pCar){
		// Unlike the player holder, this holder leaves a previous target in place and does not
		// destroy it.
		target = pCar.transform;
		carScript = (CarAI1)pCar.GetComponent(typeof(CarAI1));	
	}
	
	public void InitCam(GameObject pCam){
		playerCamT = pCam.transform;
		playerCamT.parent = transform;
		playerCamT.localPosition = Vector3.zero;
		playerCamT.localRotation = Quaternion.identity;
		
		}

	public void LateUpdate () {
		
		float wantedAngle;
		if(target.rigidbody.velocity.magnitude > 1)
		wantedAngle = Quaternion.LookRotation(target.rigidbody.velocity).eulerAngles.y;
		else
		wantedAngle = Quaternion.LookRotation(target.forward).eulerAngles.y;

		
		Vector3 wantedPosition = target.position;
		
		Vector3 myPos = transform.position;
		
		// Damp the rotation around the y-axis
		float angle = transform.eulerAngles.y;	
		angle = Mathf.SmoothDampAngle(angle, wantedAngle, ref velocity.x,  smoothTime);
	
		// The angle is damped first, so the offset uses the smoothed heading and not the car's
		// current one.
		wantedPosition += Quaternion.Euler(0,  angle, 0) * Vector3.back * distance;

		// Damp the height
		wantedPosition.y = Mathf.SmoothDamp(myPos.y, target.position.y + heightDifference, ref velocity.y, smoothTimeB);
		
 		transform.position = wantedPosition;
 		
 		Vector3 lookTarget = target.position;
		lookTarget.y += targetHeight;
		transform.LookAt(lookTarget);
		
		
	}

}
