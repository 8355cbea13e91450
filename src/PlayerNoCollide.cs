/*
 * On Awake, stops physics collisions between this object's collider and the collider of each
 * active object tagged GameCTRL at that moment.
 */
using UnityEngine;

public class PlayerNoCollide : MonoBehaviour
{
	
	public PlayerNoCollide()
	{
	}
	
	public virtual void Awake()
	{
		this.NoCollide();
	}
	
	public virtual void NoCollide()
	{
		GameObject[] ctrlObjects = GameObject.FindGameObjectsWithTag("GameCTRL");
		GameObject ctrlObject;
		for (int i = 0; i < ctrlObjects.Length; i++)
		{
			ctrlObject = ctrlObjects[i];
			Physics.IgnoreCollision(this.transform.collider, ctrlObject.collider);
		}
	}
}
