/*
 * Interstitial manager for the editor. While m_AdvertTimeRemaining is positive, it draws a debug
 * texture across the whole screen and counts down by frame time. OnInit sizes the rectangle and
 * loads the texture from Resources.
 */
using UnityEngine;

public class AVEditorInterstitialManager : AVInterstitialManager
{
	private const float AdvertTimeOnScreen = 3;
	private float m_AdvertTimeRemaining;
	private Rect m_ScreenRect;
	private Texture2D m_DebugTexture;
	
	public AVEditorInterstitialManager()
	{
	}
	
	void Update()
	{
		if (m_AdvertTimeRemaining > 0)
		{
			m_AdvertTimeRemaining -= Time.deltaTime;
			
			if (m_AdvertTimeRemaining < 0)
			{
			}
		}
	}
	
	void OnGUI()
	{
		if (m_AdvertTimeRemaining > 0)
		{
			GUI.DrawTexture(m_ScreenRect, m_DebugTexture);
		}
	}

    public override void OnInit()
    {
		// The rectangle is captured once, so a later change in screen size is not picked up.
		m_ScreenRect = new Rect(0,0,Screen.width,Screen.height);
		m_DebugTexture = Resources.Load("Art/tex_debug") as Texture2D;
    }

	public override void ShowInterstitial(bool isEndScreen)
	{
	}

	public override void LoadInterstitialIfNotAlready(bool isEndScreen)
	{
	}

	/// <summary>
	/// Reports ready for both normal and end-screen interstitials.
	/// </summary>
	public override bool IsInterstitialReady(bool isEndScreen)
	{
		return true;
	}

	public override void CancelAutoShowInterstitial(bool isEndScreen)
	{
	}
}
