/*
 * An entering A1 or A2 asks for a next leg only while it is flagged as on this leg.
 */
using UnityEngine;
[System.Serializable]
public class LegSelect : MonoBehaviour {
	public LegCTRL legC;
	
	public void OnTriggerEnter ( Collider other ) {
		string othername = other.gameObject.name;
		if (othername == "A1" && legC.car1) legC.SetNextLeg(1);
		if (othername == "A2" && legC.car2) legC.SetNextLeg(2);
	}
}
