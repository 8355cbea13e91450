/*
 * Runs an in-game track chooser window. It keeps per-track selections for six tracks and shows the
 * selected track's name, settings line, difficulty and length bars, description, image and purse.
 * Arrow buttons cycle through the tracks. The three per-track index arrays are the shared state:
 * CalcPurse and SetBarDisplay read them for the current track and must be rerun whenever track or
 * any of those arrays changes, which InitChooseTrack, UpdateTrackOptions and both arrow handlers
 * do. The Options button hands the current track's values to the TrackOptions component on the
 * same object and disables the chooser's buttons.
 */
using System;

using UnityEngine;

using Boo.Lang.Runtime;

[ExecuteInEditMode]
[Serializable]
public class ChooseTrack : MonoBehaviour
{
	public GUISkin mySkin;

	public TrackOptions trackOptions;

	public bool canClick = true;

	public Texture2D barTicksN;

	public Texture2D barTicksO;

	public Rect chooserWindowR = new Rect(0f, 0f, 0f, 0f);

	/// <summary>
	/// Style index per track (0 Forward, 1 Reverse, 2 Chicken Run); it indexes trackStyleStrings
	/// and basePay, so it must stay within 0-2.
	/// </summary>
	public int[] trackStyleSet = new int[6]
	{
		0,
		0,
		0,
		0,
		0,
		0
	};

	/// <summary>
	/// Lap choice per track, stored as an index 0-2 into trackLaps and trackLapStrings, not as a
	/// lap count.
	/// </summary>
	public int[] trackLapsSet = new int[6]
	{
		1,
		1,
		1,
		1,
		1,
		1
	};

	/// <summary>
	/// AI skill index per track; it indexes trackAiDiffStrings, and CalcPurse doubles the purse for
	/// any value of 1 or more.
	/// </summary>
	public int[] trackAiDiffSet = new int[6]
	{
		0,
		0,
		0,
		0,
		0,
		0
	};

	public int track;

	public int[] basePay = new int[3]
	{
		200,
		200,
		500
	};

	public int[] trackLaps = new int[3]
	{
		1,
		3,
		5
	};

	public int lapCount;

	public int currentPurse;

	public int currentStyle;

	public string[] trackStrings = new string[6]
	{
		"Easy Does It",
		"Doublecross Junction",
		"Bunny Hop",
		"What goes up...",
		"Canyon Nightmare",
		"The Scenic Route"
	};

	public string[] trackTypeStrings = new string[6]
	{
		"Dirt Speed",
		"Dirt Speed",
		"Dirt Speed",
		"Dirt Technical",
		"Dirt Technical",
		"Asphalt"
	};

	public string[] trackTextStrings = new string[6]
	{
		"A shorter duration and no sharp turns make this a good starter track. The one large jump is easy to clear and provides good hang time to practice your in air control.",
		"With smaller jumps you'll need to be quicker with your acrobatics & conservative with your boost - though there are many places you can find opportunity to make your own air time.",
		"Some huge jumps and many sharp drop offs make this track a bit less forgiving - but you can still stay at top speed for most of the track.",
		"The first real challenge in this zone. Nasty sharp turns will force you to break hard, and the shorter duration gives you less time to catch up if you happen to go flying off a cliff.",
		"Nasty corners & tight spaces with lots of sharp rock nearby - and its long. Watch out for the small drop at the top of the pass.",
		"A super fast track - most of which is elevated so you will have to be very precise with your direction when launching off the two massive jumps."
	};

	public Texture2D[] trackTX;

	public int[] trackDiff = new int[6]
	{
		2,
		2,
		4,
		5,
		7,
		6
	};

	public int[] trackDiffRev = new int[6]
	{
		3,
		2,
		5,
		5,
		8,
		6
	};

	public int[] trackLength = new int[6]
	{
		3,
		4,
		5,
		2,
		6,
		7
	};

	public string[] trackStyleStrings = new string[3]
	{
		"Forward",
		"Reverse",
		"Chicken Run"
	};

	public string[] trackLapStrings = new string[3]
	{
		"1 Lap",
		"3 Laps",
		"5 Laps"
	};

	public string[] trackAiDiffStrings = new string[2]
	{
		"Standard Skills",
		"Expert Skills"
	};

	public int barDisplayDiff;

	public int barDisplayLength;

	public Texture2D zoneTX;

	public ChooseTrack()
	{
	}

	public virtual void Awake()
	{
		// Centres the 700 by 460 window on the screen; OnGUI draws everything inside this group in
		// local coordinates.
		chooserWindowR = new Rect(Screen.width / 2 - 350, Screen.height / 2 - 230, 700f, 460f);
		trackOptions = (TrackOptions)GetComponent(typeof(TrackOptions));
		InitChooseTrack();
	}

	public virtual void InitChooseTrack()
	{
		trackOptions.menuVis = false;
		track = 0;
		CalcPurse();
		SetBarDisplay();
	}

	/// <summary>
	/// Stores the given style, lap and AI indices for the currently selected track and refreshes
	/// purse and bars; the values must be valid indices into the arrays above.
	/// </summary>
	public virtual void UpdateTrackOptions(int style, int laps, int aiDiff)
	{
		trackStyleSet[track] = style;
		currentStyle = style;
		trackLapsSet[track] = laps;
		trackAiDiffSet[track] = aiDiff;
		CalcPurse();
		SetBarDisplay();
	}

