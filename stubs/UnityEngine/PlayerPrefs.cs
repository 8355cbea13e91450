// Stand-in for the Unity engine: saved preferences, kept in a text file so a profile survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		/// <summary>
		/// Unity has no such path property; while it is null, nothing is loaded or saved here, and
		/// preferences live only in memory.
		/// </summary>
		static string filePath;

		/// <summary>The file the preferences live in; setting it reloads them from that file.</summary>
		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; Load(); }
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Each setter and delete here rewrites the whole file at once, whereas Unity keeps changes
		/// in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		public static void Save()
		{
			if (filePath == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (var pair in values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				sb.Append(Escape(pair.Key)).Append('\t').Append(kind).Append('\t').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(filePath, sb.ToString());
		}

		static void Load()
		{
			values.Clear();
			if (filePath == null || !File.Exists(filePath)) return;
			foreach (string line in File.ReadAllLines(filePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[0]), text = Unescape(parts[2]);
				values[key] = parts[1] == "i" ? int.Parse(text) : parts[1] == "f" ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
