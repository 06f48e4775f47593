/*
 * Passes each preference call straight to PlayerPrefs, which keeps its values in memory only.
 */
using UnityEngine;

public class SPlayerPrefs {
	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}
	public static string GetString(string key) {
		return PlayerPrefs.GetString(key);
	}
	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}
	public static void Save() {
		PlayerPrefs.Save();
	}
}
