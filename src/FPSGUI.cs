using UnityEngine;

// Attach this to a GUIText to make a frames/second indicator.
//
// It calculates frames/second over each updateInterval,
// so the display does not keep changing wildly.
//
// It is also fairly accurate at very low FPS counts (<10).
// We do this not by simply counting frames per interval, but
// by accumulating FPS for each frame. This way we end up with
// correct overall FPS even if the interval renders something like
// 5.5 frames.

[System.Serializable]
public class FPSGUI : MonoBehaviour {
	public float updateInterval = 0.5f;
	 
	private float accum = 0.0f; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	public void  Start (){
		// Without a GUIText there is nowhere to write, so the script turns itself off.
		if( !guiText ){
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	
	public void  Update (){
		timeleft -= Time.deltaTime;
		// Adding per-frame FPS, scaled by timeScale, and averaging keeps the value right even with
		// few frames per interval; e.g. frames of 0.1 s and 0.2 s give (10 + 5) / 2 = 7.5.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f ){
			// display two fractional digits (f2 format)
			guiText.text = "" + (accum/frames).ToString("f2");
			// Resets rather than carrying overshoot, so each interval runs at least
			// updateInterval.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
