/*
 * Groups app-wide string constants by service in nested classes: the Android package name, a
 * Google Play in-app purchase key, and app and zone identifiers for AdColony, AdMob and Unity Ads,
 * split by platform. Because they are const, each value is compiled into the code that reads it,
 * so changing one requires rebuilding those callers.
 */
using UnityEngine;
public class AppConstants {
	public class Android{
        public const string PackageName = "com.granny.superfast";
    }
	public class IAP{
		public const string AndroidIapEncodedKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	}
	public class AdColony{
		public const string iOSAppID = "YOUR_ADCOLONY_IOS_APP_ID";
		public const string iOSZoneID = "YOUR_ADCOLONY_IOS_ZONE_ID";
		public const string AndroidAppID = "YOUR_ADCOLONY_ANDROID_APP_ID";
		public const string AndroidZoneID = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
		/// <summary>
		/// Amazon has its own AdColony app and zone pair, separate from the Android one.
		/// </summary>
		public const string AmazonAppID = "YOUR_ADCOLONY_AMAZON_APP_ID";
		public const string AmazonZoneID = "YOUR_ADCOLONY_AMAZON_ZONE_ID";
	}
	/// <summary>
	/// Each of these service classes pairs a per-platform app ID with zone IDs for the offer wall,
	/// quick play and double rewards placements.
	/// </summary>
	public class Admob{
		public const string iOSAppID = "YOUR_ADMOB_IOS_APP_ID";
		public const string iOSOfferWallZoneID = "YOUR_ADMOB_IOS_OFFERWALL_ZONE_ID";
		public const string iOSQuickPlayZoneID = "YOUR_ADMOB_IOS_QUICKPLAY_ZONE_ID";
		public const string iOSDoubleRewardsZoneID = "";
		public const string AndroidAppID = "YOUR_ADMOB_ANDROID_APP_ID";
		public const string AndroidOfferWallZoneID = "YOUR_ADMOB_ANDROID_OFFERWALL_ZONE_ID";
		public const string AndroidQuickPlayZoneID = "YOUR_ADMOB_ANDROID_QUICKPLAY_ZONE_ID";
		public const string AndroidDoubleRewardsZoneID = "YOUR_ADMOB_ANDROID_DOUBLEREWARDS_ZONE_ID";
	}
	public class UnityAds{
		public const string iOSAppID = "YOUR_UNITYADS_IOS_GAME_ID";
		public const string iOSOfferWallZoneID = "YOUR_UNITYADS_IOS_OFFERWALL_ZONE_ID";
		public const string iOSQuickPlayZoneID = "YOUR_UNITYADS_IOS_QUICKPLAY_ZONE_ID";
		public const string iOSDoubleRewardsZoneID = "";
		public const string AndroidAppID = "YOUR_UNITYADS_ANDROID_GAME_ID";
		public const string AndroidOfferWallZoneID = "YOUR_UNITYADS_ANDROID_OFFERWALL_ZONE_ID";
		public const string AndroidQuickPlayZoneID = "YOUR_UNITYADS_ANDROID_QUICKPLAY_ZONE_ID";
		public const string AndroidDoubleRewardsZoneID = "YOUR_UNITYADS_ANDROID_DOUBLEREWARDS_ZONE_ID";
	}
}