	public virtual void CalcPurse()
	{
		// Worked example: track 4 in Reverse (style 1) with lap index 2 and Expert AI gives 5
		// laps, 200 * 5 = 1000, times trackDiffRev[4] = 8 gives 8000, doubled to 16000. Forward
		// and Chicken Run both multiply by trackDiff.
		lapCount = trackLaps[trackLapsSet[track]];
		int purse = checked(basePay[trackStyleSet[track]] * lapCount);
		purse = ((trackStyleSet[track] == 1) ? checked(purse * trackDiffRev[track]) : checked(purse * trackDiff[track]));
		currentPurse = (trackAiDiffSet[track] >= 1 ? checked(purse * 2) : purse);
	}

	public virtual void SetBarDisplay()
	{
		// The bar follows the style saved for this track; Chicken Run (2) shows the forward
		// rating, as its purse does.
		currentStyle = trackStyleSet[track];
		if (currentStyle != 1)
		{
			// Each rating point is 20 pixels of the 256-pixel tick texture, so a rating of 7
			// reveals 140 pixels in OnGUI.
			barDisplayDiff = checked(trackDiff[track] * 20);
		}
		else
		{
			if (currentStyle == 1)
			{
				barDisplayDiff = checked(trackDiffRev[track] * 20);
			}
		}
		barDisplayLength = checked(trackLength[track] * 20);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 10;
		GUI.BeginGroup(chooserWindowR);
		GUI.Box(new Rect(0f, 0f, 700f, 460f), string.Empty, "box");
		GUI.enabled = canClick;
		// The arrows wrap around the six tracks (0 back to 5, 5 on to 0), then recompute purse and
		// bars for the new track.
		if (GUI.Button(new Rect(258f, 378f, 64f, 64f), string.Empty, "ArrowL"))
		{
			if (track == 0)
			{
				track = 5;
			}
			else
			{
				track = checked(track - 1);
			}
			CalcPurse();
			SetBarDisplay();
		}
		if (GUI.Button(new Rect(318f, 378f, 64f, 64f), new GUIContent(string.Empty, "Click to change track settings..."), "OptionsB"))
		{
			GameManager.instance.StartCoroutine_Auto(GameManager.instance.FadePaneOn());
			trackOptions.StartValues(trackDiff[track], trackDiffRev[track], trackStyleSet[track], trackLapsSet[track], trackAiDiffSet[track]);
			trackOptions.StartCoroutine_Auto(trackOptions.OpenStart(0.15f));
			// Through GUI.enabled this greys out all three buttons while the options pane is open.
			canClick = false;
		}
		if (GUI.Button(new Rect(378f, 378f, 64f, 64f), string.Empty, "ArrowR"))
		{
			if (track == 5)
			{
				track = 0;
			}
			else
			{
				track = checked(track + 1);
			}
			CalcPurse();
			SetBarDisplay();
		}
		GUI.enabled = true;
		GUI.Label(new Rect(20f, 20f, 400f, 40f), trackStrings[track], "TitlesL");
		// Builds the summary line "type . style . laps . AI skill" from the current track's stored
		// indices.
		string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(trackTypeStrings[track], " . "), trackStyleStrings[trackStyleSet[track]]), " . "), trackLapStrings[trackLapsSet[track]]), " . "), trackAiDiffStrings[trackAiDiffSet[track]]);
		GUI.Label(new Rect(20f, 55f, 400f, 26f), text, "TextXS");
		GUI.BeginGroup(new Rect(20f, 95f, 210f, 40f), "Difficulty", "Panel");
		GUI.Label(new Rect(5f, 22f, 256f, 16f), barTicksN, "Empty");
		// The inner group is only barDisplayDiff wide and clips the highlighted ticks drawn over
		// the plain ones, so the bar fills in proportion to the rating.
		GUI.BeginGroup(new Rect(5f, 22f, barDisplayDiff, 16f));
		GUI.Label(new Rect(0f, 0f, 256f, 16f), barTicksO, "Empty");
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(20f, 145f, 210f, 40f), "Length", "Panel");
		GUI.Label(new Rect(5f, 22f, 256f, 16f), barTicksN, "Empty");
		GUI.BeginGroup(new Rect(5f, 22f, barDisplayLength, 16f));
		GUI.Label(new Rect(0f, 0f, 256f, 16f), barTicksO, "Empty");
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.Label(new Rect(20f, 195f, 210f, 110f), trackTextStrings[track], "Panel");
		GUI.Label(new Rect(20f, 325f, 200f, 40f), RuntimeServices.op_Addition("$", currentPurse), "TitlesL");
		GUI.Label(new Rect(20f, 357f, 200f, 26f), "Purse", "TextXS");
		GUI.DrawTexture(new Rect(280f, 10f, 370f, 370f), trackTX[track], ScaleMode.ScaleToFit);
		// Shows the hover text of the Options button, the only control here with a tooltip.
		GUI.Label(new Rect(198f, 435f, 300f, 26f), GUI.tooltip, "NoteText");
		GUI.EndGroup();
		if (GUI.Button(new Rect(Screen.width / 2 + 260, Screen.height / 2 + 240, 130f, 46f), string.Empty, "Brackets"))
		{
		}
	}

	public virtual void Main()
	{
	}
}
