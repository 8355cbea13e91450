/*
 * Tracks whether cars A1 and A2 are on one leg between startWP and endWP. When a car reaches
 * LegSelect, SetNextLeg picks a random entry of nextLegs, which must not be empty, and asks
 * InterceptorManager to open it. After both cars have left, the leg closes and endWP loops back to
 * startWP.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LegCTRL : MonoBehaviour {
	public WayPoint startWP;
	public WayPoint endWP;
	public int thisLeg;
	public int[] nextLegs;
	public bool car1;
	public bool car2;
	public bool easyMode;
	public bool legNotSet=true;
	private int next;
	public int nLeg;
	public void IsStart ( bool start ) {
		if (start) startWP.SendMessage("ResetStart");
	}

	public void CarIn1 (  ) {
		car1 = true;
	}

	public void CarIn2 (  ) {
		car2 = true;
	}

	public void SetNextLeg ( int car ) {
		// In easy mode the calls alternate: the first draws a leg and the second reuses that draw,
		// so two calls in a row open the same next leg.
		if (easyMode) {
			if (legNotSet) {
				legNotSet=false;
				next = Random.Range(0,nextLegs.Length);
				nLeg = nextLegs[next];
				InterceptorManager.instance.OpenLeg(thisLeg,nLeg,car);
			}
			else {
				legNotSet=true;
				nLeg = nextLegs[next];
				InterceptorManager.instance.OpenLeg(thisLeg,nLeg,car);
			}
		}
		else {
			next = Random.Range(0,nextLegs.Length);
			nLeg = nextLegs[next];
			InterceptorManager.instance.OpenLeg(thisLeg,nLeg,car);
		}
	}

	public void EasyMode ( bool setAs ) {
		easyMode = setAs;
	}
	

	public void AttachNextWP ( WayPoint nWP ) {
		endWP.next = nWP;
	}

	public void AttachLastWP (  ) {
		InterceptorManager.instance.ConnectWP(startWP);	
	}

	public IEnumerator CarOut1() {
		if (car1) {
			car1 = false;
			if (!car2) {
				yield return new WaitForSeconds(0.2f);
				endWP.next = startWP;
				InterceptorManager.instance.CloseLeg(thisLeg);
			}
		}
	}

	public IEnumerator CarOut2() {
		if (car2) {
			car2 = false;
			if (!car1) {
				yield return new WaitForSeconds(0.2f);
				endWP.next = startWP;
				InterceptorManager.instance.CloseLeg(thisLeg);
			}
		}
	}
}
