/*
 * Wipes every saved PlayerPrefs key as this object wakes, then logs it.
 */
using UnityEngine;

[System.Serializable]
public class DeleteAllPrefs : MonoBehaviour {
	
	public void Awake () {
		PlayerPrefs.DeleteAll();
		print ("Prefs Deleted");
		
	}
	

}
