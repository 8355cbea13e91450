// Stand-in for the Unity engine: immediate-mode GUI. Each frame's OnGUI calls are recorded as a list of
// controls; Button, Toolbar, SelectionGrid and TextField answer what the player was told to do this frame.
// A group clips what is drawn in it to its width, as in Unity: each control keeps the width left shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>One control drawn in a frame: its kind, text (or texture name), style and options, its place on the
	/// screen and the width of it left shown by the groups it is drawn in.</summary>
	public sealed class GUIControl
	{
		public string Kind, Text, Style;
		public string[] Options;
		public int Selected = -1;
		public bool Enabled = true;
		public float Alpha = 1f;
		public Color Tint = Color.white;
		public Rect Position;
		public float Shown;
		public bool Clickable { get { return Kind == "Button" || Options != null || Kind == "TextField"; } }
	}

	public static class GUI
	{
		static List<GUIControl> drawing = new List<GUIControl>();
		/// <summary>The open groups: each one's screen origin and the span (left, right) it shows.</summary>
		static readonly Stack<(Vector2 origin, float left, float right)> groups = new Stack<(Vector2, float, float)>();
		static string clickTarget;
		static int clickOccurrence;
		static string typedText;
		static int typedField = -1;
		static int textFieldsSeen;

		/// <summary>The controls of the last finished frame.</summary>
		public static List<GUIControl> Controls { get; private set; } = new List<GUIControl>();

		/// <summary>True when the last frame used the pending click (or typed text).</summary>
		public static bool LastActionUsed { get; private set; }

		public static bool changed { get; set; }
		public static bool enabled { get; set; } = true;
		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static GUISkin skin { get; set; }
		/// <summary>
		/// Stored but never read here, unlike Unity, where it sets the order in which different
		/// scripts' GUI is drawn.
		/// </summary>
		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";

		/// <summary>Clicks, in the next frame, the occurrence-th control (or toolbar option) with this text.</summary>
		public static void Click(string text, int occurrence = 0) { clickTarget = text; clickOccurrence = occurrence; LastActionUsed = false; }

		/// <summary>Types text into the field-th text field (0 = the first) in the next frame.</summary>
		public static void Type(string text, int field = 0) { typedText = text; typedField = field; LastActionUsed = false; }

		internal static void Reset()
		{
			Controls = new List<GUIControl>(); drawing = new List<GUIControl>();
			clickTarget = null; typedText = null; changed = false; enabled = true;
		}

		internal static void BeginFrame()
		{
			drawing = new List<GUIControl>();
			groups.Clear();
			textFieldsSeen = 0;
			enabled = true;
			color = Color.white;
		}

		/// <summary>Each script's OnGUI starts with the GUI state reset, as in Unity.</summary>
		internal static void BeginScript()
		{
			changed = false;
			enabled = true;
			color = contentColor = Color.white;
		}

		internal static void EndFrame()
		{
			Controls = drawing;
			if (clickTarget != null || typedText != null) { clickTarget = null; typedText = null; }
		}

		static (Vector2 origin, float left, float right) Group() { return groups.Count > 0 ? groups.Peek() : (Vector2.zero, float.NegativeInfinity, float.PositiveInfinity); }

		static GUIControl Record(string kind, Rect position, string text, GUIStyle style, string[] options = null, int selected = -1)
		{
			var group = Group();
			Rect at = new Rect(position.x + group.origin.x, position.y + group.origin.y, position.width, position.height);
			GUIControl c = new GUIControl
			{
				Kind = kind, Text = text ?? "", Style = style?.name ?? "", Options = options, Selected = selected,
				Enabled = enabled, Alpha = color.a, Tint = color, Position = at,
				Shown = Mathf.Max(0f, Mathf.Min(at.x + at.width, group.right) - Mathf.Max(at.x, group.left))
			};
			drawing.Add(c);
			return c;
		}

		static bool Clicked(string text)
		{
			if (clickTarget == null || !enabled || text != clickTarget) return false;
			if (clickOccurrence-- > 0) return false;
			clickTarget = null;
			LastActionUsed = true;
			changed = true;
			return true;
		}

		static string Name(Texture t) { return t == null ? "" : t.name ?? ""; }

		public static bool Button(Rect position, string text) { return Button(position, text, "button"); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content.text == "" ? content.tooltip : content.text, style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, Name(image), style); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			GUIControl c = Record("Button", position, text, style);
			return Clicked(c.Text);
		}

		static int Choose(string kind, Rect position, int selected, string[] texts, GUIStyle style)
		{
			Record(kind, position, "", style, texts, selected);
			for (int i = 0; i < texts.Length; i++)
				if (Clicked(texts[i])) return i;
			return selected;
		}

		public static int Toolbar(Rect position, int selected, string[] texts) { return Choose("Toolbar", position, selected, texts, "button"); }
		public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style) { return Choose("Toolbar", position, selected, texts, style); }
		public static int Toolbar(Rect position, int selected, GUIContent[] content) { return Toolbar(position, selected, content, "button"); }
		public static int Toolbar(Rect position, int selected, GUIContent[] content, GUIStyle style) { return Choose("Toolbar", position, selected, content.Select(c => c.text).ToArray(), style); }
		public static int Toolbar(Rect position, int selected, Texture[] images, GUIStyle style) { return Choose("Toolbar", position, selected, images.Select(Name).ToArray(), style); }
		/// <summary>
		/// xCount is ignored, unlike Unity, which uses it to lay the options out in rows.
		/// </summary>
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) { return Choose("SelectionGrid", position, selected, texts, style); }
		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount, GUIStyle style) { return Choose("SelectionGrid", position, selected, images.Select(Name).ToArray(), style); }

		public static string TextField(Rect position, string text, int maxLength)
		{
			int field = textFieldsSeen++;
			if (typedText != null && enabled && field == typedField)
			{
				string typed = typedText.Length > maxLength ? typedText.Substring(0, maxLength) : typedText;
				typedText = null;
				LastActionUsed = true;
				if (typed != text) { changed = true; text = typed; }
			}
			Record("TextField", position, text, "textfield");
			return text;
		}

		/// <summary>
		/// viewRect is ignored and scrollPosition is returned unchanged, unlike Unity, which
		/// offsets the contents by scrollPosition and lets the user scroll them.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { BeginGroup(position); return scrollPosition; }
		public static void EndScrollView() { EndGroup(); }

		public static void BeginGroup(Rect position) { BeginGroup(position, "", GUIStyle.none); }
		public static void BeginGroup(Rect position, string text) { BeginGroup(position, text, GUIStyle.none); }

		public static void BeginGroup(Rect position, string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text)) Record("Group", position, text, style);
			var group = Group();
			float x = group.origin.x + position.x;
			// Only the horizontal span is narrowed, unlike Unity, which clips a group on both
			// axes.
			groups.Push((new Vector2(x, group.origin.y + position.y), Mathf.Max(x, group.left), Mathf.Min(x + position.width, group.right)));
		}

		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }
		public static void Label(Rect position, string text) { Record("Label", position, text, "label"); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
		public static void Label(Rect position, Texture image) { Record("Image", position, Name(image), "label"); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Image", position, Name(image), style); }
		public static void DrawTexture(Rect position, Texture image) { Record("Image", position, Name(image), GUIStyle.none); }
		/// <summary>
		/// scaleMode is ignored, unlike Unity, which uses it to fit the texture into the rectangle.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		internal static void LayoutLabel(string text, GUIStyle style) { Record("Label", new Rect(0f, 0f, 0f, 0f), text, style); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.BeginGroup(screenRect); }
		public static void EndArea() { GUI.EndGroup(); }
		/// <summary>
		/// Recorded at an empty rectangle and its options are ignored, unlike Unity, which lays the
		/// label out in the area.
		/// </summary>
		public static void Label(string text, params GUILayoutOption[] options) { GUI.LayoutLabel(text, "label"); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.LayoutLabel(text, style); }
	}

	public sealed class GUILayoutOption { }

	public static class GUIUtility
	{
		/// <summary>
		/// Does nothing, unlike Unity, which rotates GUI.matrix about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";

		public GUIContent() { }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIStyle
	{
		public static readonly GUIStyle none = new GUIStyle { name = "" };
		public string name = "";

		/// <summary>
		/// Makes a new style that has only the name, unlike Unity, which looks the name up in the
		/// current skin.
		/// </summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
}
