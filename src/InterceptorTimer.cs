/*
 * Shows a countdown timer in a textured box at the top left and counts it down each frame while
 * running. It starts at 300 seconds and flashes red and white once under 30 seconds. When it
 * reaches zero or StopTimer is called, it reports the rounded time left to
 * InterceptorManager.EndChallenge, and a timeout also fades the screen through GameManager.
 */
using System;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class InterceptorTimer : MonoBehaviour
{
	public GUISkin mySkin;

	public Texture2D timerTX;

	public Rect timerRect;

	public float startTime;

	public float timeLeft = 300f;

	public bool running;

	private bool warning;

	private bool flash;

	private Color timeColor = Color.white;

	public string raceTime = "00:00:00";

	public InterceptorTimer()
	{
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
		running = false;
		timeLeft = 300f;
		raceTime = FormatTime(timeLeft);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 2;
		GUI.BeginGroup(timerRect);
		GUI.DrawTexture(new Rect(0f, 0f, 256f, 64f), timerTX);
		GUI.contentColor = timeColor;
		GUI.Label(new Rect(22f, 15f, 160f, 40f), raceTime, "TitlesL");
		GUI.contentColor = Color.white;
		GUI.EndGroup();
	}

	public virtual void Update()
	{
		if (running)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0.0)
			{
				StopTimer(true);
			}
			else
			{
				// Under 30 seconds the flashing coroutine starts once; the warning flag keeps it
				// from being started again each frame.
				if (!(timeLeft >= 30.0))
				{
					if (!(warning))
					{
						StartCoroutine_Auto(TimerWarning());
					}
				}
				else
				{
					if (timeLeft > 5940.0)
					{
						// 5940 seconds is 99 minutes, so the clamp keeps the minutes field at two
						// digits after AddTime bonuses; it is only checked while 30 seconds or
						// more remain.
						timeLeft = 5940f;
					}
				}
				raceTime = FormatTime(timeLeft);
			}
		}
	}

	public virtual void StartTimer()
	{
		running = true;
	}

	public virtual void StopTimer(bool timedOut)
	{
		running = false;
		warning = false;
		if (timedOut)
		{
			GameManager.instance.StartCoroutine_Auto(GameManager.instance.FadePaneOn());
		}
		InterceptorManager.instance.StartCoroutine_Auto(InterceptorManager.instance.EndChallenge(Mathf.RoundToInt(timeLeft)));
		raceTime = "00:00:00";
	}

	public virtual System.Collections.IEnumerator TimerWarning()
	{
		warning = true;
		while (warning)
		{
			if (flash)
			{
				flash = false;
				timeColor = Color.white;
			}
			else
			{
				flash = true;
				timeColor = Color.red;
			}
			yield return new WaitForSeconds(0.4f);
			// Flashing ends once time goes back above 30, for example after AddTime, or when
			// StopTimer clears warning.
			if (!(timeLeft <= 30.0))
			{
				warning = false;
			}
		}
		flash = false;
		timeColor = Color.white;
	}

	public virtual void AddTime()
	{
		timeLeft += 60f;
	}

	public virtual string FormatTime(object time)
	{
		int totalSeconds = RuntimeServices.UnboxInt32(time);
		// Minutes and seconds come from the whole-second count, and the third field is the tenths
		// digit from time * 10 modulo 10, printed with two digits; 300 gives 05:00:00.
		int minutes = totalSeconds / 60;
		int seconds = totalSeconds % 60;
		int tenths = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Multiply", time, 10));
		tenths %= 10;
		string text = RuntimeServices.op_Addition(minutes.ToString("00"), ":");
		text = RuntimeServices.op_Addition(text, seconds.ToString("00"));
		return RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(":", tenths.ToString("00")));
	}

	public virtual void Main()
	{
	}
}
