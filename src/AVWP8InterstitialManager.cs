/// <summary>
/// WP8 interstitial manager whose dismiss and present callbacks call InterstitialWillDismiss and
/// InterstitialWillPresentScreen with an empty string.
/// </summary>
public class AVWP8InterstitialManager : AVInterstitialManager
{
	private const string WP8AdMobInterstitialKey = "YOUR_ADMOB_WP8_INTERSTITIAL_UNIT_ID";

	public AVWP8InterstitialManager()
	{
	}

	private void OnWillDismiss()
	{
		InterstitialWillDismiss(string.Empty);
	}

	private void OnWillPresentScreen()
	{
		InterstitialWillPresentScreen(string.Empty);
	}
}
