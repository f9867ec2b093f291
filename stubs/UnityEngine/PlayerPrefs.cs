// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in playerprefs.json under
// Application.persistentDataPath and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, JsonElement> values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Reload() { values = null; }

		private static Dictionary<string, JsonElement> Values {
			get {
				if (values == null) {
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) {
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, JsonSerializer.SerializeToElement(value)); }

		public static void SetString(string key, string value) { Set(key, JsonSerializer.SerializeToElement(value)); }


		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		/// <summary>
		/// Unity writes to disk only on Save or quit; this stub writes the file on every set.
		/// </summary>
		private static void Set(string key, JsonElement value) { Values[key] = value; Save(); }
	}
}
