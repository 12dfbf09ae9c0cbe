// Stand-in for the GalriTraUtils advert bridge (interstitials and rewarded videos): no interstitial is shown, no video is ever loaded and no reward arrives unless a test's own call makes one.
using System;
using UnityEngine;

/// <summary>
/// The game's link to the advert SDK. The first instance to wake owns THIS; later copies only hold
/// their own (never raised) callbacks.
/// </summary>
public class GalriTraUtils : MonoBehaviour
{
	private static GalriTraUtils s_This;

	/// <summary>
	/// The bridge; one is made on a new object when none exists yet.
	/// </summary>
	public static GalriTraUtils THIS
	{
		get
		{
			if (s_This == null)
			{
				s_This = FindObjectOfType<GalriTraUtils>();
				if (s_This == null)
				{
					// Awake sets s_This.
					new GameObject("GalriTraUtils").AddComponent<GalriTraUtils>();
				}
			}
			return s_This;
		}
	}

	public Action acVideoRewarded;
	public Action acVideoLoaded;
	public Action acVideoLoadFailed;

	/// <summary>
	/// Whether a rewarded video is ready; none ever is.
	/// </summary>
	public bool isVideoLoaded = false;

	private void Awake()
	{
		if (s_This == null)
		{
			s_This = this;
		}
	}

	private void OnDestroy()
	{
		if (ReferenceEquals(s_This, this))
		{
			s_This = null;
		}
	}

	/// <summary>
	/// Asks for a rewarded video; none is ready, so nothing plays and no reward comes.
	/// </summary>
	public void CallShowVideoReward(int placement)
	{
		UnityEngine.Debug.Log("GalriTraUtils: no video ready");
	}

	public void ShowAdsInterstitial()
	{
	}

	/// <summary>
	/// Stand-in only, for tests: a rewarded video has been watched to the end, so acVideoRewarded
	/// is raised. Nothing in the game or its start calls this.
	/// </summary>
	public void RewardVideoForTest()
	{
		if (acVideoRewarded != null)
		{
			acVideoRewarded();
		}
	}
}
