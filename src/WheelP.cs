/*
 * Simulates one wheel's suspension each physics step with a downward ray of length suspensionRange
 * + wheelRadius. On a hit it pushes the root rigidbody up in proportion to compression, damps
 * motion along the wheel's up axis, places the graphic at the contact and lays skid marks. In the
 * air it extends the graphic, breaks the skid chain and adds downward acceleration.
 */
using UnityEngine;

[System.Serializable]
public class WheelP : MonoBehaviour {

	public float wheelRadius = 0.34f;
	public float suspensionRange = 0.1f;
	public int suspensionForce = 10000;
	public int suspensionDamp = 800;
	public RaycastHit hit;

	Rigidbody parent;
	Transform thisTrans;
	public Transform graphic;
	public bool steerable;
	public bool rightWheel;
	public object originalRotation;
	public bool grounded;
	public  GameObject skid;
	public  Skidmarks skidmarks;
	public int lastSkidMark = -1;
	public bool fxON = true;
	public CarP carScript;
	public Transform dfPos;

	Vector3 downForce = new Vector3(0.0f, -2.0f, 0.0f);

	public void Awake () {
		parent = transform.root.rigidbody;
		thisTrans = transform;
		graphic = transform.Find("Graphic");
		originalRotation = graphic.localRotation;
	}

	public void Start () {
		skid = GameObject.Find("/Skids");
		skidmarks = (Skidmarks)skid.GetComponent(typeof(Skidmarks));
		// Tire effects run only at quality setting 2.
		if(StatusManager.instance.pCarFXQ != 2) {
			fxON = false;
		}
	}

	public void SetRim (GameObject rim) {
		var grpRim = (GameObject)Instantiate(rim, graphic.position, graphic.rotation);
		grpRim.transform.parent = graphic;
		grpRim.transform.localPosition = Vector3.zero;
		grpRim.transform.localRotation = Quaternion.identity;
		if(rightWheel) {
			grpRim.transform.Rotate(Vector3.up * 180.0f);
		}
	}

	public void FixedUpdate () {		
		Vector3 down = thisTrans.TransformDirection(Vector3.down);		//Local Down Detection...
		if(Physics.Raycast(thisTrans.position, down, out hit, suspensionRange + wheelRadius)) {

			grounded = true;

			Vector3 contactVelocity = parent.GetPointVelocity(hit.point);
			// Example with defaults, ray length 0.44: a hit at 0.22 gives compression 0.5 and a
			// force of 5000, while a hit at the ray's end gives none.
			var compression = hit.distance / (suspensionRange + wheelRadius);
			compression = -compression + 1.0f;
			Vector3 suspensionForceV = -down * compression * suspensionForce;
			Vector3 inverseAxisVelocityV = thisTrans.InverseTransformDirection(contactVelocity);
			// Zeroing x and z keeps only the velocity along the suspension axis, so damping
			// resists vertical motion but not sliding.
			inverseAxisVelocityV.z = inverseAxisVelocityV.x = 0;
			Vector3 dampingForceV = thisTrans.TransformDirection(inverseAxisVelocityV) * (0.0f - suspensionDamp);
			parent.AddForceAtPosition(suspensionForceV + dampingForceV, hit.point);
			
			graphic.position = thisTrans.position + (down * (hit.distance - wheelRadius));		//Suspension Rig
			// Caps the graphic's local height at 0.1 so deep compression never lifts it above
			// that.
			var yClamp = Mathf.Min(graphic.localPosition.y, 0.1f);
			var localPosition = graphic.localPosition;
			localPosition.y = yClamp;
			graphic.localPosition = localPosition;

			if(fxON) {
				TireFX(hit.point, hit.normal);
			}
		
		}
		else {
			
			grounded = false;
			graphic.position = thisTrans.position + (down * suspensionRange);				//Suspension Rig
			// Resets to the starting value -1, so the index of the mark laid before takeoff is not
			// passed to the next AddSkidMark call.
			lastSkidMark = -1;
			DropForce();

		}
	}

	public void DropForce () {
		if(carScript.carGrounded) {
			// While the car is grounded the drop force is tripled and applied at dfPos, which can
			// also add torque; otherwise it acts at the center of mass.
			downForce.y = carScript.currentDropForce * 3.0f;
			parent.AddForceAtPosition(downForce, dfPos.position, ForceMode.Acceleration);
		}
		else {
			downForce.y = carScript.currentDropForce;
			parent.AddForce(downForce, ForceMode.Acceleration);
		}
	}

	public void TireFX (Vector3 hitPoint, Vector3 hitNormal) {
		if(carScript.skidOn) {
			// The third argument is slip * 2 + 2, so a slip of 1 passes 4.
			lastSkidMark = skidmarks.AddSkidMark(hitPoint, hitNormal, carScript.slip * 2.0f + 2.0f, lastSkidMark);
		}
		else {
			lastSkidMark = -1;
		}
	}
}
