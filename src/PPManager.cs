/*
 * Keeps up to three player profiles in Unity PlayerPrefs and moves them to and from the shared
 * StatusManager.instance fields. Each stored record (player, options, secrets, awards, and one per
 * car) is a tab-joined list of values. It is run through PPL.Encrypt before SetString, and on the
 * way back through PPL.Decrypt, Split and int.Parse. Init seeds or upgrades the stored keys at
 * startup, the *ToGame methods load a given profile number into StatusManager, and the GameTo*
 * methods write StatusManager back under the profileNumber field. PlayerDataToGame is the method
 * that sets profileNumber, so it has to run before any GameTo* call if a profile is to be saved
 * under its own keys.
 */
using System;
using UnityEngine;

[Serializable]
public class PPManager : MonoBehaviour {
    /// <summary>
    /// Static handle to this component, assigned only by Main through a scene search; it stays null
    /// until Main has run.
    /// </summary>
    public static PPManager instance;
    /// <summary>
    /// Profile whose keys every GameTo* method writes. PlayerDataToGame sets it, while the loading
    /// methods take their own profile argument instead.
    /// </summary>
    public int profileNumber;
    private string[] profileStats;
    private string[] newProfileStats;

    /// <summary>
    /// Sets starting arrays; PlayerDataToGame later replaces newProfileStats with the split stored
    /// record, so from then on its length follows that record.
    /// </summary>
    public PPManager() {
        profileStats = new string[] {
            "Name",
            "0",
            "0"
        };
        newProfileStats = new string[] {
            "Name",
            "0",
            "0",
            "0"
        };
    }

    /// <summary>
    /// Runs at startup: a missing FirstPlay key means nothing is stored yet, so profiles 1 to 3 are
    /// fully seeded; otherwise two guarded upgrade steps add keys that older saves lack.
    /// </summary>
    public virtual void Init() {
        // The -1 default tells a missing key apart from any stored value, because GetInt would
        // otherwise return 0 for a missing key.
        if (PlayerPrefs.GetInt("FirstPlay", -1) == -1) {
            PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefs.SetInt("LastPlayerProfile", 1);
            PlayerPrefs.SetInt("AActive", 1);
            // InitPrefs also writes Mute, Music, UpdateP, car and award keys, and AActive is set
            // just above, so a fresh install never enters the upgrade branches later.
            InitPrefs(1);
            InitPrefs(2);
            InitPrefs(3);
        } else  {
            // Saves that predate the per-profile Mute and Music keys get them here (unmuted, music
            // 1), and the last profile is reset to 1.
            if (PlayerPrefs.GetInt("Mute1", -1) == -1) {
                PlayerPrefs.SetInt("LastPlayerProfile", 1);
                PlayerPrefs.SetInt("Mute1", 0);
                PlayerPrefs.SetInt("Music1", 1);
                PlayerPrefs.SetInt("Mute2", 0);
                PlayerPrefs.SetInt("Music2", 1);
                PlayerPrefs.SetInt("Mute3", 0);
                PlayerPrefs.SetInt("Music3", 1);
            }
            // Without AActive, each player record is rebuilt to four fields and the awards are
            // reset. UpdateP is cleared so that AwardsToGame calls StatusManager.InitAwards once
            // for each profile. This must finish before PlayerDataToGame reads field index 3.
            if (PlayerPrefs.GetInt("AActive", -1) == -1) {
                PlayerPrefs.SetInt("AActive", 1);
                SetNewPlayerData(1);
                SetNewPlayerData(2);
                SetNewPlayerData(3);
                PlayerPrefs.SetInt("UpdateP1", 0);
                PlayerPrefs.SetInt("UpdateP2", 0);
                PlayerPrefs.SetInt("UpdateP3", 0);
                InitAwardData(1);
                InitAwardData(2);
                InitAwardData(3);
            }
        }
    }

