// Small working replacement for the EncryptedPlayerPrefs script: int values kept by key for the run.
using System.Collections.Generic;

public static class EncryptedPlayerPrefs {
	public static string[] keys;
	public static Dictionary<string, int> values = new Dictionary<string, int> ();

	public static bool HasKey (string key) {
		return values.ContainsKey (key);
	}

	public static void SetInt (string key, int value) {
		values[key] = value;
	}

	public static int GetInt (string key) {
		return values.GetValueOrDefault (key);
	}
}
