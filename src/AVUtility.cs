using UnityEngine;
using System;
using System.Globalization;

public static class AVUtility
{
	public static readonly Quaternion Quaternion90DegreesY = Quaternion.Euler(0.0f, 90.0f, 0.0f);
	public static readonly Quaternion Quaternion180DegreesY = Quaternion.Euler(0.0f, 180.0f, 0.0f);
	public static readonly Quaternion Quaternion270DegreesY = Quaternion.Euler(0.0f, 270.0f, 0.0f);

	// The scramblers turn each printable ASCII character (! to ~) a position-dependent step around
	// that range, so keys and values stay printable.
	private const int FirstScrambleChar = 33;
	private const int ScrambleCharCount = 94;

	#region Tweens
	public static void TweenPositionEaseInOut(GameObject target, float duration, Vector3 position)
	{
		TweenPosition tween = TweenPosition.Begin(target, duration, position);
		tween.method = UITweener.Method.EaseInOut;
	}

	public static void TweenScaleEaseInOut(GameObject target, float duration, Vector3 scale)
	{
		TweenScale tween = TweenScale.Begin(target, duration, scale);
		tween.method = UITweener.Method.EaseInOut;
	}
	#endregion

	#region Objects
	/// <summary>
	/// A plane that always faces the camera; size scales Unity's 10-unit plane.
	/// </summary>
	public static GameObject CreateBillboardWithMaterial(Material material, float size)
	{
		GameObject billboard = GameObject.CreatePrimitive(PrimitiveType.Plane);
		billboard.name = "Billboard";
		billboard.transform.localScale = new Vector3(size, size, size);

		if (material != null)
		{
			billboard.renderer.material = material;
		}

		// The plane lies flat, which BillboardPlane turns towards the camera.
		billboard.AddComponent<BillboardPlane>();

		return billboard;
	}

	/// <summary>
	/// Instantiate that keeps the original's name, without "(Clone)".
	/// </summary>
	public static UnityEngine.Object Instantiate(UnityEngine.Object original)
	{
		UnityEngine.Object copy = UnityEngine.Object.Instantiate(original);
		copy.name = original.name;
		return copy;
	}

	public static T RandomFromArray<T>(T[] array)
	{
		return array[UnityEngine.Random.Range(0, array.Length)];
	}
	#endregion

	#region Numbers and text
	/// <summary>
	/// The nearest multiple of number, e.g. 130 to 25 gives 125.
	/// </summary>
	public static int RoundToNumber(int value, int number)
	{
		if (number <= 0)
		{
			return value;
		}
		return Mathf.RoundToInt((float)value / number) * number;
	}

	public static string NumberWithCommas(int number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Cuts a name longer than maxLength down to maxLength characters, ending in "...".
	/// </summary>
	public static string ShortenName(string name, int maxLength)
	{
		if (string.IsNullOrEmpty(name) || name.Length <= maxLength)
		{
			return name;
		}
		return name.Substring(0, Mathf.Max(maxLength - 3, 0)) + "...";
	}

	/// <summary>
	/// Hours, minutes and seconds as "HH:MM:SS"; whole days count into the hours.
	/// </summary>
	public static string FormattedStringFromTimespan(TimeSpan span)
	{
		if (span < TimeSpan.Zero)
		{
			span = TimeSpan.Zero;
		}
		return ((int)span.TotalHours).ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
	}
	#endregion

	public static bool IsIOSDeviceGash()
	{
		return false;
	}

	#region Scrambling
	/// <summary>
	/// Hides a saved key or value: a different text for every input, never the input itself.
	/// </summary>
	public static string ScrambleString(string text)
	{
		return Scramble(text, 7) + "#";
	}

	/// <summary>
	/// As ScrambleString, but on the reversed text and with other steps.
	/// </summary>
	public static string ScrambleStringFlip(string text)
	{
		char[] reversed = text.ToCharArray();
		Array.Reverse(reversed);
		return Scramble(new string(reversed), 11) + "%";
	}

	static string Scramble(string text, int step)
	{
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; ++i)
		{
			int code = chars[i] - FirstScrambleChar;
			if (code >= 0 && code < ScrambleCharCount)
			{
				// The step is never a whole turn, so every printable character changes.
				int shift = 1 + (i * step) % (ScrambleCharCount - 1);
				chars[i] = (char)(FirstScrambleChar + (code + shift) % ScrambleCharCount);
			}
		}
		return new string(chars);
	}
	#endregion
}
