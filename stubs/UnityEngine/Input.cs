// Stand-in for the Unity engine: axes, buttons and keys, set by the player's commands; a button is "down"
// on the frame after it was pressed and "up" on the frame after it was released.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> releaseAfterFrame = new HashSet<string>();

		public static void SetAxis(string axisName, float value) { axes[axisName] = Mathf.Clamp(value, -1f, 1f); }

		/// <summary>Holds a button or key down until Release.</summary>
		public static void Hold(string name) { if (held.Add(name)) down.Add(name); }

		public static void Release(string name) { if (held.Remove(name)) up.Add(name); }

		/// <summary>Presses a button or key for one frame.</summary>
		public static void Press(string name) { Hold(name); releaseAfterFrame.Add(name); }

		internal static void Reset() { axes.Clear(); held.Clear(); down.Clear(); up.Clear(); releaseAfterFrame.Clear(); }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			foreach (string name in releaseAfterFrame) Release(name);
			releaseAfterFrame.Clear();
		}

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
	}
}
