/*
 * Plays a reward burst and reports a hit when the object named "PlayerCar" enters this marker's
 * trigger. Awake finds one shared emitter at "/RewardFX"; each hit moves that emitter to this
 * marker, aims it along the car's velocity and scales the particle speed by the car's speed. It
 * then passes markerType and the markerNum set by Init to HotDogManager.MarkerHit.
 */
using System;
using UnityEngine;

[Serializable]
public class HotDogMarker : MonoBehaviour
{
    public int markerNum;
    public int markerType;
    public Transform rewardFXt;
    public ParticleEmitter rewardFXps;

    public virtual void Awake()
    {
        GameObject rewardFX = GameObject.Find("/RewardFX");
        this.rewardFXt = rewardFX.transform;
        this.rewardFXps = (ParticleEmitter) rewardFX.GetComponent(typeof(ParticleEmitter));
    }

    public virtual void Init(int mNum)
    {
        this.markerNum = mNum;
    }

    public virtual void Main()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerCar")
        {
            Vector3 velocity = other.rigidbody.velocity;
            this.rewardFXt.position = base.transform.position;
            // The emitter's up axis is turned onto the car's velocity, so local y points along the
            // travel direction. At speed 10 this gives local y 12 and world y 1.
            this.rewardFXt.rotation = Quaternion.FromToRotation(Vector3.up, velocity);
            float localUpSpeed = velocity.magnitude * 1.2f;
            Vector3 localVelocity = this.rewardFXps.localVelocity;
            localVelocity.y = localUpSpeed;
            this.rewardFXps.localVelocity = localVelocity;
            float worldUpSpeed = velocity.magnitude * 0.1f;
            Vector3 worldVelocity = this.rewardFXps.worldVelocity;
            worldVelocity.y = worldUpSpeed;
            this.rewardFXps.worldVelocity = worldVelocity;
            this.rewardFXps.Emit();
            HotDogManager.instance.MarkerHit(this.markerType, this.markerNum);
        }
    }
}
