/*
 * Manages a boost meter kept between 0 and 1. Holding Fire1 doubles the car's boostMod, raises
 * maxRPM by 1000 and burns boost each frame, with a kick that shrinks as speed rises. In
 * interceptor mode a drained meter refills over time. Otherwise boost comes from gimbal, markers
 * and resets, and overflow is collected in boostSurplus for the race manager. Main must set parent
 * before a kick can apply force.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TurboP : MonoBehaviour {


	public CarP carScript;

	Rigidbody parent;

	public bool interceptor = true;
	public float boost;
	public float boostSurplus;
	public float burnRate = 0.2f;
	public ParticleEmitter exhaust;
	public Light exhaustLT;
	public bool boosting;
	public bool charging;
	public bool kick;
	public bool addResetBoost;
	public bool boostL = true;

	int baseRPM;
	int boostRPM;

	public void Awake () {
		if(GameManager.instance.lowQ) {
			boostL = false;
			// Low quality turns off the exhaust light and drops its reference, and boostL guards
			// each later use of it.
			exhaustLT = null;
		}
		burnRate = 0.2f;
		baseRPM = carScript.maxRPM;
		boostRPM = baseRPM  + 1000;
		// Game mode 0 turns off interceptor charging; any other mode turns it on.
		if(GameManager.instance.gameMode == 0) {		//Highway Mode..
			interceptor = false;
		}
		else {											//Freeway Mode...
			interceptor = true;
		}
	}

	public void InitBoost () {						//Check which boost to init..
		boostSurplus = 0;
		exhaust.emit = false;
		if(boostL) {
			exhaustLT.enabled = false;
		}
		if(interceptor) {
			charging = true;
			StartCoroutine(IntChargeBoost());
		}
		else {
			StartCoroutine(SetResetBoost());
		}
	}

	public IEnumerator SetResetBoost () {
		// After 12 seconds, each reset adds a full boost.
		yield return new WaitForSeconds(12.0f);
		addResetBoost = true;
	}

	public void Update () {
		if(Input.GetButtonDown ("Fire1") && boost > 0 && carScript.queryUserInput) {
			carScript.boostMod = 2.0f;
			carScript.maxRPM = carScript.baseRPM + 1000;
			exhaust.emit = true;
			if(boostL) {
				exhaustLT.enabled = true;
			}
			StartCoroutine(Booster());
			boosting = true;
			StartCoroutine(BurnBoost());
		}
		if(Input.GetButtonUp ("Fire1") && boosting) {
			StopBoost();
		}
	}

	public IEnumerator Booster () {
		if(!kick) {
			var cSpeed = carScript.carSpeed;
			kick = true;
			Camera.main.SendMessage("CameraShake", true);
			audio.Play();
			// Example: at speed 60 the kick is 14 - 20/40 * 14 = 7; below 40 it is the full 14,
			// and at 80 or more there is none.
			if(cSpeed < 80) {
				if(cSpeed < 40) {
					parent.AddForce(transform.forward * 14.0f, ForceMode.VelocityChange);
				}
				else {
					var kickAmount =  14.0f - ((cSpeed - 40)/40.0f * 14.0f);
					parent.AddForce(transform.forward * kickAmount, ForceMode.VelocityChange);
				}
			}
		}

		yield return new WaitForSeconds(1.0f);
		kick = false;
	}

	public IEnumerator BurnBoost () {
		charging = false;
		while(boosting) {
			// At burnRate 0.2, a full meter lasts five seconds of boosting.
			boost = boost -  burnRate * Time.deltaTime;
			if(boost < 0) {
				boost = 0;
				StopBoost();
			}
		yield return null;
		}
	}

	public void StopBoost () {
		carScript.boostMod = 1.0f;
		carScript.maxRPM = carScript.baseRPM;
		exhaust.emit = false;
		if(boostL) {
			exhaustLT.enabled = false;
		}
		boosting = false;
		if(interceptor) {
			// Recharge starts only when the meter is nearly empty; releasing early keeps the
			// remaining boost without any refill.
			if(boost < 0.1f) {
				charging = true;
				StartCoroutine(IntChargeBoost());
			}
		}
	}

	public IEnumerator IntChargeBoost () {
		while(charging) {
			// Refills at the same rate it burns, so going from empty to full takes about five
			// seconds.
			boost = boost + burnRate * Time.deltaTime;
			if(boost > 1) {
				charging = false;
				boost = 1;
			}
			yield return null;
		}
	}

	public void GimbalToBoost (float gimbal) {
		// Example: gimbal 280 adds 0.5; a gimbal of 140 or less adds nothing.
		if(gimbal > 140) {
			boost = boost + gimbal/560;
			if(boost > 1) {
				// Only the overflow above 1 is kept as surplus.
				boostSurplus += (boost - 1);
				boost = 1;
			}
		}
	}

	public void ProMarkerToBoost () {
		boost += 1;
		if(boost > 1) {
			boostSurplus += boost - 1;
			boost = 1;
		}
	}

	public void ResetToBoost () {
		// Clears the car's gimbal and boostTemp, so any gimbal built up so far is lost on reset.
		carScript.gimbal = 0;
		carScript.boostTemp = 0;
		if(addResetBoost) {
			boost += 1;
			if(boost > 1) {
				boost = 1;
			}
		}
	}

	public void PostSurplus () {
		RaceManager.instance.SetBoost(boostSurplus);
	}

	public void Main () {
		parent = transform.root.rigidbody;
	}
}
