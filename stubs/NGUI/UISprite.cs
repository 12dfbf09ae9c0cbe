// Stand-in for NGUI: UISprite and its kinds UIFilledSprite and UITiledSprite (an image from an atlas).
using UnityEngine;

public class UISprite : UIWidget
{
	private UIAtlas m_Atlas;
	private string m_SpriteName = "";

	public UIAtlas atlas
	{
		get { return m_Atlas; }
		set { m_Atlas = value; }
	}

	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}
}

/// <summary>
/// A sprite drawn only up to fillAmount (0 to 1), as a progress bar.
/// </summary>
public class UIFilledSprite : UISprite
{
	private float m_FillAmount = 1f;

	public float fillAmount
	{
		get { return m_FillAmount; }
		set { m_FillAmount = Mathf.Clamp01(value); }
	}
}

/// <summary>
/// A sprite repeated to fill its size.
/// </summary>
public class UITiledSprite : UISprite
{
}
