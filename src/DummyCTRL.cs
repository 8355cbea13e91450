/*
 * Toggles a physics object: Activate lets its rigidbody move under physics, and DeActivate freezes
 * it, parks it at (0, -90, 0) unrotated and deactivates it.
 */
using System;
using UnityEngine;

[Serializable]
public class DummyCTRL : MonoBehaviour
{
	public DummyCTRL()
	{
	}

	public virtual void Activate()
	{
		rigidbody.isKinematic = false;
	}

	public virtual void DeActivate()
	{
		rigidbody.isKinematic = true;
		transform.position = new Vector3(0, -90, 0);
		transform.rotation = Quaternion.identity;
		gameObject.active = false;
	}

	public virtual void Main()
	{
	}
}
