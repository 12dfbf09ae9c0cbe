/*
 * Banner manager for Mac that meets the AVAdwhirlManager contract with empty show, hide and start
 * calls and reports no height.
 */
using UnityEngine;

public class AVAdwhirlManagerMac : AVAdwhirlManager
{
	public AVAdwhirlManagerMac() {
	}
	
    public override void ShowAdvertAtBase(BannerAdSlot slot)
    {
    }
    public override void ShowAdvertAtTop(BannerAdSlot slot)
    {
    }
	
    public override void HideAdvert()
    {
    }
	public override int GetAdvertHeight()
	{
		return 0;
	}

	public override void OnStart()
	{
		return;
	}
}
