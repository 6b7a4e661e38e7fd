// Stands in for UnityEngine.PlayerPrefs: in memory; with FilePath set, read from and saved to one plain text file (key, type, value a line).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string path;
		public static string FilePath
		{
			get => path;
			set
			{
				path = value;
				if (path == null || !File.Exists(path)) return;
				prefs.Clear();
				foreach (var line in File.ReadAllLines(path))
				{
					var p = line.Split('\t');
					if (p.Length < 3) continue;
					var v = string.Join("\t", p.Skip(2)).Replace("\\n", "\n");
					prefs[p[0]] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
			}
		}
		internal static void Reset() { prefs.Clear(); path = null; }

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value ?? "";
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
		public static void Save()
		{
			// Without FilePath, Save stores nothing and values last only for the process; Unity
			// writes prefs to disk, and also does so on quit.
			if (path == null) return;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ string.Format(CultureInfo.InvariantCulture, "{0}", p.Value).Replace("\n", "\\n")));
		}
	}
}
