// Stands in for the Unity engine: PlayerPrefs, kept as a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> data;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
					data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return data;
			}
		}

		public static string GetString(string key) { string v; return Data.TryGetValue(key, out v) ? v : ""; }
		/// <summary>
		/// Each call writes the file at once, while Unity writes only on Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Data[key] = value; Save(); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
	}
}
