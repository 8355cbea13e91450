using UnityEngine;


public class BlobShadowMover : MonoBehaviour {
    public Transform target;                   // position to place the blob shadow underneath.
    public Vector3 targetOffset = Vector3.zero;     // offset for the above.

    public void LateUpdate() {
        var pos = target.position + targetOffset;
        // The point is converted into target-local space, so this object is assumed to be parented
        // to target.
        var localPos = target.InverseTransformPoint(pos);
        transform.localPosition = localPos;
		// Target's forward is used as the up hint, so the shadow projector keeps its roll aligned
		// with the car.
		transform.LookAt(target, target.forward);
    }
}
