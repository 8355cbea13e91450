/*
 * Each frame moves this object to the viewport position of targetCar plus offset, which defaults
 * to one unit up.
 */
using UnityEngine;

public class PointerAI : MonoBehaviour
{
	public Transform targetCar;
	
	public Vector3 offset;
	
	private Camera cam;
	
	private Transform thisTransform;
	
	public PointerAI()
	{
		this.offset = Vector3.up;
	}
	
	public virtual void Start()
	{
		this.thisTransform = this.transform;
		this.cam = Camera.main;
	}
	
	public virtual void InitPointer(GameObject car)
	{
		this.targetCar = car.transform;
	}
	
	public virtual void Update()
	{
		// Viewport x and y run from 0 to 1 across the screen; z is the distance from the camera.
		this.thisTransform.position = this.cam.WorldToViewportPoint(this.targetCar.position + this.offset);
	}
}
