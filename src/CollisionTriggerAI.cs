/*
 * Tracks a race-mode car's health: contacts with vehicles subtract the relative speed, and other
 * contacts only play a full-volume sound. When health reaches zero, RaceManager is told once, with
 * this car's own velocity as the direction.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CollisionTriggerAI : MonoBehaviour
{
    public CarAI1 carScript;
    public AudioClip[] collisionSFX;
    public float health = 100f;
    private bool checkDamage = true;


    public virtual void Start()
    {
        if (GameManager.instance.currentStyle != 2)
        {
            // Car 1 starts with 165 health and the others with 115; style 2 gives every car 500.
            health = carScript.carNumber != 1 ? 115f : 165f;
        }
        else
            health = 500f;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Vehicles")
        {
            var velocity = other.rigidbody.velocity;
            var damage = Vector3.Magnitude(velocity - carScript.velo);
            HitSFX(damage);
            health -= damage;
            CalcHealth(carScript.velo);
        }
        else
            HitSFX(21f);
    }

    public virtual void CalcHealth(Vector3 dir)
    {
        // Nothing is sent while health stays above zero.
        if (!checkDamage || !(health <= 0.0)) return;
        checkDamage = false;
        RaceManager.instance.AICarDestroyed(carScript.carNumber, dir);
    }

    public virtual void HitSFX(float level)
    {
        // Non-vehicle hits pass level 21, so they always play at full volume.
        if (level < 20.0)
        {
            audio.volume = level / 20f + 0.4f;
            audio.clip =
                collisionSFX[
                    UnityEngine.Random.Range(0,
                        Extensions.get_length(collisionSFX))];
            audio.Play();
        }
        else
        {
            audio.volume = 1f;
            audio.clip =
                collisionSFX[
                    UnityEngine.Random.Range(0,
                        Extensions.get_length(collisionSFX))];
            audio.Play();
        }
    }

    public virtual void Main()
    {
    }
}
