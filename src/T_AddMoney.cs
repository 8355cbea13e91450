using System;
using UnityEngine;

/// <summary>
/// A test key: each press of "i" adds 300000 to the bank and pushes the change to the player data.
/// </summary>
[Serializable]
public class T_AddMoney : MonoBehaviour
{
	public T_AddMoney()
	{
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("i"))
		{
			StatusManager.instance.pBank += 300000;
			GameManager.instance.UpdatePlayerData(true, 0);
		}
	}

	public virtual void Main()
	{
	}
}
