// Stand-in for PlayerPrefsX, a community prefs script: bools, Vector2s and int arrays kept in
// PlayerPrefs, bools as ints and the others as numbers joined by commas.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool (string key, bool defaultValue) => PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	public static void SetBool (string key, bool value) => PlayerPrefs.SetInt (key, value ? 1 : 0);

	public static Vector2 GetVector2 (string key, Vector2 defaultValue)
	{
		float[] v = Numbers (key);
		return v.Length == 2 ? new Vector2 (v[0], v[1]) : defaultValue;
	}

	public static void SetVector2 (string key, Vector2 value) => PlayerPrefs.SetString (key, value.x + "," + value.y);
	public static int[] GetIntArray (string key) => Numbers (key).Select (n => (int)n).ToArray ();
	public static void SetIntArray (string key, int[] value) => PlayerPrefs.SetString (key, string.Join (",", value));

	static float[] Numbers (string key) => PlayerPrefs.GetString (key).Split (',', StringSplitOptions.RemoveEmptyEntries).Select (float.Parse).ToArray ();
}
