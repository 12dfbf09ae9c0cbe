using UnityEngine;

namespace TorriRo
{
	/// <summary>
	/// Wraps one rewarded-video slot; native hooks are empty here, so showing and readiness go
	/// through GalriTraUtils.THIS instead.
	/// </summary>
	public class VideoInterstitialSlot
	{
		public bool ShouldCacheImmediately;
		public string Name;
		public string[] Keys;
		public VideoInterstitialManager.AdpaterType Type;

		bool m_ShouldAutoShow;
		
		// session
		bool m_HasInitialized;
		bool m_HasLoaded;
		bool m_IsCaching;
		
		// events
		public System.Action OnLoaded;
		public System.Action OnFailedToLoad;
		public System.Action OnWillPresent;
		public System.Action OnWillDismiss;
		public System.Action OnGivenReward;
		
		// -----------------
		// Lifecycle
		
		public VideoInterstitialSlot()
		{
		}
		
		// -----------------
		// API
		
		public void OnInit()
		{
			NativeInitialize();
		}
		
		public void Show() {
			// The argument 8 is passed as is; NativeShow and the auto-show flag are not used by
			// this path.
			GalriTraUtils.THIS.CallShowVideoReward(8);
		}
		
		public void Cache()
		{
			// Guards against a second cache request while one is pending or a video is already
			// loaded.
			if (!m_IsCaching && !IsReady)
			{
				m_IsCaching = true;
				NativeCache();
			}
		}
		
		/// <summary>
		/// Reads the shared loaded flag from GalriTraUtils, not m_HasLoaded, so every slot reports
		/// the same readiness.
		/// </summary>
		public bool IsReady
		{
			get {
				return GalriTraUtils.THIS.isVideoLoaded;
			}
		}
		
		public void CancelAutoShow()
		{
			m_ShouldAutoShow = false;
		}
		
		// -----------------
		// Internal
		
		protected virtual void NativeInitialize() {}
		protected virtual void NativeShow() {}
		protected virtual void NativeCache() {}
		protected virtual bool NativeIsReady() { return false; }
		
		// -----------------
		// Callbacks
		
		public void _CallbackOnInitialized()
		{
			m_HasInitialized = true;
			
			if (ShouldCacheImmediately)
			{
				Cache();
			}
		}
		
		public void _CallbackOnLoaded()
		{
			// m_IsCaching is cleared on both load and failure, so Cache can be retried afterwards.
			m_HasLoaded = true;
			m_IsCaching = false;
			
			if (OnLoaded != null)
			{
				OnLoaded();
			}
			
			// if we should auto-show, do so
			if (m_ShouldAutoShow)
			{
				// Cleared before NativeShow so a later load does not show a second time.
				m_ShouldAutoShow = false;
				NativeShow();
			}
		}
		
		public void _CallbackOnFailedToLoad()
		{
			m_HasLoaded = false;
			m_IsCaching = false;
			
			if (OnFailedToLoad != null)
			{
				OnFailedToLoad();
			}
		}
		
		public void _CallbackOnWillPresent()
		{
			if (OnWillPresent != null)
			{
				OnWillPresent();
			}
		}
		
		public void _CallbackOnWillDismiss()
		{
			if (OnWillDismiss != null)
			{
				OnWillDismiss();
			}
			
			// Requests the next video as soon as the current one is dismissed, when immediate
			// caching is on.
			if (ShouldCacheImmediately)
			{
				Cache();
			}
		}
		
		public void _CallbackReward()
		{
			if (OnGivenReward != null)
			{
				OnGivenReward();
			}
		}
	}
}
