/*
 * Sets up a test scene by sending messages to its cars, camera holders and HUD, choosing in Awake
 * between the player alone, the player plus one AI car, or the player plus two. Unless asphalt is
 * set, each car's suspension is changed the same way. Only the player car gets rims, the camera
 * and the HUD. Coroutines can hold the input of the player car or the second AI car for a time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cartester : MonoBehaviour {
	
	public GameObject car;
	
	public GameObject aIcar;
	public GameObject aIcar2;
	public GameObject rim;
	
	public GameObject hud;
	
	public GameObject pCam;
	public GameObject pCamHolder;
	public GameObject pCamHolderAI;
	
	public bool useBoth;
	public bool useAll;
	public bool asphalt;
	
	public bool chickenRun;
	
	public bool interceptor;
	public int interceptorWaitTime = 8;
	
	public void Awake(){
		// useBoth is tested first, so with both flags set the second AI car is never started.
		if(useBoth){
			StartPlayer();
			StartAI();
		}else if (useAll) {
			StartPlayer();
			StartAI();
			StartCoroutine(StartAI2());
		}else{
			StartPlayer();
		}
	}
	
	public void StartPlayer(){
	
		pCamHolderAI.active = false;
	
		car.name = "PlayerCar";
	
		if(!asphalt)
		car.SendMessage("ChangeSuspension", false);
		car.SendMessage("LowerDownTrigger");
		
		car.SendMessage("SetRims", rim);
		
		pCamHolder.SendMessage("InitHolder", car);
		pCamHolder.SendMessage("InitCam", pCam);
		
		hud.SendMessage("InitHUD", car);
		
		
		if(interceptor)
		StartCoroutine(HoldPlayer());
	}

	
	public IEnumerator HoldPlayer(){
			car.SendMessage("SetUserInput", false);
			yield return new WaitForSeconds (interceptorWaitTime);
			car.SendMessage("SetUserInput", true);
	}
	
	public void StartAI(){
	
		if(!asphalt)
		aIcar.SendMessage("ChangeSuspension", false);
		aIcar.SendMessage("LowerDownTrigger");
	
	}
	
	public IEnumerator StartAI2(){
	
		if(!asphalt)
		aIcar2.SendMessage("ChangeSuspension", false);
		aIcar2.SendMessage("LowerDownTrigger");
	
		if(chickenRun){
			aIcar2.SendMessage("SetUserInput", false);
			yield return new WaitForSeconds (1);
			aIcar2.SendMessage("SetUserInput", true);
		}
	
	}
	

	
	/// <summary>
	/// Not called from Awake; it hides the HUD and gives the camera to the first AI car instead of
	/// the player car.
	/// </summary>
	public void StartAIOnly(){
	
		hud.SetActiveRecursively(false);
	
		pCamHolder.active = false;
	
		if(!asphalt)
		aIcar.SendMessage("ChangeSuspension", false);
		aIcar.SendMessage("LowerDownTrigger");
	
		pCamHolderAI.SendMessage("InitHolder", aIcar);
		pCamHolderAI.SendMessage("InitCam", pCam);
	
	}
	
}
