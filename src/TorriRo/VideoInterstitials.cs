/*
 * Keeps video ad slots by name and relays events to them. CreateVideoSlot builds a slot of the
 * requested subclass, sets its name, keys and caching flag, stores it and then calls its OnInit.
 * Each subclass forwards create, show, cache and readiness calls to the Android interface under
 * the slot's Name, and creation also passes the subclass's own type name. The Slot methods take a
 * name and call the matching callback on that slot.
 */
using System.Collections.Generic;
using UnityEngine;
using TorriRo.Extensions;


namespace TorriRo
{
	/// <summary>
	/// The slot subclasses differ only in the type name passed on creation.
	/// </summary>
	public class AdColonyVideoSlot : VideoInterstitialSlot
	{
		protected override void NativeInitialize()
		{
			AVAndroidInterface.VideoInterstitials.CreateVideoSlot(Name, Keys, "AdColonyVideoSlot");
		}
		protected override void NativeShow()
		{
			AVAndroidInterface.VideoInterstitials.Show(Name);
		}
		protected override void NativeCache()
		{
			AVAndroidInterface.VideoInterstitials.Cache(Name);
		}
		protected override bool NativeIsReady()
		{
			return AVAndroidInterface.VideoInterstitials.IsReady(Name);
		}
	}
	public class AdmobVideoSlot : VideoInterstitialSlot
	{
		protected override void NativeInitialize()
		{
			AVAndroidInterface.VideoInterstitials.CreateVideoSlot(Name, Keys, "AdmobVideoSlot");
		}
		protected override void NativeShow()
		{
			AVAndroidInterface.VideoInterstitials.Show(Name);
		}
		protected override void NativeCache()
		{
			AVAndroidInterface.VideoInterstitials.Cache(Name);
		}
		protected override bool NativeIsReady()
		{
			return AVAndroidInterface.VideoInterstitials.IsReady(Name);
		}
	}

	public class UnityAdsVideoSlot : VideoInterstitialSlot
	{
		protected override void NativeInitialize()
		{
			// Unlike the other slot types, this one sets ShouldCacheImmediately to false during
			// native initialization.
			ShouldCacheImmediately = false;
			AVAndroidInterface.VideoInterstitials.CreateVideoSlot(Name, Keys, "UnityAdsVideoSlot");
		}
		protected override void NativeShow()
		{
			AVAndroidInterface.VideoInterstitials.Show(Name);
		}
		protected override void NativeCache()
		{
			AVAndroidInterface.VideoInterstitials.Cache(Name);
		}
		protected override bool NativeIsReady()
		{
			return AVAndroidInterface.VideoInterstitials.IsReady(Name);
		}
	}

	public class VideoInterstitialManager : MonoBehaviour
	{
		public enum AdpaterType
		{
			UNITY_ADS,
			ADMOB
		};
		public static AdpaterType Adapter;
		/// <summary>
		/// Instance fills this lazily, and a null value makes the next access create a new manager.
		/// </summary>
		public static VideoInterstitialManager m_Instance;
		/// <summary>
		/// Slots are keyed by name, so names must be unique: Dictionary.Add throws
		/// ArgumentException on a duplicate.
		/// </summary>
		Dictionary<string, VideoInterstitialSlot> m_VideoSlots;

		VideoInterstitialManager ()
		{
			m_VideoSlots = new Dictionary<string, VideoInterstitialSlot>();
		}

		/// <summary>
		/// On first access this creates the manager on a new GameObject and keeps that object
		/// across scene loads.
		/// </summary>
		public static VideoInterstitialManager Instance
		{
			get { 
				if (m_Instance == null)
				{
					var managerObject = new GameObject("VideoInterstitialManager");
					m_Instance = managerObject.AddComponent<VideoInterstitialManager>();

					DontDestroyOnLoad(m_Instance);
				}

				return m_Instance;
			
			}
		}
		

		void InsertNewVideoSlot(string key, VideoInterstitialSlot slot)
		{
			m_VideoSlots.Add(key, slot);
		}

		/// <summary>
		/// Reusing an existing name throws inside InsertNewVideoSlot before OnInit runs, and the
		/// old slot stays registered.
		/// </summary>
		public T CreateVideoSlot<T>(string slotName, string[] keys, bool cacheImmediately) where T : VideoInterstitialSlot, new()
		{
			T videoSlot = new T();
			videoSlot.Name = slotName;
			videoSlot.Keys = keys;
			videoSlot.ShouldCacheImmediately = cacheImmediately;
			InsertNewVideoSlot(slotName, videoSlot);
			
			videoSlot.OnInit();
			
			return videoSlot;
		}

		/// <summary>
		/// An unknown name is reported as an error and returns null instead of throwing.
		/// </summary>
		public VideoInterstitialSlot GetVideoSlot(string slotName)
		{
			if (m_VideoSlots.ContainsKey(slotName))
			{
				return m_VideoSlots[slotName];
			}
			else
			{
				Debug.ReportError ("VideoInterstitialManager.GetVideoSlot: Slot does not exist " + slotName);
				return null;
			}
			
		}

		/// <summary>
		/// Each relay below looks up the slot by name and calls its matching callback, so the name
		/// must have been registered through CreateVideoSlot.
		/// </summary>
		public void SlotInitialized(string name)
		{
			TorriRo.Debug.Trace(this, "SlotInitialized: " + name);
			GetVideoSlot(name)._CallbackOnInitialized();
		}

		void SlotLoaded(string name)
		{
			TorriRo.Debug.Trace(this, "SlotLoaded: " + name);
			GetVideoSlot(name)._CallbackOnLoaded();
		}

		void SlotFailedToLoad(string name)
		{
			TorriRo.Debug.Trace(this, "SlotFailedToLoad: " + name);
			GetVideoSlot(name)._CallbackOnFailedToLoad();
		}

		void SlotWillPresent(string name)
		{
			TorriRo.Debug.Trace(this, "SlotWillPresent: " + name);
			GetVideoSlot(name)._CallbackOnWillPresent();
		}

		void SlotWillDismiss(string name)
		{
			TorriRo.Debug.Trace(this, "SlotWillDismiss: " + name);
			GetVideoSlot(name)._CallbackOnWillDismiss();

		}

		void SlotReward(string name)
		{
			TorriRo.Debug.Trace(this, "SlotReward: " + name);
			GetVideoSlot(name)._CallbackReward();
		}
	}
}
