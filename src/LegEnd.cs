/*
 * When an object named A1 or A2 enters, starts that car's exit coroutine on the leg controller.
 */
using UnityEngine;

[System.Serializable]
public class LegEnd : MonoBehaviour {

	public LegCTRL legC;
	
	public void OnTriggerEnter ( Collider other ) {
		string othername = other.gameObject.name;
		if (othername == "A1") legC.StartCoroutine(legC.CarOut1());
		if (othername == "A2") legC.StartCoroutine(legC.CarOut2());
	}
}
