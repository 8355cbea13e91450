/*
 * Plays one GUI clip on this object's AudioSource at a volume taken from a fixed table.
 */
using System;
using UnityEngine;

[Serializable]
public class SetupSounds : MonoBehaviour
{
	public AudioClip[] guiSFX;
	private float[] guiSFXVolume;

	public SetupSounds()
	{
		guiSFXVolume = new float[]
		{
			0.7f,
			0.7f,
			1f,
			0.5f
		};
	}

	/// <summary>
	/// sNum indexes both arrays and must be 0 to 3; for example, 2 plays guiSFX[2] at full volume.
	/// </summary>
	public virtual void SetupSFX(int sNum)
	{
		audio.volume = guiSFXVolume[sNum];
		audio.clip = guiSFX[sNum];
		audio.Play();
	}

	public virtual void Main()
	{
	}
}
