using UnityEngine;

[System.Serializable]
public class CarTesterSolo : MonoBehaviour {
	
	public GameObject car;
	public GameObject rim;
	
	public GameObject hud;
	
	public GameObject pCam;
	public GameObject pCamHolder;
	
	public bool HUD;
	
	public void Awake(){
		StartPlayer();
	}
	
	public void StartPlayer(){
		car.name = "PlayerCar";
		car.SendMessage("InitHotDog");
		// InitHotDog holds the car for the hot dog countdown; with no countdown here it is released at once.
		car.SendMessage("SetUserInput", true);
		car.SendMessage("SetRims", rim);
		
		// Holder must get its target before the camera so the follow logic has a car to track.
		pCamHolder.SendMessage("InitHolder", car);
		pCamHolder.SendMessage("InitCam", pCam);
		
		if(HUD)
		hud.SendMessage("InitHUD", car);
	}
	
}
