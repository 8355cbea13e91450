/*
 * Keeps this object aimed at its blip every frame and deactivates the whole object once pActive is
 * false; TurnOn reactivates it.
 */
using System;
using UnityEngine;

[Serializable]
public class Pointers : MonoBehaviour
{
    public Transform blip;

    public bool pActive;

    private Transform thisTrans;

    public Pointers()
    {
        pActive = true;
    }

    public virtual void Awake()
    {
        thisTrans = transform;
    }

    public virtual void TurnOn()
    {
        pActive = true;
        gameObject.SetActiveRecursively(true);
    }

    public virtual void Update()
    {
        thisTrans.LookAt(blip);
        // Once the object is deactivated, Update no longer runs, so only TurnOn brings it back.
        if (!pActive) {
            gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void Main()
    {
    }
}
