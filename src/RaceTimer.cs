/*
 * Shows a race clock and lap counter in the top-left corner. StartTimer records the start time,
 * and Update formats the elapsed seconds each frame while running. StopTimer hands the last
 * measured time to RaceManager. Lap numbers arrive through TotalLaps and CurrentLap.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceTimer : MonoBehaviour
{
    public GUISkin mySkin;

    public Texture2D timerTX;

    public Rect timerRect;

    public float startTime;

    public bool running;

    private float timeTaken;

    public string raceTime;

    public int totalLaps;

    public int currentLap;

    public RaceTimer()
    {
        raceTime = "00:00:00";
        currentLap = 1;
    }

    public virtual void Awake()
    {
        timerRect = new Rect(10f, 12f, timerTX.width, timerTX.height);
    }

    public virtual void ReSetRects()
    {
        timerRect = new Rect(10f, 12f, timerTX.width, timerTX.height);
    }

    public virtual void Start()
    {
        InitTimer();
    }

    public virtual void InitTimer()
    {
        // Also run from Start, so the display reads zero until StartTimer is called.
        running = false;
        raceTime = "00:00:00";
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = mySkin;
        UnityEngine.GUI.depth = 2;
        UnityEngine.GUI.BeginGroup(timerRect);
        UnityEngine.GUI.DrawTexture(new Rect(0f, 0f, 256f, 64f), timerTX);
        UnityEngine.GUI.Label(new Rect(22f, 15f, 160f, 40f), raceTime, "TitlesL");
        // The lap label is built from currentLap, a separator and totalLaps, for example lap 2 of
        // 3.
        UnityEngine.GUI.Label(new Rect(160f, 9f, 60f, 30f), Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(currentLap, "  OF  "), totalLaps));
        UnityEngine.GUI.EndGroup();
    }

    public virtual void Update()
    {
        if (running) {
            timeTaken = (UnityEngine.Time.time - startTime);
            raceTime = FormatTime(timeTaken);
        }
    }

    public virtual void StartTimer()
    {
        startTime = UnityEngine.Time.time;
        running = true;
    }

    public virtual void StopTimer()
    {
        running = false;
        // timeTaken holds the value from the last Update while running, not a measurement taken at
        // this call.
        RaceManager.instance.raceTime = timeTaken;
    }

    public virtual string FormatTime(object time)
    {
        // Whole seconds give the minutes and seconds, and the last digit of time × 10 gives the
        // tenths, printed as two digits. Example: 65.25 gives 1 min, 5 s and 652 % 10 = 2, so
        // "01:05:02".
        int timeInt = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(time);
        int min = (timeInt / 60);
        int sec = (timeInt % 60);
        int tenths = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", time, 10));
        tenths %= 10;
        string text = Boo.Lang.Runtime.RuntimeServices.op_Addition(min.ToString("00"), ":");
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, sec.ToString("00"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(":", tenths.ToString("00")));
        return text;
    }

    public virtual void TotalLaps(int lapCount)
    {
        totalLaps = lapCount;
    }

    public virtual void CurrentLap(int lap)
    {
        currentLap = lap;
    }

    public virtual void Main()
    {
    }
}
