/*
 * Follows a car along the waypoint chain: activeWayPoint starts after WayPoint.start and advances
 * only when the car enters that waypoint's collider.
 */
using UnityEngine;

public class CarStats : MonoBehaviour
{

private WayPoint activeWayPoint;		
	
	// Use this for initialization
	public void Start ()
	{
		Init();					
	}
	public void Init()
	{
		activeWayPoint = WayPoint.start.next;		
	}
	public void OnTriggerEnter(Collider triggerWaypoint)
	{
		if(activeWayPoint.GetComponent<Collider>() == triggerWaypoint)
			{		
				activeWayPoint = activeWayPoint.next;
			}

	}
}
