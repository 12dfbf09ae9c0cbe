// Stand-in for the native Android device bridge (AVAndroidInterface): a phone with no store, ads, sign-in or analytics; a purchase request is answered "failed" through the game's own callback on the next frame, as the device would.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The calls the game makes into the Android side. Each answers as a device where that service is
/// absent.
/// </summary>
public static class AVAndroidInterface
{
	/// <summary>
	/// Opens the store's rating page on the device; here it prints a line.
	/// </summary>
	public static void RateGame(string appName, string packageName)
	{
		UnityEngine.Debug.Log("AVAndroidInterface: rating prompt for " + appName + " (" + packageName + ")");
	}

	/// <summary>
	/// Whether the device has a network: only when the engine's network setting is given.
	/// </summary>
	public static bool isOnline()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Banner adverts: none are shown, so the banner takes no height.
	/// </summary>
	public static class AdWhirl
	{
		public static void SetupAmazonAdsWithWith(string appKey)
		{
		}

		public static void SetKey(string key)
		{
		}

		public static void LoadNewAdvert()
		{
		}

		public static void MoveAdvertToScreenBottom()
		{
		}

		public static void MoveAdvertToScreenTop()
		{
		}

		public static void HideAdvert()
		{
		}

		public static int GetAdHeight()
		{
			return 0;
		}
	}

	public static class AdConsentForm
	{
		public static void SetPersonalisedAdsStatus(bool areAllowed)
		{
		}
	}

	public static class AppUtility
	{
		/// <summary>
		/// No other app is installed.
		/// </summary>
		public static bool CheckIfAppInstalled(string packageName)
		{
			return false;
		}
	}

	/// <summary>
	/// Analytics: nothing is sent.
	/// </summary>
	public static class Flurry
	{
		public static void LogEvent(string eventName)
		{
		}

		public static void LogEvent(string eventName, string valueA, string nameA)
		{
		}

		public static void LogEvent(string eventName, string valueA, string nameA, string valueB, string nameB)
		{
		}

		public static void LogTimedEvent(string eventName)
		{
		}

		public static void EndTimedEvent(string eventName)
		{
		}
	}

	/// <summary>
	/// The game services screens; here each prints a line.
	/// </summary>
	public static class GameServices
	{
		public static void ShowLeaderboards()
		{
			UnityEngine.Debug.Log("AVAndroidInterface: leaderboards screen");
		}

		public static void ShowAchievements()
		{
			UnityEngine.Debug.Log("AVAndroidInterface: achievements screen");
		}
	}

	public static class GoogleAnalytics
	{
		public static void SendEvent(string category, string action, string label, long value)
		{
		}

		public static void SendCurrentScreenName(string screenName)
		{
		}
	}

	/// <summary>
	/// Google Play games: not signed in, so nothing is recorded.
	/// </summary>
	public static class GooglePlay
	{
		public static void UnlockAchievement(string achievementId)
		{
		}

		public static void UpdateLeaderboard(string leaderboardId, long score)
		{
		}
	}

	/// <summary>
	/// The store. Every purchase request is answered "failed": on the next frame the object named
	/// "AVInAppUnity" gets PurchaseFailed(sku), as the device sends it. No prices are sent and
	/// nothing is restored.
	/// </summary>
	public static class InAppBilling
	{
		private const string RECEIVER_NAME = "AVInAppUnity";

		public static void RequestPurchase(string sku)
		{
			AVAndroidInterfaceCallbacks.Post(RECEIVER_NAME, "PurchaseFailed", sku);
		}

		public static void RestorePurchases()
		{
		}

		public static void RequestPurchasePrices()
		{
		}

		public static void AddSkuKey(string sku, bool consumable)
		{
		}

		/// <summary>
		/// Stand-in only, for tests: the store reports sku as bought, at once
		/// (PurchaseNotification(sku) to the object named "AVInAppUnity"). Nothing in the game or
		/// its start calls this. Returns false when there is no such object.
		/// </summary>
		public static bool DeliverPurchaseForTest(string sku)
		{
			return AVAndroidInterfaceCallbacks.Send(RECEIVER_NAME, "PurchaseNotification", sku);
		}
	}

	/// <summary>
	/// Local and push notifications: none arrive; a scheduled one prints a line.
	/// </summary>
	public static class Notifications
	{
		public static string GetNotificationsMessage()
		{
			return null;
		}

		public static bool IsPushRegistered()
		{
			return false;
		}

		public static void ScheduleLocalNotification(string title, string message, long secondsDelay, int identifier)
		{
			UnityEngine.Debug.Log("AVAndroidInterface: notification #" + identifier + " in " + secondsDelay + " s: " + title + " - " + message);
		}

		public static void ClearAllLocalNotifications()
		{
		}

		public static void UnregisterPushNotifications()
		{
		}
	}

	/// <summary>
	/// Not logged in to Twitter; a login attempt does nothing.
	/// </summary>
	public static class Twitter
	{
		public static void Login()
		{
		}

		public static bool IsLoggedIn()
		{
			return false;
		}
	}

	/// <summary>
	/// Video adverts: no video is ever ready.
	/// </summary>
	public static class VideoInterstitials
	{
		public static void CreateVideoSlot(string name, string[] keys, string slotType)
		{
		}

		public static void Show(string name)
		{
		}

		public static void Cache(string name)
		{
		}

		public static bool IsReady(string name)
		{
			return false;
		}
	}
}

/// <summary>
/// Carries the device's answers back to the game as UnitySendMessage does: a message to a named
/// object, delivered on the next frame. Lives on its own object that survives scene loads.
/// </summary>
internal sealed class AVAndroidInterfaceCallbacks : MonoBehaviour
{
	private struct PendingMessage
	{
		public string ObjectName;
		public string MethodName;
		public string Argument;
	}

	private List<PendingMessage> m_Pending = new List<PendingMessage>();

	/// <summary>
	/// Queues a message for the next frame.
	/// </summary>
	public static void Post(string objectName, string methodName, string argument)
	{
		// Looked up each time rather than kept, so a fresh engine (as tests make) gets its own.
		AVAndroidInterfaceCallbacks bridge = FindObjectOfType<AVAndroidInterfaceCallbacks>();
		if (bridge == null)
		{
			GameObject go = new GameObject("AVAndroidInterface");
			DontDestroyOnLoad(go);
			bridge = go.AddComponent<AVAndroidInterfaceCallbacks>();
		}
		PendingMessage message = new PendingMessage();
		message.ObjectName = objectName;
		message.MethodName = methodName;
		message.Argument = argument;
		bridge.m_Pending.Add(message);
	}

	/// <summary>
	/// Sends a message now. Returns false (and prints a line) when no active object has that name.
	/// </summary>
	public static bool Send(string objectName, string methodName, string argument)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			UnityEngine.Debug.Log("AVAndroidInterface: no object named " + objectName + " to receive " + methodName + "(" + argument + ")");
			return false;
		}
		target.SendMessage(methodName, argument);
		return true;
	}

	private void Update()
	{
		if (m_Pending.Count == 0)
		{
			return;
		}
		List<PendingMessage> messages = m_Pending;
		m_Pending = new List<PendingMessage>();
		foreach (PendingMessage message in messages)
		{
			Send(message.ObjectName, message.MethodName, message.Argument);
		}
	}
}
