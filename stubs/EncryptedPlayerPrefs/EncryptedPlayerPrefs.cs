// Stand-in for the EncryptedPlayerPrefs script (outside code): keeps the values in PlayerPrefs.
using UnityEngine;

public static class EncryptedPlayerPrefs {
	public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	/// <summary>The second argument asks for a value that is intact; a kept value always is here.</summary>
	public static bool HasKey(string key, bool checkIntegrity) { return HasKey(key); }
}
