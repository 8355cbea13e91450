using System;
using UnityEngine;

/// <summary>
/// On the root of a ragdoll prefab (RaceManager ragDolls), which stands in for a wrecked player
/// car. ForceRagdoll gives every rigidbody of the ragdoll the wrecked car's velocity, so the wreck
/// carries on the way the car was going.
/// </summary>
[Serializable]
public class Ragdoll : MonoBehaviour
{
	public virtual void ForceRagdoll(Vector3 dir)
	{
		Component[] bodies = GetComponentsInChildren(typeof(Rigidbody));
		foreach (Component body in bodies)
		{
			((Rigidbody)body).AddForce(dir, ForceMode.VelocityChange);
		}
	}

	public virtual void Main()
	{
	}
}
