using UnityEngine;

/// <summary>
/// Scale of the screen against the 480x320 layout the immediate-mode GUI was drawn for.
/// </summary>
public static class DrawingSettings
{
	/// <summary>
	/// Horizontal for a landscape screen, Vertical for a portrait one.
	/// </summary>
	public enum Scale
	{
		Horizontal,
		Vertical
	}

	private const float ReferenceLongSide = 480.0f;
	private const float ReferenceShortSide = 320.0f;

	public static Scale ScaleType = Scale.Horizontal;
	public static float WidthMultiplier = 1.0f;
	public static float HeightMultiplier = 1.0f;

	public static void DetectDimensions()
	{
		if (Screen.width <= 0 || Screen.height <= 0)
		{
			return;
		}

		if (Screen.width >= Screen.height)
		{
			ScaleType = Scale.Horizontal;
			WidthMultiplier = Screen.width / ReferenceLongSide;
			HeightMultiplier = Screen.height / ReferenceShortSide;
		}
		else
		{
			ScaleType = Scale.Vertical;
			WidthMultiplier = Screen.width / ReferenceShortSide;
			HeightMultiplier = Screen.height / ReferenceLongSide;
		}
	}
}
