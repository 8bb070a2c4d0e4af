// Stand-in for Unity's PlayerPrefs; not the real UnityEngine. Kept in a plain text file, one
// "type<TAB>key<TAB>value" line a key: "PlayerPrefs.txt" in the working folder, or the path in
// the environment variable PLAYERPREFS_FILE. Every Set/Delete writes the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// key -> (type letter i/f/s, value as text)
		static Dictionary<string, KeyValuePair<char, string>> prefs;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
		}

		static Dictionary<string, KeyValuePair<char, string>> Prefs
		{
			get
			{
				if (prefs == null) Reload();
				return prefs;
			}
		}

		// Called by EngineHost.Reset: forget what is in memory, read the file again.
		internal static void Reload()
		{
			prefs = new Dictionary<string, KeyValuePair<char, string>>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[0].Length == 1)
					prefs[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
			}
		}

		// host-only, not Unity's: a snapshot of every key and its value as text.
		public static IReadOnlyDictionary<string, string> Entries
		{
			get
			{
				var copy = new SortedDictionary<string, string>(StringComparer.Ordinal);
				foreach (var kv in Prefs) copy[kv.Key] = kv.Value.Value;
				return copy;
			}
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			KeyValuePair<char, string> v;
			return Prefs.TryGetValue(key, out v) && v.Key == 'i' ? int.Parse(v.Value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			KeyValuePair<char, string> v;
			return Prefs.TryGetValue(key, out v) && v.Key == 's' ? v.Value : defaultValue;
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Prefs)
				sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		static void Set(string key, char type, string value)
		{
			Prefs[key] = new KeyValuePair<char, string>(type, value ?? "");
			Save();
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
