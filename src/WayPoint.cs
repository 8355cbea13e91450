/*
 * Works as one node in a linked chain of waypoints: each holds a next link, answers steering
 * requests with a target on a crimp point, and draws the chain as editor gizmos.
 */
using UnityEngine;
[System.Serializable]
public class WayPoint : MonoBehaviour {
	public static WayPoint start;
	public WayPoint next;
	public bool pFlip;
	public float p2brakeAmount;
	public bool spawnPoint;
	public bool spawnPointAI;
	public Transform crimp;
	public WayPoint ( ) {
		spawnPoint = true;
		spawnPointAI = true;
	}
	public virtual Vector3 CalculateTargetPosition ( Vector3 position  , float carVelo  ) {
		// Look-ahead is half the speed: at 20 units/s the car aims at this crimp until within 10
		// units, then at the next waypoint's crimp.
		float targetDist = carVelo * 0.5f;
		if (Vector3.Distance(crimp.position, position) >= targetDist) return crimp.position;
		else return next.crimp.position;
	}
	public virtual void ResetStart ( ) {
		start = this;
	}
	public virtual void OnDrawGizmos ( ) {
		Gizmos.DrawIcon(transform.position, "Waypoint.tif");
		Gizmos.DrawIcon(crimp.position, "CrimpPoint2.png");
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(crimp.position, next.crimp.position);
	}
	public virtual void OnDrawGizmosSelected ( ) {
		if (next) {
			if (pFlip) Gizmos.color = Color.blue;
			else Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, next.transform.position);
		}
	}
	public virtual void Main () {}
}
