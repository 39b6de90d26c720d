// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Prefs
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Prefs s_Prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Prefs Current
		{
			get
			{
				if (s_Prefs == null)
					s_Prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Prefs>(File.ReadAllText(FilePath)) : new Prefs();
				return s_Prefs;
			}
		}

		/// <summary>Forgets the prefs read so far: the next access reads them from the (new) folder.</summary>
		internal static void Reload() { s_Prefs = null; }

		public static bool HasKey(string key) { return Current.Ints.ContainsKey(key) || Current.Strings.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return Current.Ints.TryGetValue(key, out int v) ? v : defaultValue; }

		public static string GetString(string key) { return Current.Strings.TryGetValue(key, out string v) ? v : ""; }

		public static void SetInt(string key, int value)
		{
			Current.Strings.Remove(key);
			Current.Ints[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Current.Ints.Remove(key);
			Current.Strings[key] = value;
		}

		/// <summary>
		/// Only this call writes the file; Unity also saves prefs by itself when the application
		/// quits, so here changes made without Save are lost.
		/// </summary>
		public static void Save()
		{
			if (s_Prefs == null) return;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Prefs));
		}
	}
}
