/*
 * Turns this object to face the main camera every frame while it is visible, stopping when it
 * leaves view and restarting when it returns.
 */
using System.Collections;
using UnityEngine;

public class ProMarkerIcon : MonoBehaviour
{
	private Transform thisTrans;
	
	public ProMarkerIcon()
	{
	}
	
	public virtual void Awake()
	{
		this.thisTrans = this.transform;
	}
	
	public virtual void Start()
	{
		this.StartCoroutine_Auto(this.RunMarker());
	}
	
	public virtual IEnumerator RunMarker()
	{
		yield return new WaitForSeconds(0.1f);
		Transform pCam = Camera.main.transform;
		for (;;)
		{
			this.thisTrans.LookAt(pCam);
			yield return null;
		}
	}
	
	public virtual void OnBecameVisible()
	{
		this.enabled = true;
		this.StartCoroutine_Auto(this.RunMarker());
	}
	
	public virtual void OnBecameInvisible()
	{
		this.enabled = false;
		// Disabling the component does not stop coroutines, so they are stopped here explicitly.
		this.StopAllCoroutines();
	}
}
