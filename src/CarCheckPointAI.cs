using System;
using UnityEngine;

[Serializable]
public class CarCheckPointAI : MonoBehaviour
{
    public int currentLap;


    public virtual void Start()
    {
        Init();
    }

    public virtual void Init()
    {
        currentLap = 0;
    }

    public virtual void TrackStatus()
    {
        // Each lap crossing adds one; once totalLaps is reached the track manager places the car
        // instead.
        if (currentLap < RaceManager.totalLaps)
            currentLap = checked(currentLap + 1);
        else
            TrackManager.instance.PlaceAICar();
    }

    public virtual void Main()
    {
    }
}
