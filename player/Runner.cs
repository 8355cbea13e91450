// The player's command loop: frames at a fixed step, and the commands that click, type, press, wait and show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Drives the game from text commands. Each command that acts on the game then runs one or more
	/// frames, so its effect is in place before the next command reads the state. All replies go to
	/// the writer given here; after Boot, the engine's log lines go there too, prefixed "[log] ".
	/// </summary>
	public sealed class Runner
	{
		/// <summary>
		/// Seconds per frame passed to Engine.Step. Wait turns seconds into frames with it, so one
		/// second is 50 frames.
		/// </summary>
		public const float FrameTime = 0.02f;
		readonly TextWriter output;

		public Runner(TextWriter output) { this.output = output; }

		/// <summary>Starts the player: the preferences file, the levels, and level 0 (boot) or the named level.</summary>
		public void Boot(string prefsPath, string level = Levels.Boot)
		{
			// The engine is reset before anything else, so a second Boot starts from empty state.
			// The log handler and the script assemblies (just the one holding GameManager) are set
			// before any level loads.
			Engine.Reset();
			Engine.LogHandler = line => output.WriteLine("[log] " + line);
			Engine.ScriptAssemblies.Clear();
			Engine.ScriptAssemblies.Add(typeof(GameManager).Assembly);
			// The preferences path is set before the level is loaded, ahead of the scripts that
			// level brings.
			PlayerPrefs.FilePath = prefsPath;
			Screen.SetResolution(Screen.windowedWidth, Screen.windowedHeight, false);
			Levels.Register();
			Engine.LoadLevelNow(level);
			// One frame runs before Boot returns, so the level has stepped once before the first
			// command is read.
			Frames(1);
		}

		public void Frames(int count) { for (int i = 0; i < count; i++) Engine.Step(FrameTime); }

		/// <summary>
		/// Rounds to the nearest frame count, with at least one frame. For example, 0.5 s gives 25
		/// frames, and 0.001 s rounds to 0 and so runs 1 frame.
		/// </summary>
		public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime))); }

		/// <summary>Runs one command; false for quit.</summary>
		public bool Execute(string line)
		{
			// Splits into at most two pieces, the command word and the rest, so "click Start Game"
			// gives "click" and "Start Game" with its inner space kept.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # do nothing and keep the loop going.
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			string rest = words.Length > 1 ? words[1].Trim() : "";
			// The command word is matched in any case; the rest is passed on as typed.
			switch (words[0].ToLowerInvariant())
			{
				case "quit": case "exit": return false;
				case "help": output.WriteLine(Help); break;
				case "show": output.Write(ShowScreen()); break;
				case "look": output.Write(Look()); break;
				// The invariant culture makes "0.5" parse with a dot on any machine.
				case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "frames": Frames(int.Parse(rest)); break;
				case "click": Click(rest); break;
				case "type": TypeText(rest); break;
				case "press": Input.Press(rest); Frames(2); break;
				case "hold": Input.Hold(rest); Frames(1); break;
				case "release": Input.Release(rest); Frames(1); break;
				// The rest holds the axis name and then its value, as in "axis Horizontal -0.5".
				case "axis":
					string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.SetAxis(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture));
					Frames(1);
					break;
				case "window": LeaveFullScreen(); break;
				default: output.WriteLine("Unknown command '" + words[0] + "'. Type 'help'."); break;
			}
			return true;
		}

		public const string Help = @"Commands (one a line):
  show                 the screen: GUI controls of the last frame (clickable ones numbered, bars by their width)
                       and the GUI texts
  look                 the world from the car: position, speed, cameras on, the main camera's place, heading and
                       field of view, the nearest cars, markers, secrets, gates
  click TEXT | click #N  click the button or toolbar/grid option with that text (a button without text: its
                       style as 'show' lists it, e.g. ArrowL), or number N of 'show'
  type TEXT            type TEXT into the first text field (type #N TEXT: the N-th field of 'show')
  press NAME           press a button or key for one frame (Fire1, Fire2, Fire3, Jump, Pause, CamSwitch, RevCam, i)
  hold NAME / release NAME   hold a button or key down / let it go
  axis NAME VALUE      set an axis (Horizontal, Vertical, Flat) to -1..1
  wait SECONDS         run the game for that long;  frames N: run N frames
  window               leave fullscreen (the web player's Esc)
  quit";

		/// <summary>
		/// Turns the target into an option text plus an occurrence, the count of earlier enabled
		/// items with that text. This lets GUI.Click pick the right one when several items share a
		/// text.
		/// </summary>
		void Click(string target)
		{
			int occurrence = 0;
			var items = Clickables();
			// A button with no text (an arrow) is named on the screen by its style.
			int unnamed = Array.FindIndex(items, i => i.text == "" && i.control.Style == target);
			// A text-less button's style is used only when no item has that text. For example,
			// "click ArrowL", with the first text-less ArrowL button at index 4, becomes "#5".
			if (unnamed >= 0 && !items.Any(i => i.text == target)) target = "#" + (unnamed + 1);
			if (target.StartsWith("#") && int.TryParse(target.Substring(1), out int number))
			{
				if (number < 1 || number > items.Length) { output.WriteLine("No control #" + number + "."); return; }
				if (!items[number - 1].control.Enabled) { output.WriteLine("Control #" + number + " is disabled."); return; }
				target = items[number - 1].text;
				// Buttons "Buy" at #3 and #7, both enabled, give occurrence 1 for "#7".
				occurrence = items.Take(number - 1).Count(i => i.text == target && i.control.Enabled);
			}
			// GUI.LastActionUsed is read after the frame that follows the click, and a second
			// frame then runs either way.
			GUI.Click(target, occurrence);
			Frames(1);
			if (!GUI.LastActionUsed) output.WriteLine("Nothing to click named '" + target + "'.");
			Frames(1);
		}

		/// <summary>
		/// Field is a 0-based index among text fields, and 0 is the first field.
		/// </summary>
		void TypeText(string rest)
		{
			int field = 0;
			if (rest.StartsWith("#"))
			{
				string[] parts = rest.Split(' ', 2);
				int number = int.Parse(parts[0].Substring(1));
				var fields = Clickables();
				// This counts the text fields among the items before #N. With items [TextField,
				// Button, TextField, TextField], "#4 abc" gives 2, the third field.
				field = fields.Take(number - 1).Count(i => i.control.Kind == "TextField");
				rest = parts.Length > 1 ? parts[1] : "";
			}
			GUI.Type(rest, field);
			Frames(1);
			if (!GUI.LastActionUsed) output.WriteLine("No text field to type into.");
		}

		void LeaveFullScreen()
		{
			// Only leaves fullscreen; it goes back to the windowed size, as Boot does.
			if (!Screen.fullScreen) { output.WriteLine("Not fullscreen."); return; }
			Screen.SetResolution(Screen.windowedWidth, Screen.windowedHeight, false);
			Frames(1);
		}

		(GUIControl control, string text)[] Clickables()
		{
			// A clickable control without options gives one item with its text. A control with
			// options gives one item per option, all sharing the control, so a three-option
			// toolbar takes three numbers.
			return GUI.Controls.Where(c => c.Clickable).SelectMany(c => c.Options != null ? c.Options.Select(o => (c, o)) : new[] { (c, c.Text) }).ToArray();
		}

		/// <summary>The screen as text: every control of the last frame (a label without text, such as a bar, by its
		/// style and width; a picture cut by its group with the width left shown), and the enabled GUI texts.</summary>
		public string ShowScreen()
		{
			StringBuilder sb = new StringBuilder();
			// n runs across all controls, so the numbers grow down the list.
			int n = 0;
			sb.AppendLine("--- screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : "") + ", level " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + (Time.timeScale == 0f ? " (paused)" : "") + " ---");
			foreach (GUIControl c in GUI.Controls)
			{
				// An alpha at or below 0.01 counts as hidden, though the control is still listed.
				string state = (c.Enabled ? "" : " (disabled)") + (c.Alpha <= 0.01f ? " (hidden)" : "");
				if (c.Options != null)
				{
					sb.Append("  " + c.Kind + state + ":");
					// The option at Selected is wrapped in angle brackets, as in "[2] <Medium>".
					for (int i = 0; i < c.Options.Length; i++) sb.Append(" [" + ++n + "] " + (i == c.Selected ? "<" + c.Options[i] + ">" : c.Options[i]));
					sb.AppendLine();
				}
				else if (c.Clickable) sb.AppendLine("  [" + ++n + "] " + c.Kind + ": " + (c.Text == "" && c.Kind == "Button" ? c.Style : c.Text) + state);
				else if (c.Text != "") sb.AppendLine("  " + c.Kind + ": " + c.Text.Replace("\n", " / ") + state + (c.Kind == "Image" ? Tint(c.Tint) : "") + (c.Shown < c.Position.width ? " (" + Px(c.Shown) + " of " + Px(c.Position.width) + " px shown)" : ""));
				else if (c.Kind == "Label" && c.Style != "") sb.AppendLine("  " + c.Kind + " " + c.Style + ": " + Px(c.Shown) + " px wide" + state);
			}
			// GUIText and GUITexture objects come after the controls. An object is listed only
			// when it is active, the component is enabled, and it has text, or a texture that is
			// visible.
			foreach (GameObject go in Engine.SceneObjects().Where(g => g.active))
			{
				GUIText t = go.GetComponent<GUIText>();
				if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) sb.AppendLine("  Text " + go.name + ": " + t.text.Replace("\n", " / "));
				GUITexture p = go.GetComponent<GUITexture>();
				if (p != null && p.enabled && p.color.a > 0.01f && p.texture != null) sb.AppendLine("  Picture " + go.name + ": " + p.texture.name + Tint(p.color));
			}
			return sb.ToString();
		}

		static string Px(float width) { return width.ToString("0", CultureInfo.InvariantCulture); }

		static string Tint(Color c)
		{
			// Grey or white (r = g = b) prints nothing. (1, 0.5, 0.5) prints " (tint
			// 1.00,0.50,0.50)".
			return c.r == c.g && c.g == c.b ? "" : string.Format(CultureInfo.InvariantCulture, " (tint {0:0.00},{1:0.00},{2:0.00})", c.r, c.g, c.b);
		}

		/// <summary>
		/// Look lists an active object that has any one of these components.
		/// </summary>
		static readonly Type[] Landmarks = { typeof(CarAI1), typeof(HotDogMarker), typeof(Secrets), typeof(ProMarker), typeof(CheckPoint), typeof(TrackManager), typeof(WayPoint) };

		/// <summary>The world as the camera would show it: the player's car, the enabled cameras, where the main camera
		/// sits and looks (from the car) and its field of view, and the nearest landmarks (other cars, markers, secrets,
		/// checkpoints, the finish gate, waypoints) seen from the car.</summary>
		public string Look()
		{
			// The first CarP found is taken as the player's car.
			CarP car = (CarP)UnityEngine.Object.FindObjectOfType(typeof(CarP));
			if (car == null) return "No car in this level.\n";
			Transform t = car.transform;
			StringBuilder sb = new StringBuilder();
			// The heading is the car's y Euler angle. "Cameras on" names the active objects whose
			// Camera is enabled.
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- car at ({0:0}, {1:0}, {2:0}) heading {3:0} deg, {4:0} km/h; cameras on: {5} ---", t.position.x, t.position.y, t.position.z, t.eulerAngles.y, car.kmPerH,
				string.Join(", ", Engine.SceneObjects().Where(g => g.active && g.GetComponent<Camera>() is Camera cam && cam.enabled).Select(g => g.name))));
			Camera main = Camera.main;
			if (main != null)
			{
				// Puts the camera in the car's own axes: z forward, x right, y up. For example,
				// (-0.5, 2, -6) reads "6.0 m behind, 0.5 m left of, 2.0 m above".
				Vector3 c = t.InverseTransformPoint(main.transform.position);
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  main camera {0}: {1:0.0} m {2}, {3:0.0} m {4}, {5:0.0} m {6} the car; heading {7:0} deg ({8:0} from the car's), field of view {9:0}",
					main.name, Math.Abs(c.z), c.z >= 0 ? "ahead of" : "behind", Math.Abs(c.x), c.x >= 0 ? "right of" : "left of", Math.Abs(c.y), c.y >= 0 ? "above" : "below",
					main.transform.eulerAngles.y, Mathf.DeltaAngle(t.eulerAngles.y, main.transform.eulerAngles.y), main.fieldOfView));
			}
			// Objects whose root is the car's transform are left out. The rest are sorted by
			// distance from the car, and the 12 nearest are kept.
			var seen = Engine.SceneObjects().Where(g => g.active && g.transform.root != t && Landmarks.Any(k => g.GetComponent(k) != null))
				.Select(g => (g, local: t.InverseTransformPoint(g.transform.position))).OrderBy(x => x.local.magnitude).Take(12);
			foreach (var (g, local) in seen)
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1:0} m {2}, {3:0} m {4}", g.name, Math.Abs(local.z), local.z >= 0 ? "ahead" : "behind", Math.Abs(local.x), local.x >= 0 ? "right" : "left"));
			return sb.ToString();
		}
	}
}
