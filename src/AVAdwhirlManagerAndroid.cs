/*
 * Implements every abstract member of AVAdwhirlManager with an empty body: nothing is shown or
 * hidden, m_ShowingAdvert is never set so IsAdvertShowing stays false, and the reported height is
 * 0.
 */
using UnityEngine;
public class AVAdwhirlManagerAndroid : AVAdwhirlManager {
	public static string BANNER_LEVELEND = "";
	public static string BANNER_LEVELEND_AMAZ = "";
	private int m_AdvertHeight = 80;
	
	private void Start() {
	}
	
	public override void OnStart() {
	}
	
	private string GetKeyForSlot(BannerAdSlot slot) {
		return null;
	}
	
	public override void ShowAdvertAtBase(BannerAdSlot slot) {
	}
	public override void ShowAdvertAtTop(BannerAdSlot slot) {
	}
	
	public override void HideAdvert() {
	}
	
	public override int GetAdvertHeight() {
		return 0;
	}
}
