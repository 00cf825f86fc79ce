/*
 * Hands every read, write and wipe of the game's saved ints, floats and strings straight to
 * PlayerPrefs under the caller's key, adding no default, check or caching, so a missing key
 * behaves as PlayerPrefs makes it behave.
 */
using UnityEngine;

/// <summary>
/// The game's saved values under string keys, kept in PlayerPrefs.
/// </summary>
public class CustomPlayerPrefs {

	public static int GetInt (string key) {
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value) {
		PlayerPrefs.SetInt (key, value);
	}

	public static float GetFloat (string key) {
		return PlayerPrefs.GetFloat (key);
	}

	public static void SetFloat (string key, float value) {
		PlayerPrefs.SetFloat (key, value);
	}

	public static string GetString (string key) {
		return PlayerPrefs.GetString (key);
	}

	public static void SetString (string key, string value) {
		PlayerPrefs.SetString (key, value);
	}

	public static void DeleteAll () {
		PlayerPrefs.DeleteAll ();
	}
}
