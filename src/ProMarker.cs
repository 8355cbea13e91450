/*
 * A trigger that, when the object named PlayerCar enters, notifies the car and TrackManager, fires
 * a burst from the root RewardFX emitter along the car's velocity, then deactivates itself and its
 * children.
 */
using UnityEngine;

public class ProMarker : MonoBehaviour
{
	public Transform rewardFXt;
	
	public ParticleEmitter rewardFXps;
	
	public ProMarker()
	{
	}
	
	public virtual void Awake()
	{
		GameObject rewardFX = GameObject.Find("/RewardFX");
		this.rewardFXt = rewardFX.transform;
		this.rewardFXps = (ParticleEmitter)rewardFX.GetComponent(typeof(ParticleEmitter));
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerCar")
		{
			other.SendMessage("ProMarkerHit");
			Vector3 velocity = other.rigidbody.velocity;
			this.rewardFXt.position = this.transform.position;
			this.rewardFXt.rotation = Quaternion.FromToRotation(Vector3.up, velocity);
			// Emission speed scales with car speed: at 20 units per second, local y is 24 and
			// world y is 2.
			float localUpSpeed = velocity.magnitude * 1.2f;
			float worldUpSpeed = velocity.magnitude * 0.1f;
			Vector3 localVelocity = this.rewardFXps.localVelocity;
			// The velocities are struct copies, so each is edited and then assigned back.
			localVelocity.y = localUpSpeed;
			this.rewardFXps.localVelocity = localVelocity;
			Vector3 worldVelocity = this.rewardFXps.worldVelocity;
			worldVelocity.y = worldUpSpeed;
			this.rewardFXps.worldVelocity = worldVelocity;
			this.rewardFXps.Emit();
			TrackManager.instance.MarkerHit();
			this.gameObject.SetActiveRecursively(false);
		}
	}
}
