/*
 * Fixes the map camera to a 136-pixel square near the bottom-left.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapRes : MonoBehaviour {
	
	public Camera mapCam;
	
	public void Start () {
	
	mapCam.pixelRect = new Rect(40, 40,136,136);
	
	}

}
