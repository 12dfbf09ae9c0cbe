/*
 * Hands out fonts by requested size: GetFont scales the target size by a screen multiplier from
 * DrawingSettings and returns the FontList entry whose Size is closest, loading it from Resources
 * once and caching it in that entry.
 */
using UnityEngine;
using System;

[Serializable]
public class AVFont
{
	private Font m_Font;

	public int Size;
    public string Name;
	/// <summary>
	/// Loads from the Fonts folder under Resources; a failed load stays null and is retried on the
	/// next call.
	/// </summary>
	public Font Load()
	{
		if (m_Font != null)
		{
			return m_Font;
		}
		
		m_Font = Resources.Load("Fonts/" + Name, typeof(Font)) as Font;
		return m_Font;
	}
}

public class AVFontManager : MonoBehaviour
{
    public static AVFontManager Manager;

    /// <summary>
    /// Amber, 255/204/0 on the 0 to 1 scale Color takes.
    /// </summary>
    public static Color color_AngryGranRunScoreYellow = new Color(1.0f, 0.8f, 0.0f, 1.0f);
    public static Color color_AngryGranRunBuyCoinsYellow = new Color(1.0f, 0.8f, 0.0f, 1.0f);

    public AVFont[] FontList;

    void Awake()
    {
        Manager = this;
    }

    public Font GetFont(string name, int targetSize)
    {
        if (FontList.Length > 0)
        {
            float fontSize = (targetSize * (DrawingSettings.ScaleType == DrawingSettings.Scale.Horizontal ? DrawingSettings.HeightMultiplier : DrawingSettings.WidthMultiplier));

            AVFont selectFont = FontList[0];
            for (int i = 1; i < FontList.Length; i++)
            {
                // Strict less-than keeps the earlier entry on ties. Example: target 20 with
                // multiplier 1.5 gives 30; sizes 24 and 32 differ by 6 and 2, so 32 wins.
                if (Mathf.Abs(fontSize - FontList[i].Size) < Mathf.Abs(fontSize - selectFont.Size))
                {
                    selectFont = FontList[i];
                }
            }

            if (selectFont != null)
            {
                return selectFont.Load();
            }
        }

        return null;
    }
}
