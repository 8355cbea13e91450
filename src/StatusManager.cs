using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StatusManager : MonoBehaviour
{
	public static StatusManager instance;

	// Player record: PPManager.PlayerDataToGame fills these and GameToPlayerData saves them.
	public string pName = string.Empty;

	public int pBank;

	public int pSecrets;

	public int pScore;

	// Options record, in the order PPManager.OptionsToGame reads it; pMusic and pMute are the
	// per-profile "Music" and "Mute" keys.
	public int pShadowQ;

	public int pAaQ;

	public int pCarFXQ;

	public int pCameraFXQ;

	public int pTerrainQ;

	public int pMusicV;

	public int pViewQ;

	public int pLowQ;

	public int pMusic;

	public int pMute;

	/// <summary>
	/// One entry per free-roam secret, 1 once found; FreeRoamManager.secrets is indexed the same way.
	/// </summary>
	public int[] secrets = new int[20];

	/// <summary>
	/// 0 to 29 are the awards, in the order of the Awards panel rows and GameManager.awardText, 1 once
	/// earned. 30 to 33 are the shop counters: speed and pickup levels bought (0 to 24), cars owned
	/// (1 to 4), unused (0), and rim sets owned (4 to 24, rim A of each car is owned from the start).
	/// </summary>
	public int[] pAwards = new int[34];

	// Car records, per car 0 to 3, in the order PPManager.CarPrefsToGame reads them.
	public int cPurchased0;

	public int cLocked0;

	public int cColor0;

	public int cSpeed0;

	public int cPickup0;

	public int cRimsA0;

	public int cRimsB0;

	public int cRimsC0;

	public int cRimsD0;

	public int cRimsE0;

	public int cRimsF0;

	public int cCurrentRim0;

	public int cPurchased1;

	public int cLocked1;

	public int cColor1;

	public int cSpeed1;

	public int cPickup1;

	public int cRimsA1;

	public int cRimsB1;

	public int cRimsC1;

	public int cRimsD1;

	public int cRimsE1;

	public int cRimsF1;

	public int cCurrentRim1;

	public int cPurchased2;

	public int cLocked2;

	public int cColor2;

	public int cSpeed2;

	public int cPickup2;

	public int cRimsA2;

	public int cRimsB2;

	public int cRimsC2;

	public int cRimsD2;

	public int cRimsE2;

	public int cRimsF2;

	public int cCurrentRim2;

	public int cPurchased3;

	public int cLocked3;

	public int cColor3;

	public int cSpeed3;

	public int cPickup3;

	public int cRimsA3;

	public int cRimsB3;

	public int cRimsC3;

	public int cRimsD3;

	public int cRimsE3;

	public int cRimsF3;

	public int cCurrentRim3;

	/// <summary>
	/// Points for awards 0 to 29, as the Awards panel lists them.
	/// </summary>
	private int[] awardPoints = new int[]
	{
		2500, 5000, 7000, 10000, 15000, 15000, 20000, 50000, 75000, 90000,
		100000, 125000, 150000, 175000, 200000, 250000, 300000, 350000, 400000, 500000,
		600000, 650000, 750000, 800000, 900000, 1000000, 1500000, 2000000, 5000000, 10000000
	};

	/// <summary>
	/// Adds to the score only; the callers save.
	/// </summary>
	public virtual void UpdateScore(int points)
	{
		pScore += points;
	}

	/// <summary>
	/// Marks award awardNum earned and adds its points. Returns false if it was already earned.
	/// </summary>
	public virtual bool SetAward(int awardNum)
	{
		if (pAwards[awardNum] == 1)
		{
			return false;
		}
		pAwards[awardNum] = 1;
		UpdateScore(awardPoints[awardNum]);
		return true;
	}

	/// <summary>
	/// Grants an award once and shows it: the car-select banner from the car shop, the GameManager
	/// banner otherwise. Both display coroutines save the player record and the awards.
	/// </summary>
	public virtual void GiveAward(int awardNum, bool carShop)
	{
		if (!SetAward(awardNum))
		{
			return;
		}
		ShowAward(awardNum, carShop);
		ShogunCheck(carShop);
	}

	public virtual void ShowAward(int awardNum, bool carShop)
	{
		if (carShop)
		{
			GameManager.instance.StartCoroutine_Auto(GameManager.instance.DisplayCarAward(awardNum));
		}
		else
		{
			GameManager.instance.StartCoroutine_Auto(GameManager.instance.DisplayAward(awardNum));
		}
	}

	/// <summary>
	/// Awards 0 to 28 all earned grants Shogun (29). It is marked at once, so the save made by the
	/// award that completed the set includes it; its banner follows once that award's is gone.
	/// </summary>
	public virtual void ShogunCheck(bool carShop)
	{
		for (int i = 0; i < 29; i++)
		{
			if (pAwards[i] != 1)
			{
				return;
			}
		}
		if (SetAward(29))
		{
			GameManager.instance.shogun = true;
			StartCoroutine_Auto(DelayShogun(carShop));
		}
	}

	public virtual IEnumerator DelayShogun(bool carShop)
	{
		yield return new WaitForSeconds(2.5f);
		ShowAward(29, carShop);
	}

	public virtual void RaceAward(int awardNum)
	{
		GiveAward(awardNum, false);
	}

	public virtual void HotDogAward(int awardNum)
	{
		GiveAward(awardNum, false);
	}

	public virtual void InterceptorAward(int awardNum)
	{
		GiveAward(awardNum, false);
	}

	/// <summary>
	/// Explorer I for the first secret found, Explorer II once all 20 are found.
	/// </summary>
	public virtual void SecretAward()
	{
		int found = 0;
		for (int i = 0; i < secrets.Length; i++)
		{
			if (secrets[i] == 1)
			{
				found++;
			}
		}
		if (found >= 1)
		{
			GiveAward(1, false);
		}
		if (found >= 20)
		{
			GiveAward(18, false);
		}
	}

	/// <summary>
	/// Bling I, for a repaint in the car shop.
	/// </summary>
	public virtual void PaintAward()
	{
		GiveAward(0, true);
	}

	/// <summary>
	/// Smart Shopper I for the first speed or pickup level bought, Smart Shopper II once all 24 (three
	/// speed and three pickup levels on each of the four cars) are bought.
	/// </summary>
	public virtual void AddUpgrade()
	{
		CountShopItems();
		if (pAwards[30] >= 1)
		{
			GiveAward(2, true);
		}
		if (pAwards[30] >= 24)
		{
			GiveAward(22, true);
		}
		PPManager.instance.GameToAwards();
	}

	/// <summary>
	/// Big Spender I for the first car bought (car 0 is owned from the start), Big Spender II once
	/// all four are owned.
	/// </summary>
	public virtual void AddCar()
	{
		CountShopItems();
		if (pAwards[31] >= 2)
		{
			GiveAward(8, true);
		}
		if (pAwards[31] >= 4)
		{
			GiveAward(19, true);
		}
		PPManager.instance.GameToAwards();
	}

	/// <summary>
	/// Bling II for the first rim set bought (rim A of each car is owned from the start), Bling III
	/// once all six rim sets of all four cars are owned.
	/// </summary>
	public virtual void AddRim()
	{
		CountShopItems();
		if (pAwards[33] >= 5)
		{
			GiveAward(5, true);
		}
		if (pAwards[33] >= 24)
		{
			GiveAward(25, true);
		}
		PPManager.instance.GameToAwards();
	}

	/// <summary>
	/// Sets the shop counters 30, 31 and 33 from the car records, so they always match what is owned.
	/// </summary>
	public virtual void CountShopItems()
	{
		pAwards[30] = cSpeed0 + cPickup0 + cSpeed1 + cPickup1 + cSpeed2 + cPickup2 + cSpeed3 + cPickup3;
		pAwards[31] = cPurchased0 + cPurchased1 + cPurchased2 + cPurchased3;
		pAwards[33] = cRimsA0 + cRimsB0 + cRimsC0 + cRimsD0 + cRimsE0 + cRimsF0
			+ cRimsA1 + cRimsB1 + cRimsC1 + cRimsD1 + cRimsE1 + cRimsF1
			+ cRimsA2 + cRimsB2 + cRimsC2 + cRimsD2 + cRimsE2 + cRimsF2
			+ cRimsA3 + cRimsB3 + cRimsC3 + cRimsD3 + cRimsE3 + cRimsF3;
	}

	/// <summary>
	/// Runs once for a save made before awards existed (PPManager.AwardsToGame, after the car records
	/// are loaded): sets the shop counters and grants the shop awards already earned, with their
	/// points, without banners, and saves.
	/// </summary>
	public virtual void InitAwards()
	{
		CountShopItems();
		if (pAwards[30] >= 1)
		{
			SetAward(2);
		}
		if (pAwards[30] >= 24)
		{
			SetAward(22);
		}
		if (pAwards[31] >= 2)
		{
			SetAward(8);
		}
		if (pAwards[31] >= 4)
		{
			SetAward(19);
		}
		if (pAwards[33] >= 5)
		{
			SetAward(5);
		}
		if (pAwards[33] >= 24)
		{
			SetAward(25);
		}
		GameManager.instance.UpdatePlayerData(true, 0);
		PPManager.instance.GameToAwards();
	}

	public virtual void Main()
	{
		instance = (StatusManager)FindObjectOfType(typeof(StatusManager));
		if (instance == null)
		{
			Debug.Log("Could not locate a StatusManager object. You have to have exactly one StatusManager in the scene.");
		}
	}
}
