/*
 * Tracks a car's lap and checkpoint count: UpdateCheckPoint advances only in sequence, and
 * TrackStatus, after the last checkpoint, starts the next lap or, on the last lap, calls
 * PlacePlayerCar.
 */
using UnityEngine;
public class CarCheckPoint : MonoBehaviour
{

	public int currentLap = 1;
	public int currentCP;
	
	// Use this for initialization
	public void Start()
	{
		Init();
	}
	public void Init()
	{
		currentLap = 1;
		currentCP = 0;
	}
	public void UpdateCheckPoint(int cpNumber)
	{
		// Only currentCP + 1 counts: at 2, a repeated 2 or a skipped 4 is ignored.
		if(cpNumber == (currentCP + 1))
		{
			RaceManager.instance.RaceSFX(2);
			TrackManager.instance.NextCheckPoint(cpNumber);
			currentCP = cpNumber;
				}	
	}
	
	public void TrackStatus()
	{
		if(currentCP == 	TrackManager.totalCP)
		{
			currentCP = 0;
			if(currentLap < RaceManager.totalLaps)
				{
					currentLap ++;
					RaceManager.instance.RaceSFX(2);
					TrackManager.instance.UpdateLap();
				}
			else
			{
				TrackManager.instance.PlacePlayerCar();
			}
		}	
			
	}
}
