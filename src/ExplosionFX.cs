using System;
using UnityEngine;

/// <summary>
/// On an explosion rig (RaceManager and InterceptorManager explosionRigs, scene objects in BASIN).
/// The managers move the rig to the wrecked car, activate it and send Explode: every particle
/// emitter on the rig and its children gives one burst, and the rig's own AudioSource plays.
/// </summary>
[Serializable]
public class ExplosionFX : MonoBehaviour
{
	/// <summary>
	/// dir is the wrecked car's velocity; the burst itself does not use it.
	/// </summary>
	public virtual void Explode(Vector3 dir)
	{
		Component[] emitters = GetComponentsInChildren(typeof(ParticleEmitter));
		foreach (Component emitter in emitters)
		{
			((ParticleEmitter)emitter).Emit();
		}
		audio.Play();
	}

	public virtual void Main()
	{
	}
}
