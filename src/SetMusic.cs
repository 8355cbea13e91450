/*
 * Music1 stores a value in first, and Music2 forwards it with its own key to
 * PPL.instance.SetIvAndKey, so Music1 must be called first.
 */
using System;
using UnityEngine;

[Serializable]
public class SetMusic : MonoBehaviour
{
	public string first;

	public SetMusic()
	{
		first = "0";
	}

	public virtual void Music1(string iv)
	{
		first = iv;
	}

	public virtual void Music2(string key)
	{
		PPL.instance.SetIvAndKey(first, key);
	}

	public virtual void Main()
	{
	}
}
