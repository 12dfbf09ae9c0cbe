/*
 * Interstitial manager for iOS that holds AdMob unit ids for normal and end-screen interstitials.
 * Its constructor does nothing.
 */
using UnityEngine;

public class AVIOSInterstitialManager : AVInterstitialManager
{
	private const string iOSAdMobInterstitialKey = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
	private const string iOSAdMobEndScreenInterstitialKey = "YOUR_ADMOB_IOS_END_SCREEN_INTERSTITIAL_UNIT_ID";
    public AVIOSInterstitialManager()
    {
    }
}
