/*
 * Counts the colliders inside the car's down trigger, and tells CarAI1 it is down while at least
 * one overlaps and up once the count returns to zero.
 */
using System;
using UnityEngine;

[Serializable]
public class DownTriggerAI : MonoBehaviour
{
    public CarAI1 carScript;
    public int downCount;


    public virtual void OnTriggerEnter()
    {
        downCount = checked(downCount + 1);
        ControlChange();
    }

    public virtual void OnTriggerExit()
    {
        downCount = checked(downCount - 1);
        ControlChange();
    }

    public virtual void ControlChange()
    {
        if (downCount > 0)
            carScript.CarDown();
        else
            carScript.CarUp();
    }

    public virtual void Main()
    {
    }
}
