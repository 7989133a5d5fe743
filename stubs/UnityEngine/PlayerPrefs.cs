// Stand-in for UnityEngine's PlayerPrefs: typed key/value pairs kept in playerprefs.json under
// Application.persistentDataPath, read on first use and written on every change and on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? "", "playerprefs.json"); } }

		static Store Prefs
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			Prefs.ints.Remove(key);
			Prefs.floats.Remove(key);
			Prefs.strings.Remove(key);
			into[key] = value;
			// Writes the file on every change, while Unity writes to disk only on Save and when
			// the application quits.
			Save();
		}

		public static void SetInt(string key, int value) { Set(Prefs.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Prefs.floats, key, value); }
		public static void SetString(string key, string value) { Set(Prefs.strings, key, value); }

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
