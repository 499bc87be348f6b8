/*
 * Stores an int array as one comma-joined string under a key; an unset or empty key reads back as
 * a zero-length array, so ExchangeIntArray needs the array already saved with that index in range.
 */
using UnityEngine;

/// <summary>
/// int 配列を「,」区切りの文字列ひとつとして PlayerPrefs に保存する
/// </summary>
public static class PlayerPrefsEx {
	public static int[] GetIntArray (string _key) {
		string value = PlayerPrefs.GetString (_key);
		return value == string.Empty ? new int[0] : System.Array.ConvertAll (value.Split (','), int.Parse);
	}

	public static void SetIntArray (string _key, int[] _values) {
		PlayerPrefs.SetString (_key, string.Join (",", _values));
	}

	/// <summary>
	/// 配列のひとつの要素だけを書き換える
	/// </summary>
	public static void ExchangeIntArray (string _key, int _index, int _value) {
		int[] values = GetIntArray (_key);
		values [_index] = _value;
		SetIntArray (_key, values);
	}
}
