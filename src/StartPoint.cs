/*
 * Draws an editor icon at this object's position and has no runtime effect.
 */
using UnityEngine;
[System.Serializable]
public class StartPoint : MonoBehaviour {
	public virtual void OnDrawGizmos ( ) {
		Gizmos.DrawIcon(transform.position, "CrimpPoint2.png");
	}
	public virtual void Main () {}
}
