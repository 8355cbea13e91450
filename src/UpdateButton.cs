/*
 * Declares a component whose Update and Main methods do nothing.
 */
using System;
[Serializable]
public class UpdateButton : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
