/*
 * Shows a banner advert through the native AdWhirl interface, set up with an Amazon ads key and
 * switched once to an AdMob key after an Amazon setup failure. The inherited m_ShowingAdvert flag
 * gates showing and hiding, so repeated calls do nothing.
 */
using UnityEngine;
public class AVAdwhirlManagerAmazon : AVAdwhirlManager {
	
	private bool m_HasInitializedAsAdmob;
	
	public override void OnStart() {
		AVAndroidInterface.AdWhirl.SetupAmazonAdsWithWith("YOUR_AMAZON_ADS_APP_KEY");
	}
	
	private void FallbackToAdmob()
	{
		// Guard so the key switch happens at most once.
		if(!m_HasInitializedAsAdmob)
		{
			m_HasInitializedAsAdmob = true;
			AVAndroidInterface.AdWhirl.SetKey("YOUR_ADMOB_BANNER_AD_UNIT_ID");
			// ShowAdvertAtBase does nothing while the flag is set, so it is cleared first; the
			// banner returns at the base even if it had been at the top.
			if (m_ShowingAdvert) {
				m_ShowingAdvert = false;
				ShowAdvertAtBase(BannerAdSlot.MainMenu);
			}
		}
	}

	/// <summary>
	/// The message is ignored; any failure triggers the fallback.
	/// </summary>
	private void FailedToInitializeAmazonAdvert(string message)
	{
		FallbackToAdmob();
	}
	
	public override void ShowAdvertAtBase(BannerAdSlot slot) {
		if (!IsAdvertShowing()) {
			AVAndroidInterface.AdWhirl.LoadNewAdvert();
			AVAndroidInterface.AdWhirl.MoveAdvertToScreenBottom();
			m_ShowingAdvert = true;
		}
	}
	public override void ShowAdvertAtTop(BannerAdSlot slot) {
		
		if (!IsAdvertShowing()) {
			AVAndroidInterface.AdWhirl.LoadNewAdvert();
			AVAndroidInterface.AdWhirl.MoveAdvertToScreenTop();
			m_ShowingAdvert = true;
		}	
	}
	public override void HideAdvert() {
		if (IsAdvertShowing()) {
			AVAndroidInterface.AdWhirl.HideAdvert();
			m_ShowingAdvert = false;
		}	
	}
	public override int GetAdvertHeight()
	{
		return AVAndroidInterface.AdWhirl.GetAdHeight();
	}
}