    /// <summary>
    /// Fades sound only when the mute flag changes between the old and new profile. Example: Mute1
    /// = 1 and Mute2 = 0, switching 1 to 2 calls FadeInSound; switching 2 to 1 calls FadeOutSound;
    /// equal flags or the same profile do nothing.
    /// </summary>
    public virtual void SetLastPlayerProfile(int pNumber) {
        int oldP = PlayerPrefs.GetInt("LastPlayerProfile");
        // GetInt without a default returns 0 for a missing key, so a profile that has no Mute key
        // counts as unmuted here.
        if (oldP != pNumber) if (PlayerPrefs.GetInt("Mute" + oldP) == 1 && PlayerPrefs.GetInt("Mute" + pNumber) == 0) GameManager.instance.FadeInSound(); else  if (PlayerPrefs.GetInt("Mute" + oldP) == 0 && PlayerPrefs.GetInt("Mute" + pNumber) == 1) GameManager.instance.FadeOutSound();
        PlayerPrefs.SetInt("LastPlayerProfile", pNumber);
    }

    /// <summary>
    /// Upgrades a stored player record by keeping its first three fields and adding a fourth field
    /// of 0, for example "Name\t10000\t0" becomes "Name\t10000\t0\t0". Any fields after the third
    /// are dropped. The record must split into at least three fields, or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public virtual void SetNewPlayerData(int pNumber) {
        string encrypted = PlayerPrefs.GetString("Player" + pNumber);
        string record = PPL.Decrypt(encrypted);
        string[] fields = record.Split("\t"[0]);
        // Deleting and then setting the same key leaves only the rebuilt record stored.
        PlayerPrefs.DeleteKey("Player" + pNumber);
        string newRecord = fields[0] + "\t" + fields[1] + "\t" + fields[2] + "\t" + 0;
        string newEncrypted = PPL.Encrypt(newRecord);
        PlayerPrefs.SetString("Player" + pNumber, newEncrypted);
    }

    /// <summary>
    /// Loads a profile's player record into StatusManager and makes pNumber the profile that later
    /// GameTo* calls write. The record needs four fields, and fields 1 to 3 must be integers for
    /// int.Parse, which otherwise throws FormatException.
    /// </summary>
    public virtual void PlayerDataToGame(int pNumber, string pName) {
        profileNumber = pNumber;
        string encrypted = PlayerPrefs.GetString("Player" + profileNumber);
        string record = PPL.Decrypt(encrypted);
        newProfileStats = record.Split("\t"[0]);
        bool newName = false;
        // A name passed in that differs from the stored one replaces it, and the change is saved
        // at the end of the method.
        if (newProfileStats[0] != pName) {
            newName = true;
            newProfileStats[0] = pName;
        }
        StatusManager.instance.pName = newProfileStats[0];
        StatusManager.instance.pBank = int.Parse(newProfileStats[1]);
        StatusManager.instance.pSecrets = int.Parse(newProfileStats[2]);
        StatusManager.instance.pScore = int.Parse(newProfileStats[3]);
        // The save comes after all four StatusManager assignments because GameToPlayerData
        // rebuilds the record from those fields, not from newProfileStats.
        if (newName) GameToPlayerData();
    }

    public virtual void GameToPlayerData() {
        // Field order is name, bank, secrets, score, the same order PlayerDataToGame parses. The
        // name must not contain a tab, because tabs separate the fields.
        string record = StatusManager.instance.pName + "\t" + StatusManager.instance.pBank + "\t" + StatusManager.instance.pSecrets + "\t" + StatusManager.instance.pScore;
        string encrypted = PPL.Encrypt(record);
        PlayerPrefs.SetString("Player" + profileNumber, encrypted);
    }

    /// <summary>
    /// Writes default records for one profile. Traced through the loading methods, the player
    /// record gives pBank 10000 and pSecrets and pScore 0. The secrets record has the 20 zero
    /// fields SecretsToGame reads.
    /// </summary>
    public virtual void InitPrefs(int pNumber) {
        string playerRecord = "Name\t" + 10000 + "\t" + 0 + "\t" + "0";
        string encryptedPlayer = PPL.Encrypt(playerRecord);
        PlayerPrefs.SetString("Player" + pNumber, encryptedPlayer);
        string secretsRecord = "0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0";
        string encryptedSecrets = PPL.Encrypt(secretsRecord);
        PlayerPrefs.SetString("Secrets" + pNumber, encryptedSecrets);
        // Eight fields in the order OptionsToGame reads them: pShadowQ 1, pAaQ 0, pCarFXQ 1,
        // pCameraFXQ 2, pTerrainQ 1, pMusicV 0, pViewQ 0, pLowQ 0.
        string optionsRecord = "1\t" + 0 + "\t" + 1 + "\t" + 2 + "\t" + 1 + "\t" + 0 + "\t" + 0 + "\t" + 0;
        string encryptedOptions = PPL.Encrypt(optionsRecord);
        PlayerPrefs.SetString("Options" + pNumber, encryptedOptions);
        PlayerPrefs.SetInt("Mute" + pNumber, 0);
        PlayerPrefs.SetInt("Music" + pNumber, 1);
        // UpdateP set to 1 means AwardsToGame will not call StatusManager.InitAwards for a freshly
        // seeded profile.
        PlayerPrefs.SetInt("UpdateP" + pNumber, 1);
        InitCarData(pNumber);
        InitAwardData(pNumber);
    }

    /// <summary>
    /// Writes four 12-field car records under keys Car0p to Car3p plus the profile number, matching
    /// the keys CarPrefsToGame builds from "Car" + n + "p". Traced through that method, car 0
    /// starts with cPurchased 1 and cColor 3, and car 3 with cLocked 1 and cColor 7. Every car
    /// starts with cRimsA 1 and cCurrentRim 0.
    /// </summary>
    public virtual void InitCarData(int pNumber) {
        string car0Record = "1\t" + 0 + "\t" + 3 + "\t" + "0" + "\t" + 0 + "\t" + "1" + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0;
        string encryptedCar0 = PPL.Encrypt(car0Record);
        PlayerPrefs.SetString("Car0p" + pNumber, encryptedCar0);
        string car1Record = "0" + "\t" + 0 + "\t" + 2 + "\t" + 0 + "\t" + 0 + "\t" + "1" + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0;
        string encryptedCar1 = PPL.Encrypt(car1Record);
        PlayerPrefs.SetString("Car1p" + pNumber, encryptedCar1);
        string car2Record = "0" + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + "1" + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0;
        string encryptedCar2 = PPL.Encrypt(car2Record);
        PlayerPrefs.SetString("Car2p" + pNumber, encryptedCar2);
        string car3Record = "0" + "\t" + 1 + "\t" + 7 + "\t" + 0 + "\t" + 0 + "\t" + "1" + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0 + "\t" + 0;
        string encryptedCar3 = PPL.Encrypt(car3Record);
        PlayerPrefs.SetString("Car3p" + pNumber, encryptedCar3);
    }

    /// <summary>
    /// The record has 34 fields, one for each index AwardsToGame reads. Index 31 is 1, index 33 is
    /// 4 and the rest are 0, so index 29 starts at 0 and a fresh profile does not set shogun.
    /// </summary>
    public virtual void InitAwardData(int pNumber) {
        string record = "0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t1\t0\t4";
        string encrypted = PPL.Encrypt(record);
        PlayerPrefs.SetString("Awards" + pNumber, encrypted);
    }

    /// <summary>
    /// Reads the eight option fields by index, so the stored record needs at least eight integer
    /// fields. Music and Mute are kept as separate plain int keys, which lets SetLastPlayerProfile
    /// read Mute without decrypting anything.
    /// </summary>
    public virtual void OptionsToGame(int pNumber) {
        string encrypted = PlayerPrefs.GetString("Options" + pNumber);
        string record = PPL.Decrypt(encrypted);
        string[] fields = record.Split("\t"[0]);
        StatusManager.instance.pShadowQ = int.Parse((fields[0]));
        StatusManager.instance.pAaQ = int.Parse((fields[1]));
        StatusManager.instance.pCarFXQ = int.Parse((fields[2]));
        StatusManager.instance.pCameraFXQ = int.Parse((fields[3]));
        StatusManager.instance.pTerrainQ = int.Parse((fields[4]));
        StatusManager.instance.pMusicV = int.Parse((fields[5]));
        StatusManager.instance.pViewQ = int.Parse((fields[6]));
        StatusManager.instance.pLowQ = int.Parse((fields[7]));
        StatusManager.instance.pMusic = PlayerPrefs.GetInt("Music" + pNumber);
        StatusManager.instance.pMute = PlayerPrefs.GetInt("Mute" + pNumber);
    }

    /// <summary>
    /// Copies exactly indices 0 to 19. A record with fewer fields throws, and any fields past 19
    /// are ignored. StatusManager.secrets must have at least 20 slots.
    /// </summary>
    public virtual void SecretsToGame(int pNumber) {
        string encrypted = PlayerPrefs.GetString("Secrets" + pNumber);
        string record = PPL.Decrypt(encrypted);
        string[] fields = record.Split("\t"[0]);
        StatusManager.instance.secrets[0] = int.Parse((fields[0]));
        StatusManager.instance.secrets[1] = int.Parse((fields[1]));
        StatusManager.instance.secrets[2] = int.Parse((fields[2]));
        StatusManager.instance.secrets[3] = int.Parse((fields[3]));
        StatusManager.instance.secrets[4] = int.Parse((fields[4]));
        StatusManager.instance.secrets[5] = int.Parse((fields[5]));
        StatusManager.instance.secrets[6] = int.Parse((fields[6]));
        StatusManager.instance.secrets[7] = int.Parse((fields[7]));
        StatusManager.instance.secrets[8] = int.Parse((fields[8]));
        StatusManager.instance.secrets[9] = int.Parse((fields[9]));
        StatusManager.instance.secrets[10] = int.Parse((fields[10]));
        StatusManager.instance.secrets[11] = int.Parse((fields[11]));
        StatusManager.instance.secrets[12] = int.Parse((fields[12]));
        StatusManager.instance.secrets[13] = int.Parse((fields[13]));
        StatusManager.instance.secrets[14] = int.Parse((fields[14]));
        StatusManager.instance.secrets[15] = int.Parse((fields[15]));
        StatusManager.instance.secrets[16] = int.Parse((fields[16]));
        StatusManager.instance.secrets[17] = int.Parse((fields[17]));
        StatusManager.instance.secrets[18] = int.Parse((fields[18]));
        StatusManager.instance.secrets[19] = int.Parse((fields[19]));
    }

    /// <summary>
    /// Copies all 34 award fields before acting on them, so the UpdateP step and the index 29 check
    /// below see the loaded values.
    /// </summary>
    public virtual void AwardsToGame(int pNumber) {
        string encrypted = PlayerPrefs.GetString("Awards" + pNumber);
        string record = PPL.Decrypt(encrypted);
        string[] fields = record.Split("\t"[0]);
        StatusManager.instance.pAwards[0] = int.Parse((fields[0]));
        StatusManager.instance.pAwards[1] = int.Parse((fields[1]));
        StatusManager.instance.pAwards[2] = int.Parse((fields[2]));
        StatusManager.instance.pAwards[3] = int.Parse((fields[3]));
        StatusManager.instance.pAwards[4] = int.Parse((fields[4]));
        StatusManager.instance.pAwards[5] = int.Parse((fields[5]));
        StatusManager.instance.pAwards[6] = int.Parse((fields[6]));
        StatusManager.instance.pAwards[7] = int.Parse((fields[7]));
        StatusManager.instance.pAwards[8] = int.Parse((fields[8]));
        StatusManager.instance.pAwards[9] = int.Parse((fields[9]));
        StatusManager.instance.pAwards[10] = int.Parse((fields[10]));
        StatusManager.instance.pAwards[11] = int.Parse((fields[11]));
        StatusManager.instance.pAwards[12] = int.Parse((fields[12]));
        StatusManager.instance.pAwards[13] = int.Parse((fields[13]));
        StatusManager.instance.pAwards[14] = int.Parse((fields[14]));
        StatusManager.instance.pAwards[15] = int.Parse((fields[15]));
        StatusManager.instance.pAwards[16] = int.Parse((fields[16]));
        StatusManager.instance.pAwards[17] = int.Parse((fields[17]));
        StatusManager.instance.pAwards[18] = int.Parse((fields[18]));
        StatusManager.instance.pAwards[19] = int.Parse((fields[19]));
        StatusManager.instance.pAwards[20] = int.Parse((fields[20]));
        StatusManager.instance.pAwards[21] = int.Parse((fields[21]));
        StatusManager.instance.pAwards[22] = int.Parse((fields[22]));
        StatusManager.instance.pAwards[23] = int.Parse((fields[23]));
        StatusManager.instance.pAwards[24] = int.Parse((fields[24]));
        StatusManager.instance.pAwards[25] = int.Parse((fields[25]));
        StatusManager.instance.pAwards[26] = int.Parse((fields[26]));
        StatusManager.instance.pAwards[27] = int.Parse((fields[27]));
        StatusManager.instance.pAwards[28] = int.Parse((fields[28]));
        StatusManager.instance.pAwards[29] = int.Parse((fields[29]));
        StatusManager.instance.pAwards[30] = int.Parse((fields[30]));
        StatusManager.instance.pAwards[31] = int.Parse((fields[31]));
        StatusManager.instance.pAwards[32] = int.Parse((fields[32]));
        StatusManager.instance.pAwards[33] = int.Parse((fields[33]));
        // UpdateP is 0 only after Init's upgrade branch. In that case InitAwards runs once on the
        // loaded awards, and the flag is then set to 1 so later loads skip it.
        if (PlayerPrefs.GetInt("UpdateP" + pNumber) == 0) {
            StatusManager.instance.InitAwards();
            PlayerPrefs.SetInt("UpdateP" + pNumber, 1);
        }
        // Checked after InitAwards has had its chance to run. This method only ever sets shogun to
        // true and never clears it.
        if (StatusManager.instance.pAwards[29] == 1) GameManager.instance.shogun = true;
    }

    /// <summary>
    /// Loads one car's 12 fields into its numbered StatusManager fields. A cNumber outside 0 to 3
    /// matches no branch and loads nothing.
    /// </summary>
    public virtual void CarPrefsToGame(int cNumber, int pNumber) {
        if (cNumber == 0) {
            string encrypted = PlayerPrefs.GetString("Car0" + "p" + pNumber);
            string record = PPL.Decrypt(encrypted);
            string[] fields = record.Split("\t"[0]);
            StatusManager.instance.cPurchased0 = int.Parse((fields[0]));
            StatusManager.instance.cLocked0 = int.Parse((fields[1]));
            StatusManager.instance.cColor0 = int.Parse((fields[2]));
            StatusManager.instance.cSpeed0 = int.Parse((fields[3]));
            StatusManager.instance.cPickup0 = int.Parse((fields[4]));
            StatusManager.instance.cRimsA0 = int.Parse((fields[5]));
            StatusManager.instance.cRimsB0 = int.Parse((fields[6]));
            StatusManager.instance.cRimsC0 = int.Parse((fields[7]));
            StatusManager.instance.cRimsD0 = int.Parse((fields[8]));
            StatusManager.instance.cRimsE0 = int.Parse((fields[9]));
            StatusManager.instance.cRimsF0 = int.Parse((fields[10]));
            StatusManager.instance.cCurrentRim0 = int.Parse((fields[11]));
        } else if (cNumber == 1) {
            string encrypted = PlayerPrefs.GetString("Car1" + "p" + pNumber);
            string record = PPL.Decrypt(encrypted);
            string[] fields = record.Split("\t"[0]);
            StatusManager.instance.cPurchased1 = int.Parse((fields[0]));
            StatusManager.instance.cLocked1 = int.Parse((fields[1]));
            StatusManager.instance.cColor1 = int.Parse((fields[2]));
            StatusManager.instance.cSpeed1 = int.Parse((fields[3]));
            StatusManager.instance.cPickup1 = int.Parse((fields[4]));
            StatusManager.instance.cRimsA1 = int.Parse((fields[5]));
            StatusManager.instance.cRimsB1 = int.Parse((fields[6]));
            StatusManager.instance.cRimsC1 = int.Parse((fields[7]));
            StatusManager.instance.cRimsD1 = int.Parse((fields[8]));
            StatusManager.instance.cRimsE1 = int.Parse((fields[9]));
            StatusManager.instance.cRimsF1 = int.Parse((fields[10]));
            StatusManager.instance.cCurrentRim1 = int.Parse((fields[11]));
        } else if (cNumber == 2) {
            string encrypted = PlayerPrefs.GetString("Car2" + "p" + pNumber);
            string record = PPL.Decrypt(encrypted);
            string[] fields = record.Split("\t"[0]);
            StatusManager.instance.cPurchased2 = int.Parse((fields[0]));
            StatusManager.instance.cLocked2 = int.Parse((fields[1]));
            StatusManager.instance.cColor2 = int.Parse((fields[2]));
            StatusManager.instance.cSpeed2 = int.Parse((fields[3]));
            StatusManager.instance.cPickup2 = int.Parse((fields[4]));
            StatusManager.instance.cRimsA2 = int.Parse((fields[5]));
            StatusManager.instance.cRimsB2 = int.Parse((fields[6]));
            StatusManager.instance.cRimsC2 = int.Parse((fields[7]));
            StatusManager.instance.cRimsD2 = int.Parse((fields[8]));
            StatusManager.instance.cRimsE2 = int.Parse((fields[9]));
            StatusManager.instance.cRimsF2 = int.Parse((fields[10]));
            StatusManager.instance.cCurrentRim2 = int.Parse((fields[11]));
        } else if (cNumber == 3) {
            string encrypted = PlayerPrefs.GetString("Car3" + "p" + pNumber);
            string record = PPL.Decrypt(encrypted);
            string[] fields = record.Split("\t"[0]);
            StatusManager.instance.cPurchased3 = int.Parse((fields[0]));
            StatusManager.instance.cLocked3 = int.Parse((fields[1]));
            StatusManager.instance.cColor3 = int.Parse((fields[2]));
            StatusManager.instance.cSpeed3 = int.Parse((fields[3]));
            StatusManager.instance.cPickup3 = int.Parse((fields[4]));
            StatusManager.instance.cRimsA3 = int.Parse((fields[5]));
            StatusManager.instance.cRimsB3 = int.Parse((fields[6]));
            StatusManager.instance.cRimsC3 = int.Parse((fields[7]));
            StatusManager.instance.cRimsD3 = int.Parse((fields[8]));
            StatusManager.instance.cRimsE3 = int.Parse((fields[9]));
            StatusManager.instance.cRimsF3 = int.Parse((fields[10]));
            StatusManager.instance.cCurrentRim3 = int.Parse((fields[11]));
        }
    }

    /// <summary>
    /// Saves under profileNumber rather than an argument, so PlayerDataToGame must already have
    /// selected the profile. Field order must stay the same as the indices OptionsToGame reads.
    /// </summary>
    public virtual void GameToOptions() {
        string record = StatusManager.instance.pShadowQ + "\t" + StatusManager.instance.pAaQ + "\t" + StatusManager.instance.pCarFXQ + "\t" + StatusManager.instance.pCameraFXQ + "\t" + StatusManager.instance.pTerrainQ + "\t" + StatusManager.instance.pMusicV + "\t" + StatusManager.instance.pViewQ + "\t" + StatusManager.instance.pLowQ;
        string encrypted = PPL.Encrypt(record);
        PlayerPrefs.SetString("Options" + profileNumber, encrypted);
        // Music and Mute go to their own int keys, outside the encrypted record, which is where
        // OptionsToGame and SetLastPlayerProfile read them.
        PlayerPrefs.SetInt("Music" + profileNumber, StatusManager.instance.pMusic);
        PlayerPrefs.SetInt("Mute" + profileNumber, StatusManager.instance.pMute);
    }

    /// <summary>
    /// Writes one car under profileNumber, with fields in the same order that CarPrefsToGame reads.
    /// A carNum outside 0 to 3 writes nothing.
    /// </summary>
    public virtual void GameToCarPrefs(int carNum) {
        if (carNum == 0) {
            string record = StatusManager.instance.cPurchased0 + "\t" + StatusManager.instance.cLocked0 + "\t" + StatusManager.instance.cColor0 + "\t" + StatusManager.instance.cSpeed0 + "\t" + StatusManager.instance.cPickup0 + "\t" + StatusManager.instance.cRimsA0 + "\t" + StatusManager.instance.cRimsB0 + "\t" + StatusManager.instance.cRimsC0 + "\t" + StatusManager.instance.cRimsD0 + "\t" + StatusManager.instance.cRimsE0 + "\t" + StatusManager.instance.cRimsF0 + "\t" + StatusManager.instance.cCurrentRim0;
            string encrypted = PPL.Encrypt(record);
            PlayerPrefs.SetString("Car0" + "p" + profileNumber, encrypted);
        } else if (carNum == 1) {
            string record = StatusManager.instance.cPurchased1 + "\t" + StatusManager.instance.cLocked1 + "\t" + StatusManager.instance.cColor1 + "\t" + StatusManager.instance.cSpeed1 + "\t" + StatusManager.instance.cPickup1 + "\t" + StatusManager.instance.cRimsA1 + "\t" + StatusManager.instance.cRimsB1 + "\t" + StatusManager.instance.cRimsC1 + "\t" + StatusManager.instance.cRimsD1 + "\t" + StatusManager.instance.cRimsE1 + "\t" + StatusManager.instance.cRimsF1 + "\t" + StatusManager.instance.cCurrentRim1;
            string encrypted = PPL.Encrypt(record);
            PlayerPrefs.SetString("Car1" + "p" + profileNumber, encrypted);
        } else if (carNum == 2) {
            string record = StatusManager.instance.cPurchased2 + "\t" + StatusManager.instance.cLocked2 + "\t" + StatusManager.instance.cColor2 + "\t" + StatusManager.instance.cSpeed2 + "\t" + StatusManager.instance.cPickup2 + "\t" + StatusManager.instance.cRimsA2 + "\t" + StatusManager.instance.cRimsB2 + "\t" + StatusManager.instance.cRimsC2 + "\t" + StatusManager.instance.cRimsD2 + "\t" + StatusManager.instance.cRimsE2 + "\t" + StatusManager.instance.cRimsF2 + "\t" + StatusManager.instance.cCurrentRim2;
            string encrypted = PPL.Encrypt(record);
            PlayerPrefs.SetString("Car2" + "p" + profileNumber, encrypted);
        } else if (carNum == 3) {
            string record = StatusManager.instance.cPurchased3 + "\t" + StatusManager.instance.cLocked3 + "\t" + StatusManager.instance.cColor3 + "\t" + StatusManager.instance.cSpeed3 + "\t" + StatusManager.instance.cPickup3 + "\t" + StatusManager.instance.cRimsA3 + "\t" + StatusManager.instance.cRimsB3 + "\t" + StatusManager.instance.cRimsC3 + "\t" + StatusManager.instance.cRimsD3 + "\t" + StatusManager.instance.cRimsE3 + "\t" + StatusManager.instance.cRimsF3 + "\t" + StatusManager.instance.cCurrentRim3;
            string encrypted = PPL.Encrypt(record);
            PlayerPrefs.SetString("Car3" + "p" + profileNumber, encrypted);
        }
    }

    public virtual void GameToAwards() {
        // Index order must match AwardsToGame. Changing the award count means changing
        // InitAwardData, AwardsToGame and this line together.
        string record = StatusManager.instance.pAwards[0] + "\t" + StatusManager.instance.pAwards[1] + "\t" + StatusManager.instance.pAwards[2] + "\t" + StatusManager.instance.pAwards[3] + "\t" + StatusManager.instance.pAwards[4] + "\t" + StatusManager.instance.pAwards[5] + "\t" + StatusManager.instance.pAwards[6] + "\t" + StatusManager.instance.pAwards[7] + "\t" + StatusManager.instance.pAwards[8] + "\t" + StatusManager.instance.pAwards[9] + "\t" + StatusManager.instance.pAwards[10] + "\t" + StatusManager.instance.pAwards[11] + "\t" + StatusManager.instance.pAwards[12] + "\t" + StatusManager.instance.pAwards[13] + "\t" + StatusManager.instance.pAwards[14] + "\t" + StatusManager.instance.pAwards[15] + "\t" + StatusManager.instance.pAwards[16] + "\t" + StatusManager.instance.pAwards[17] + "\t" + StatusManager.instance.pAwards[18] + "\t" + StatusManager.instance.pAwards[19] + "\t" + StatusManager.instance.pAwards[20] + "\t" + StatusManager.instance.pAwards[21] + "\t" + StatusManager.instance.pAwards[22] + "\t" + StatusManager.instance.pAwards[23] + "\t" + StatusManager.instance.pAwards[24] + "\t" + StatusManager.instance.pAwards[25] + "\t" + StatusManager.instance.pAwards[26] + "\t" + StatusManager.instance.pAwards[27] + "\t" + StatusManager.instance.pAwards[28] + "\t" + StatusManager.instance.pAwards[29] + "\t" + StatusManager.instance.pAwards[30] + "\t" + StatusManager.instance.pAwards[31] + "\t" + StatusManager.instance.pAwards[32] + "\t" + StatusManager.instance.pAwards[33];
        string encrypted = PPL.Encrypt(record);
        PlayerPrefs.SetString("Awards" + profileNumber, encrypted);
    }

    public virtual void GameToSecrets() {
        // Twenty values in the index order that SecretsToGame parses; StatusManager.secrets needs
        // at least 20 entries.
        string record = StatusManager.instance.secrets[0] + "\t" + StatusManager.instance.secrets[1] + "\t" + StatusManager.instance.secrets[2] + "\t" + StatusManager.instance.secrets[3] + "\t" + StatusManager.instance.secrets[4] + "\t" + StatusManager.instance.secrets[5] + "\t" + StatusManager.instance.secrets[6] + "\t" + StatusManager.instance.secrets[7] + "\t" + StatusManager.instance.secrets[8] + "\t" + StatusManager.instance.secrets[9] + "\t" + StatusManager.instance.secrets[10] + "\t" + StatusManager.instance.secrets[11] + "\t" + StatusManager.instance.secrets[12] + "\t" + StatusManager.instance.secrets[13] + "\t" + StatusManager.instance.secrets[14] + "\t" + StatusManager.instance.secrets[15] + "\t" + StatusManager.instance.secrets[16] + "\t" + StatusManager.instance.secrets[17] + "\t" + StatusManager.instance.secrets[18] + "\t" + StatusManager.instance.secrets[19];
        string encrypted = PPL.Encrypt(record);
        PlayerPrefs.SetString("Secrets" + profileNumber, encrypted);
    }

    /// <summary>
    /// Fills instance by searching the loaded scene. FindObjectOfType returns one active PPManager
    /// or null; on null it only logs, and instance stays null.
    /// </summary>
    public virtual void Main() {
        instance = ((PPManager)UnityEngine.Object.FindObjectOfType(typeof(PPManager)));
        if (instance == null) Debug.Log("Could not locate a PPManager object. You have to have exactly one PPManager in the scene.");
    }
}
