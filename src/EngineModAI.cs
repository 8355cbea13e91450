using UnityEngine;

[System.Serializable]
public class EngineModAI : MonoBehaviour {
	
	// Global Override Values
	public float modTime; // When engine modded in seconds
	
	// OnTriggerEnter
	public void OnTriggerEnter(Collider other){
		// Only objects tagged Vehicles get ModEngine with modTime; others are ignored.
		if(other.gameObject.tag == "Vehicles") other.gameObject.SendMessage("ModEngine",modTime,SendMessageOptions.DontRequireReceiver);
	}
}
