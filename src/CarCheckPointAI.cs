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
        // Each lap crossing adds one; the crossing that finishes the last lap has the track manager
        // place the car, once (later laps only count on).
        if (currentLap < RaceManager.totalLaps)
            currentLap = checked(currentLap + 1);
        else if (currentLap++ == RaceManager.totalLaps)
            TrackManager.instance.PlaceAICar();
    }

    public virtual void Main()
    {
    }
}
