/*
 * Banner manager for iOS. Show and hide requests are checked against the inherited m_ShowingAdvert
 * flag before they reach private helpers that only write a trace line. Initialisation runs from
 * both Unity's Start and the OnStart override, so it can happen twice.
 */
#define DEBUG_TRACE

using UnityEngine;
using System.Collections;
using TorriRo;

public class AVAdwhirlManagerIOS : AVAdwhirlManager {

	private bool m_Initialized = false;
	private int m_AdvertHeight = 0;
	public AVAdwhirlManagerIOS() {
	}

	void Start()
	{
		_Initialize();
	}

	public override void OnStart()
	{
		_Initialize();
	}
	
	/// <summary>
	/// Both show overrides ignore the slot argument and take the same path. They do nothing while
	/// m_ShowingAdvert is set.
	/// </summary>
	public override void ShowAdvertAtBase(BannerAdSlot slot)
	{
		if (!m_ShowingAdvert) {
			_ShowAdvert();				
		}
	}
	
	public override void ShowAdvertAtTop(BannerAdSlot slot)
	{
		if (!m_ShowingAdvert) {
			_ShowAdvert();				
		}
	}
	
	public override void HideAdvert()
	{
		if (m_ShowingAdvert)	{
			_HideAdvert();
		}
	}
	/// <summary>
	/// Returns the cached value, which is 0 until m_AdvertHeight is assigned.
	/// </summary>
	public override int GetAdvertHeight()
	{
		return m_AdvertHeight;
	}
	void _Initialize()
    {
        TorriRo.Debug.Trace("AVAdwhirlManagerIOS", "Initialize");
    }
	void _ShowAdvert()	{
		TorriRo.Debug.Trace("AVAdwhirlManagerIOS", "ShowAdvert");
	}
	
    void _HideAdvert()	    {
		TorriRo.Debug.Trace("AVAdwhirlManagerIOS", "HideAdvert");
	}
	
	/// <summary>
	/// Loops forever with a 0.4 second wait between passes. Only a positive reading replaces the
	/// cached height, so a zero reading keeps the last one.
	/// </summary>
	IEnumerator PeriodicallyGetAdvertHeight()
	{
		while (true)
		{
			int height = 0;
			if (height > 0)
			{
				m_AdvertHeight = height;
			}
			yield return new WaitForSeconds(0.4f);
		}
	}
}
