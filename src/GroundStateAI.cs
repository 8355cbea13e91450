using UnityEngine;
using System.Collections;


[System.Serializable]
public class GroundStateAI : MonoBehaviour 
	{
	
	public CarAI1 carScript;		
	public float waitTime = 0.2F;		
	public Vector3 worldDown = -Vector3.up;		

	public int currentState;
	
		// Use this for initialization
		public virtual void Start () {
			StartCoroutine(CheckGround());	
		}
		
		public virtual IEnumerator  CheckGround (){
			// Polls forever at waitTime intervals instead of every frame; the loop ends only when
			// the coroutine is stopped.
			while(true)
			{				
				RaycastHit hit;
				
				// perform raycast.  collider must intersect with this ray for collision to occur.				
				if (Physics.Raycast(transform.position, worldDown, out hit, 20)){

					if(hit.transform.tag == "Ground"){
						currentState = 0;
						carScript.GroundSuspension();
						
					}
					else if(hit.transform.tag == "SceneMesh"){
						currentState = 1;
						carScript.AsphaltSuspension();
												
					}
 
				// currentState indexes tireFX, so tireFX needs at least two entries; a hit on any
				// other tag reuses the last state.
				carScript.currentTireFX = carScript.tireFX[currentState];
					
				}
				
		
			yield return new WaitForSeconds (waitTime);
			}//end while loop;
		}
}
