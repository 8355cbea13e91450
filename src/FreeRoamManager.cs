/*
 * Runs free-roam mode through the static instance. It spawns the player car at a random start
 * point, builds the follow camera and HUD, counts collected secrets and pays rewards through
 * StatusManager. The expected order is SetPlayerCar, then InitChallenge, which reuses that start
 * point and car, then StartChallenge as a coroutine. CleanUpCar undoes the car, camera and HUD
 * wiring, and SetSecrets shows only the secrets not yet marked collected.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FreeRoamManager : MonoBehaviour
{
    /// <summary>
    /// This field is assigned only in Main, via FindObjectOfType; the HUD reaches the manager
    /// through it.
    /// </summary>
    public static FreeRoamManager instance;

    public GameObject playerCar;
    public GameObject followCamHolder;
    public GameObject playerCam;
    public GameObject playerHUD;

    public MiniMapOther miniMap;
    public PauseFreeRoam pauseMenu;

    public Transform[] startPoints;
    public int currentSp;
    public GameObject[] secrets;
    public GameObject placeHolder;

    public GUIText centerMessageO;
    public GUIText centerMessageBK1;
    public GUIText lowMessage;

    public int secretHit;
    public int secretGoal = 20;

    public void Awake() 
    {
        // Only game mode 3 keeps this manager. Destroy is deferred to the end of the frame, so the
        // lookups below still run.
        if (GameManager.instance.gameMode != 3)
        {
            Destroy(this.gameObject);
        }
        
        // The message texts are found by absolute scene path; Find returns null when the object is
        // missing.
        GameObject centerMessageOObj = GameObject.Find("/GM/GUI Texts/A-CenterMessageO");
        centerMessageO = (GUIText)centerMessageOObj.GetComponent(typeof(GUIText));
        centerMessageO.material.color = new Color(0.84f,0.98f,1,1);
        
        GameObject centerMessageBK1Obj = GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1");
        centerMessageBK1 = (GUIText)centerMessageBK1Obj.GetComponent(typeof(GUIText));
        centerMessageBK1.material.color = Color.black;
        
        GameObject lowMessageObj = GameObject.Find("/GM/GUI Texts/C-LowMessage");
        lowMessage = (GUIText)lowMessageObj.GetComponent(typeof(GUIText));
        lowMessage.material.color = new Color(0.84f,0.98f,1,1);
    }

    public void Start() 
    {
        for (int i = 0; i < secrets.Length; i++)
        {
            secrets[i].SetActiveRecursively(false);
        }
    }

    public void SetPlayerCar(GameObject Car, GameObject Rim) 
    {
        // The int overload of Random.Range excludes its upper bound, so this picks 0 to 3 and
        // startPoints needs at least four entries.
        currentSp = Random.Range(0,4);
        playerCar = (GameObject)Instantiate(Car, startPoints[currentSp].position, startPoints[currentSp].rotation);
        playerCar.name = "PlayerCar";
        playerCar.SendMessage("InitHotDog");
        playerCar.SendMessage("SetRims", Rim);
        playerCar.SendMessage("SetUpgrades");
    }

    public void InitChallenge(GameObject pCam, GameObject fCamH, GameObject pHUD)
    {
        followCamHolder = (GameObject)Instantiate(fCamH, startPoints[currentSp].position, startPoints[currentSp].rotation);
        playerCam = (GameObject)Instantiate(pCam, startPoints[currentSp].position, startPoints[currentSp].rotation);

        followCamHolder.SendMessage("InitCam", playerCam);
        followCamHolder.SendMessage("InitHolder",playerCar);
        
        // This is loaded before the HUD is created because FreeRoamHUD.InitHUD copies secretHit
        // into its own counter.
        secretHit = StatusManager.instance.pSecrets;
        
        playerHUD = (GameObject)Instantiate(pHUD, transform.position, transform.rotation);
        playerHUD.SendMessage("InitHUD", playerCar);
    }

    public IEnumerator StartChallenge() 
    {
        miniMap.InitMap(playerCar.transform);
        // The car takes user input only one second after the minimap is set up.
        yield return new WaitForSeconds(1);
        if (StatusManager.instance.pMusic == 1)
        {
            GameManager.instance.PlayMainMusic(true);
        }
        playerCar.SendMessage("SetUserInput",true);
        GameManager.instance.carRunning = true;
    }

    public void SetSecrets()
    {
        for (int i = 0; i < secrets.Length; i++)
        {
            // A 0 marks a secret not yet collected, and SecretHit writes 1, so found secrets stay
            // hidden. StatusManager.secrets needs at least as many entries as secrets.
            if (StatusManager.instance.secrets[i] == 0)
            {
                secrets[i].SetActiveRecursively(true);
            }
        }
    }

    public void CleanUpCar() 
    {
        // The camera and HUD are let go before the car is destroyed. The placeholder then keeps
        // playerCar from referring to the destroyed object.
        followCamHolder.SendMessage("ReleaseCam");
        playerHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        Destroy (playerCar);
        playerCar = placeHolder;
        followCamHolder.active = false;
    }

    public void SecretHit(int sNum)
    {
        secretHit ++;
        secrets[sNum].SetActiveRecursively(false);
        
        StatusManager.instance.secrets[sNum] = 1;
        StatusManager.instance.pSecrets ++;
        
        playerHUD.SendMessage("AddSecret");
        
        // With secretGoal at 20, only the pickup that brings the count to exactly 20 pays the
        // 100000 bonus to score and bank. Every other pickup adds 10000 to the score.
        if (secretHit == secretGoal)
        {
            StartCoroutine(DisplayText(2));
            StatusManager.instance.UpdateScore(100000);
            StatusManager.instance.pBank += 100000;
            GameManager.instance.UpdatePlayerData(true, 0);
        }
        else
        {
            StartCoroutine(DisplayText(1));
            StatusManager.instance.UpdateScore(10000);
        }
        
        GameManager.instance.UpdateSecrets();
        StatusManager.instance.SecretAward();
    }

    public IEnumerator DisplayText(int message) 
    {
        if (message == 1)
        {
            // For example, a secretHit of 5 shows "05 Of 20 Secrets Found" for 1.5 seconds before
            // the text is cleared.
            lowMessage.text = secretHit.ToString("00") + " Of 20 Secrets Found";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = "";
        }

        if (message == 2)
        {
            lowMessage.text = "All Secrets Found: $100,000 Added To Bank!";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = "";
        }
    }

    /// <summary>
    /// FullScreenCheck calls this after fullscreen was left: free roam has no timer, so only the
    /// HUD, once there is one, is laid out again for the new screen size.
    /// </summary>
    public void SetRes()
    {
        if (playerHUD != null)
        {
            ((FreeRoamHUD)playerHUD.GetComponent(typeof(FreeRoamHUD))).ReSetRects();
        }
    }

    public void AllTextOff() 
    {
        centerMessageO.text = "";
        centerMessageBK1.text = "";
        lowMessage.text = "";
    }

    public void FRPauseClick ()
    {
        if (pauseMenu.enabled == true)
        {
            // Pauses only when the pause component is enabled and its menu is not already showing.
            // PauseOn runs as a coroutine owned by pauseMenu.
            if (!pauseMenu.menuVis)
            {
                pauseMenu.manualPause = true;
                pauseMenu.StartCoroutine(pauseMenu.PauseOn());
            }
        }
    }

    public void Main () {
        instance = (FreeRoamManager)FindObjectOfType(typeof(FreeRoamManager));
    }
}
