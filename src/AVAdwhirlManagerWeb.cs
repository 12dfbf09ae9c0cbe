/*
 * Banner manager for the web build whose start, show and hide calls all do nothing.
 */
using UnityEngine;

public class AVAdwhirlManagerWeb : AVAdwhirlManager
{
	public AVAdwhirlManagerWeb()
	{
	}

    public override void OnStart()
    {
    }
	
    // Show
    public override void ShowAdvertAtBase(BannerAdSlot slot)
    {
    }

    // Show
    public override void ShowAdvertAtTop(BannerAdSlot slot)
    {
    }

    // Hide
    public override void HideAdvert()
    {
    }

    /// <summary>
    /// Always 0, since this manager never puts a banner on screen.
    /// </summary>
    public override int GetAdvertHeight()
    {
        return 0;
    }
}
