using UnityEngine;

/// <summary>
/// String arrays kept in PlayerPrefs. An array is stored under its key as one string: the entries
/// in order, joined by a line feed ('\n'), so an entry is a single line (fields inside it, such as
/// the ';'-separated fields of a transaction or rank entry, are the caller's). Whatever writes
/// "RankList" for OpenKTPlay (the leaderboard SDK glue) uses the same form.
/// </summary>
public static class PlayerPrefsX
{
	private const char SEPARATOR = '\n';

	/// <summary>
	/// Appends one entry to the array under key (TransactionInfo hands one entry a call and
	/// SubTransactionInfoPanel reads the whole log back). A line break inside the entry becomes a
	/// space so the entry stays one element; a null entry is not stored.
	/// </summary>
	public static void SetEncodeString(string key, string value)
	{
		if (null == value)
			return;
		string entry = value.Replace("\r\n", " ").Replace('\r', ' ').Replace(SEPARATOR, ' ');
		if (PlayerPrefs.HasKey(key))
			PlayerPrefs.SetString(key, PlayerPrefs.GetString(key) + SEPARATOR + entry);
		else
			PlayerPrefs.SetString(key, entry);
	}

	/// <summary>
	/// The entries stored under key, oldest first; empty when the key is absent.
	/// </summary>
	public static string[] GetUnicodeStringArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new string[0];
		return PlayerPrefs.GetString(key).Split(SEPARATOR);
	}
}
