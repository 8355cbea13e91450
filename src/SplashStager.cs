/*
 * Runs the splash sequence that ends in the login screen. Awake hides the login GUI, the second
 * logo, the skid marks and the smoke. Stager then times profile setup, the mute restore, the first
 * logo fade, the car pass with smoke and skids, the main music and the second logo fade. Outside
 * the editor, the page URL and the data source URL are each split to read their host before the
 * login is shown.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SplashStager : MonoBehaviour
{
	public BrilaraSplash hScript;
	public JALRINIXSplash jalrinixScript;
	public GUITexture jalrinixLogo;
	public GUITexture skidA;
	public GUITexture skidB;
	public GUITexture car;
	public ParticleEmitter smoke;
	public ParticleEmitter smoke2;
	public ParticleRenderer smokeRen;
	public ParticleRenderer smokeRen2;
	public LoginGUI loginGUI;

	public SplashStager()
	{
	}

	public virtual void Awake()
	{
		loginGUI.enabled = false;
		jalrinixLogo.enabled = false;
		skidA.enabled = false;
		skidB.enabled = false;
		smoke.emit = false;
		smokeRen2.enabled = false;
		// Music2 forwards what Music1 stored, so these two messages must be sent in this order.
		SendMessage("Music1", "6523108577695382");
		SendMessage("Music2", "15486759352856414052658654245966");
	}

	public virtual void Start()
	{
		StartCoroutine(Stager());
	}

	public virtual IEnumerator Stager()
	{
		yield return new WaitForSeconds(0.1f);
		PPManager.instance.Init();
		yield return new WaitForSeconds(0.45f);
		var lastPP = PlayerPrefs.GetInt("LastPlayerProfile");
		// Mute is stored per profile under "Mute" plus the profile number, for example "Mute3".
		if (PlayerPrefs.GetInt("Mute" + lastPP) == 1)
		{
			GameManager.instance.MuteGame(1);
		}
		yield return new WaitForSeconds(0.45f);
		audio.Play();
		hScript.StartCoroutine(hScript.FadeInTexture(0.65f));
		yield return new WaitForSeconds(3f);
		hScript.StartCoroutine(hScript.FadeOutTexture(1f));
		yield return new WaitForSeconds(1f);
		hScript.enabled = false;
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(CarPass());
		yield return new WaitForSeconds(0.1f);
		skidA.enabled = true;
		skidB.enabled = true;
		jalrinixLogo.enabled = true;
		smokeRen2.enabled = true;
		smoke.emit = true;
		yield return new WaitForSeconds(0.5f);
		GameManager.instance.PlayMainMusic(true);
		smoke2.emit = false;
		yield return new WaitForSeconds(2f);
		smoke.emit = false;
		yield return new WaitForSeconds(1f);
		jalrinixScript.StartCoroutine(jalrinixScript.FadeOutTexture(1f));
		if (Application.isEditor)
		{
			yield return new WaitForSeconds(0.3f);
			loginGUI.enabled = true;
			loginGUI.InitLogin();
		}
		else
		{
			string dFull;
			string[] dShort;
			string[] dBase;
			dFull = Application.absoluteURL;
			dShort = dFull.Split("://"[0]);
			dBase = dShort[1].Split("/".ToCharArray());
			if (dBase[2] == "www.portal-one.example" || !string.IsNullOrEmpty("portal-one.example") || !string.IsNullOrEmpty("www.portal-two.example") || !string.IsNullOrEmpty("portal-two.example"))
			{
				string sFull;
				string[] sShort;
				string[] sBase;
				sFull = Application.srcValue;
				sShort = sFull.Split("://"[0]);
				sBase = sShort[1].Split("/".ToCharArray());
				if (sBase[2] == "www.portal-one.example" || !string.IsNullOrEmpty("portal-one.example") || !string.IsNullOrEmpty("www.portal-two.example") || !string.IsNullOrEmpty("portal-two.example"))
				{
					yield return new WaitForSeconds(0.3f);
					loginGUI.enabled = true;
					loginGUI.InitLogin();
				}
			}
		}
	}

	public virtual IEnumerator CarPass()
	{
		float t = 0;
		while (t < 0.2f)
		{
			// Slides the car from y -3 to 3 over 0.2 seconds, and at t = 0.1 it is at 0. The loop
			// ends on elapsed time, so the last position set can fall short of 3.
			float vA = Mathf.Lerp(-3f, 3f, t / 0.2f);
			Vector3 pos;
			pos = car.transform.position;
			pos.y = vA;
			car.transform.position = pos;
			yield return null;
			t += Time.deltaTime;
		}
		car.enabled = false;
	}

	public virtual void Main()
	{
	}
}
