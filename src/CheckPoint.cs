/*
 * Sends its cpNumber to anything entering its trigger, through UpdateCheckPoint, and spins halo1
 * at 20 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint : MonoBehaviour {
	
	public int cpNumber;
	public Transform halo1;
	
	public void OnTriggerEnter(Collider other){
		other.SendMessage("UpdateCheckPoint",cpNumber,SendMessageOptions.DontRequireReceiver);
	}
	
	public void Update(){
		halo1.Rotate(0, 0, -20*Time.deltaTime);
	}
}
