// Stand-in for the PlayerPrefsX helper script: bool and int arrays kept in PlayerPrefs as comma-separated strings ("1,0,1").
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBoolArray(string key, bool[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i] ? "1" : "0";
		PlayerPrefs.SetString(key, string.Join(",", parts));
		return true;
	}

	/// <summary>The array stored under key; empty when there is none.</summary>
	public static bool[] GetBoolArray(string key)
	{
		string[] parts = Parts(key);
		bool[] values = new bool[parts.Length];
		for (int i = 0; i < parts.Length; i++) values[i] = parts[i] == "1";
		return values;
	}

	public static bool SetIntArray(string key, int[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
		return true;
	}

	/// <summary>The array stored under key; empty when there is none.</summary>
	public static int[] GetIntArray(string key)
	{
		string[] parts = Parts(key);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) values[i] = int.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
		return values;
	}

	static string[] Parts(string key)
	{
		string stored = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
		return stored == "" ? new string[0] : stored.Split(',');
	}
}
