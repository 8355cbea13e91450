using UnityEngine;

/// <summary>
/// Makes the player car pass through every object tagged GameCTRL.
/// </summary>
public class PlayerNoCollide : MonoBehaviour
{
	
	public PlayerNoCollide()
	{
	}
	
	public virtual void Awake()
	{
		// Runs in Awake, so GameCTRL objects made later are not ignored.
		this.NoCollide();
	}
	
	public virtual void NoCollide()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("GameCTRL");
		GameObject gameObject;
		for (int i = 0; i < array.Length; i++)
		{
			gameObject = array[i];
			Physics.IgnoreCollision(this.transform.collider, gameObject.collider);
		}
	}
}
