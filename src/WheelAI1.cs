using UnityEngine;

[System.Serializable]
public class WheelAI1 : MonoBehaviour
{
	public float wheelRadius = 0.34f;
	public float suspensionRange = 0.10F;
	public int suspensionForce = 10000;
	public int suspensionDamp = 800;					
	public RaycastHit hit;
	private Rigidbody parent;
	private Transform thisTrans;
	public Transform graphic;


	public bool steerable;
	public object originalRotation;
	
	public bool grounded;
	public CarAI1 carScript;

	private Vector3 downForce = new Vector3(0, -2.0f, 0);
	
	public virtual void  Awake (){
		parent = transform.root.rigidbody;
		thisTrans = transform;
		graphic = transform.Find("Graphic");
		// Needs a child named "Graphic"; otherwise this line throws.
		originalRotation = graphic.localRotation;
	}


	public virtual void  FixedUpdate (){
	
		var down = thisTrans.TransformDirection(Vector3.down);
		
		
		// The ray reaches wheelRadius + suspensionRange, so any contact within that span counts as
		// grounded and gets spring force.
		if(Physics.Raycast(thisTrans.position, down, out hit, wheelRadius + suspensionRange)){
			grounded = true;

			//velocity of the contact point
			var wheelVelocity = parent.GetPointVelocity(hit.point);
			
			//the closer to the ground the greater the spring force			
				var strength = hit.distance / (wheelRadius + suspensionRange);
				// Maps hit distance to strength in 0..1: touching gives 1, the ray's full 0.44
				// length gives 0. At distance 0.22, strength is 0.5, or 5000 force.
				strength =  -(strength) + 1;
				
			//only add spring force of ground is below wheel		
				var springForce = (-down * strength) * suspensionForce;
				
			//calculate wheel velocity in local space
				Vector3 localWheelVelocity = thisTrans.InverseTransformDirection(wheelVelocity);
			//ignore x and z axis
				localWheelVelocity.z = localWheelVelocity.x = 0;
				
			//transform back into world space
				wheelVelocity = thisTrans.TransformDirection(localWheelVelocity);
				
			//set a damping force to counter the spring force																															
				var dampForce = wheelVelocity * -suspensionDamp;
				
			//apply the spring/damp force to the parent rigidbody
				parent.AddForceAtPosition(springForce + dampForce, hit.point);
		
		//	Translate the wheel mesh to the hit distance

			graphic.position = thisTrans.position + down*(hit.distance - wheelRadius);
				
		}
		else{
			grounded = false;
			// In the air the wheel mesh hangs at full suspension extension below the wheel origin.
			graphic.localPosition = new Vector3(0, -suspensionRange, 0);
			DropForce();
		
		}
		
	}
	
	public virtual void  DropForce (){
		
		// The drop force is read from the car every step, so the car script can change it while
		// airborne.
		downForce.y = carScript.currentDropForce;
		// Acceleration mode makes the pull ignore the rigidbody's mass.
		parent.AddForceAtPosition(downForce, thisTrans.position, ForceMode.Acceleration);

	}
	
	
}
