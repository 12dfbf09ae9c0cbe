/*
 * Wraps PlayerPrefs so that keys and values are both stored as Base64 of their UTF-8 bytes. The
 * typed getters and setters sit on that string pair. Each setter writes the value's ToString
 * through SetString. Each getter reads through GetString and parses the text, and it returns the
 * default when the key is missing or the text does not parse. Save and Commit both call
 * PlayerPrefs.Save.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// <para>This class overrides PlayerPrefs</para>
/// <para>It provides and encoded version of PlayerPrefs</para>
/// <para>This should be used everywhere instead of PlayerPrefs</para>
/// </summary>
public class AVPrefs
{
	public static bool GetBool(string key, bool defaultValue)
	{
		bool val = defaultValue;
		// A missing key yields GetString's empty fallback, which fails to parse, so defaultValue
		// is returned; "True" or "False" as written by SetBool parse back.
		if (bool.TryParse(GetString(key, string.Empty), out val))
		{
			return val;
		}
		return defaultValue;
	}

	public static void SetBool(string key, bool val)
	{
		SetString(key, val.ToString());
	}

	public static int GetInt(string key, int defaultValue)
	{
		int val = defaultValue;
		if (int.TryParse(GetString(key, string.Empty), out val))
		{
			return val;
		}
		return defaultValue;
	}

	public static void SetInt(string key, int val)
	{
		SetString(key, val.ToString());
	}

	public static float GetFloat(string key, float defaultValue)
	{
		float val = defaultValue;
		if (float.TryParse(GetString(key, string.Empty), out val))
		{
			return val;
		}
		return defaultValue;
	}

	public static void SetFloat(string key, float val)
	{
		SetString(key, val.ToString());
	}

	public static DateTime GetDateTime(string key, DateTime defaultValue)
	{
		DateTime val = defaultValue;
		if (DateTime.TryParse(GetString(key, string.Empty), out val))
		{
			return val;
		}
		return defaultValue;
	}

	public static void SetDateTime(string key, DateTime val)
	{
		SetString(key, val.ToString());
	}

	public static string GetString(string key, string def)
	{
		string encodedKey = Base64Encode(key);
		// The key is encoded before the lookup, so callers pass the plain key; a stored value that
		// is not valid Base64 makes FromBase64String throw.
		return (PlayerPrefs.HasKey(encodedKey) ? Base64Decode(PlayerPrefs.GetString(encodedKey)) : def);
	}

	public static void SetString(string key, string val)
	{
		// Key and value are both encoded, e.g. key "a" is stored as "YQ==".
		PlayerPrefs.SetString(Base64Encode(key), Base64Encode(val));
	}
	
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(Base64Encode(key));
	}

	public static void Save()
	{
		Commit();
	}

	public static void Commit()
	{
		PlayerPrefs.Save();
	}
	
	public static string Base64Encode(string plainText)
	{
		var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
		return System.Convert.ToBase64String(plainTextBytes);
	}
	
	public static string Base64Decode(string base64EncodedData)
	{
		var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
		return System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);
	}
}
