// Stand-in for the PlayerPrefsX helper script: string arrays kept through PlayerPrefs, as one string
// holding the count and the items.
using UnityEngine;

public static class PlayerPrefsX
{
	const char separator = '\u001f';

	public static bool SetStringArray(string key, string[] value)
	{
		PlayerPrefs.SetString(key, value.Length + "|" + string.Join(separator.ToString(), value));
		return true;
	}

	public static string[] GetStringArray(string key, string defaultValue = "", int defaultSize = 0)
	{
		string stored = PlayerPrefs.GetString(key);
		int bar = stored.IndexOf('|');
		if (bar < 0 && defaultSize > 0) return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(defaultValue, defaultSize));
		if (bar < 0 || stored.Substring(0, bar) == "0") return new string[0];
		return stored.Substring(bar + 1).Split(separator);
	}
}
