/*
 * Shows a countdown and a markers-hit count as a HUD overlay. While running, Update subtracts
 * frame time from timeLeft, which starts at 120 seconds. Below 30 seconds it starts a flashing
 * warning, and it caps timeLeft at 5940. At zero it calls StopTimer(true), which fades the pane
 * and sends the rounded time left to HotDogManager.EndChallenge. InitTimer resets the clock,
 * StartTimer starts it, and SetGoal resets the hit count and sets the goal.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HotDogTimer : MonoBehaviour
{
    public GUISkin mySkin;
    public Texture2D timerTX;
    public Rect timerRect;
    public float startTime;
    public float timeLeft = 120f;
    public bool running;
    private bool warning;
    private bool flash;
    private Color timeColor = Color.white;
    private Color goalColor = Color.white;
    public string raceTime = "00:00:00";
    public int markersHit;
    public int markerGoal = 8;

    public virtual void AddTime(int amount)
    {
        this.timeLeft += amount;
    }

    public virtual void Awake()
    {
        // The group rect takes the texture's size, but OnGUI draws the texture at a fixed 256x64
        // inside it.
        this.timerRect = new Rect(10f, 12f, this.timerTX.width, this.timerTX.height);
    }

    public virtual string FormatTime(object time)
    {
        // The boxed float becomes whole seconds. The tenths come from time times ten modulo ten,
        // printed with two digits, so 75.3 shows as "01:15:03".
        int totalSeconds = RuntimeServices.UnboxInt32(time);
        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;
        int tenths = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply", time, 10));
        tenths %= 10;
        string text = (minutes.ToString("00") + ":") + seconds.ToString("00");
        return (text + (":" + tenths.ToString("00")));
    }

    public virtual void HitMarker()
    {
        this.markersHit++;
    }

    public virtual void InitTimer()
    {
        this.running = false;
        this.timeLeft = 120f;
        this.raceTime = this.FormatTime(this.timeLeft);
    }

    public virtual void Main()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin = this.mySkin;
        GUI.depth = 2;
        GUI.BeginGroup(this.timerRect);
        GUI.DrawTexture(new Rect(0f, 0f, 256f, 64f), this.timerTX);
        GUI.contentColor = this.timeColor;
        GUI.Label(new Rect(22f, 15f, 160f, 40f), this.raceTime, "TitlesL");
        GUI.contentColor = this.goalColor;
        // Shows the hit count against the goal, such as "03  OF  08".
        GUI.Label(new Rect(142f, 9f, 90f, 30f), ((this.markersHit.ToString("00") + "  OF  ") + this.markerGoal.ToString("00")));
        GUI.contentColor = Color.white;
        GUI.EndGroup();
    }

    public virtual void ReSetRects()
    {
        this.timerRect = new Rect(10f, 12f, this.timerTX.width, this.timerTX.height);
    }

    public virtual void SetGoal(int goal)
    {
        this.markersHit = 0;
        this.markerGoal = goal;
    }

    public virtual void Start()
    {
        this.InitTimer();
    }

    public virtual void StartTimer()
    {
        this.running = true;
    }

    public virtual void StopTimer(bool timedOut)
    {
        this.running = false;
        this.warning = false;
        if (timedOut)
        {
            // StopTimer is called with true only when the countdown reaches zero.
            GameManager.instance.StartCoroutine_Auto(GameManager.instance.FadePaneOn());
        }
        // On timeout timeLeft is zero or just below, so it rounds to 0.
        HotDogManager.instance.StartCoroutine_Auto(HotDogManager.instance.EndChallenge(Mathf.RoundToInt(this.timeLeft)));
        this.raceTime = "00:00:00";
    }

    public virtual IEnumerator TimerWarning()
    {
        this.warning = true;
        // The text colour toggles between white and red every 0.4 seconds. The loop ends when
        // StopTimer clears warning or when time rises above 30, for example through AddTime.
        while (this.warning)
        {
            if (this.flash)
            {
                this.flash = false;
                this.timeColor = Color.white;
            }
            else
            {
                this.flash = true;
                this.timeColor = Color.red;
            }
            yield return new WaitForSeconds(0.4f);
            if (this.timeLeft > 30f)
            {
                this.warning = false;
            }
        }
        this.flash = false;
        this.timeColor = Color.white;
    }

    public virtual void Update()
    {
        if (this.running)
        {
            this.timeLeft -= Time.deltaTime;
            if (this.timeLeft <= 0f)
            {
                this.StopTimer(true);
            }
            else
            {
                if (this.timeLeft < 30f)
                {
                    // This guard keeps a second flashing coroutine from starting while one is
                    // already active.
                    if (!this.warning)
                    {
                        this.StartCoroutine_Auto(this.TimerWarning());
                    }
                }
                else if (this.timeLeft > 5940f)
                {
                    this.timeLeft = 5940f;
                }
                this.raceTime = this.FormatTime(this.timeLeft);
            }
        }
    }
}
