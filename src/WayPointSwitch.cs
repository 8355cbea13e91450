/*
 * On any trigger entry, relinks endWP.next to a uniformly random entry of nextWP.
 */
using UnityEngine;
[System.Serializable]
public class WayPointSwitch : MonoBehaviour {
	public WayPoint endWP;
	public WayPoint[] nextWP;
	public virtual void OnTriggerEnter ( ) {
		int rand = Random.Range(0, (nextWP).Length);
		endWP.next = nextWP[rand];
	}
	public virtual void Main () {}
}
