/*
 * Tracks an interceptor-mode car's health. Contacts with vehicles deal three times the relative
 * speed as damage, and other contacts only play a full-volume sound. The manager is told once when
 * health reaches zero; before that, each vehicle hit sends it the new health for display.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CollTrigInterceptorAI : MonoBehaviour
{
    public CarAI1 carScript;
    public AudioClip[] collisionSFX;
    public float health = 100f;
    private bool checkDamage = true;


    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Vehicles")
        {
            var velocity = other.rigidbody.velocity;
            // Example: another car at 30 and this one at 10 in the same direction deal 60 damage.
            var damage = Vector3.Magnitude(velocity - carScript.velo) * 3f;
            HitSFX(damage);
            health -= damage;
            CalcHealth(velocity);
        }
        else
            HitSFX(21f);
    }

    public virtual void DestroyStuckCar()
    {
        health = 0.0f;
        CalcHealth(Vector3.up * 15f);
    }

    public virtual void CalcHealth(Vector3 dir)
    {
        // checkDamage makes the destroy call happen only once; after that, hits still lower health
        // but report nothing.
        if (checkDamage)
            if (health <= 0.0)
            {
                checkDamage = false;
                InterceptorManager.instance.StartCoroutine(
                    InterceptorManager.instance.CarDestroyed(carScript.carNumber, dir));
            }
            else
                InterceptorManager.instance.CarHealthGUI(carScript.carNumber, health);
    }

    public virtual void HitSFX(float level)
    {
        // Below 20, the volume is level/20 + 0.4, which reaches 1 at level 12.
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
