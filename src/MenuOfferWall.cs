/*
 * Builds an offer-wall menu of reward tiles (a video ad, a Facebook like, a Twitter follow and
 * optional house ads) and pays coins or gems when an offer completes. Start creates the video tile
 * first, then the social tiles, and sets up a periodic updater that switches the video tile from
 * its loading icon to its ready icon once the ad slot reports IsReady. Completed social offers are
 * stored in PlayerPrefs so their tiles show as ticked on later runs. Rewards that can be confirmed
 * only after the user comes back from an external app are queued and paid on resume in
 * OnApplicationPause. Flags saved in PlayerPrefs let CheckForUncollectedRewards pay them on a
 * later call instead.
 */
#define DEBUG_TRACE

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TorriRo;

public class MenuOfferWall : IMenu
{
	/// <summary>
	/// Coin amounts for the social offers; CheckForUncollectedRewards pays these same constants
	/// when it settles rewards outside the menu.
	/// </summary>
	private const int Facebook_Like_Reward = 1000;
	private const int Twitter_Follow_Reward = 1000;
	private const int Twitter_Tweet_Reward = 500;

	/// <summary>
	/// A tweet time less than this many hours old sets canTweet to false in CreateOfferButtons.
	/// </summary>
	private const int TweetResetTimeInHours = 12;

	/// <summary>
	/// PlayerPrefs keys holding 1 while a reward is waiting to be collected;
	/// CheckForUncollectedRewards resets each to 0 when it pays.
	/// </summary>
	private const string FacebookRewardToCollectKey = "fb_reward_to_collect";
	private const string TwitterFollowRewardToCollectKey = "twt_follow_reward_to_collect";
	private const string TwitterTweetRewardToCollectKey = "twt_twt_to_reward_to_collect";

	private const string FacebookLikeCheckKey = "fb_check_like";

	/// <summary>
	/// Prefixed to the fourth segment of a house ad URL to form the PlayerPrefs key that marks that
	/// ad as already rewarded.
	/// </summary>
	private const string houseAdRewardsPrefixKey = "harwpk";

	/// <summary>
	/// Set in Start so that the static AwardRandomVideoReward can refresh this menu's video tile;
	/// it stays null until a menu has started.
	/// </summary>
	private static MenuOfferWall m_Instance;

	public ButtonEventHandler BackButton;
	public GameObject ScrollPanel;
	public GameObject ButtonParentObject;
	public UITable ScrollTable;
	public AudioSource musicSource;
	public GameObject ScrollAnimatorParent;

	public GameObject RandomOfferTilePrefab;
	public GameObject GemOfferTilePrefab;
	public GameObject CoinOfferTilePrefab;

	private GameObject videoAdTable;
	private OfferWallSlot videoAdSlot;

	private GameObject videoAdTile;
	private GameObject videoAdLoading;

	private OfferWallSlot fbSlot;
	private OfferWallSlot twitterSlot;

	/// <summary>
	/// Every tile made by CreateOfferButton is added here; CompleteReward and DestroyRewardButtons
	/// remove tiles from it when they destroy them.
	/// </summary>
	private List<OfferWallSlot> m_RewardButtons = new List<OfferWallSlot>();

	/// <summary>
	/// Fourth URL segments of house ads that already have a tile, so the same ad is not listed
	/// twice in one session.
	/// </summary>
	private List<string> HouseAdSlots = new List<string>();

	private VideoInterstitialSlot m_VideoInterstitialSlot;

	private PeriodicUpdater m_AdvertPeriodicUpdater;

	public Action OnRenterApp;

	/// <summary>
	/// Set together with facebookOfferBtn when the like page is opened, so the next resume can pay
	/// the Facebook reward.
	/// </summary>
	bool didClickFB = false;
	/// <summary>
	/// Multicast callbacks queued by offers that finish outside the app; CompleteAnyResumeRewards
	/// runs them once and then clears them.
	/// </summary>
	Action OnAppResumeRewardCompletions = null;


	bool hasGivenTwitter = false;
	private OfferWallSlot facebookOfferBtn;

	private double lastLoadedTime;
	
	private void CompleteAnyResumeRewards()
	{
		if (OnAppResumeRewardCompletions != null)
		{
			OnAppResumeRewardCompletions();
			OnAppResumeRewardCompletions = null;
		}
	}

	/// <summary>
	/// Key names passed to CreateVideoSlot for the chosen ad adapter.
	/// </summary>
	private static readonly string[] m_UnityAdsKeys = new string[]{ "UNITY_ADS_GAME_ID", "UNITY_ADS_ZONE_ID" };
	private static readonly string[] m_AdmobKeys = new[] { "ADMOB_APP_ID", "ADMOB_AD_UNIT_ID" };

	void Start()
	{
		// Set first so that a video reward given during setup can already reach this instance.
		m_Instance = this;

		InitVideoRewardButton();
		this.lastLoadedTime = Time.time - 100.0f;


		// Runs after InitVideoRewardButton, so the video tile is at index 0 of m_RewardButtons and
		// the social tiles follow it.
		CreateOfferButtons();

		// Ticked from Update; Show calls ForceUpdate so the video tile state is current as soon as
		// the menu opens.
		m_AdvertPeriodicUpdater = new PeriodicUpdater(UpdateAdverts, 2.0f);

		BackButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
	}
	private void InitVideoRewardButton()
	{
		switch (VideoInterstitialManager.Adapter)
		{ 
			case VideoInterstitialManager.AdpaterType.ADMOB:
				m_VideoInterstitialSlot = VideoInterstitialManager.Instance.CreateVideoSlot<AdmobVideoSlot>("OfferWall", m_AdmobKeys, true);
				break;
			case VideoInterstitialManager.AdpaterType.UNITY_ADS:
				m_VideoInterstitialSlot = VideoInterstitialManager.Instance.CreateVideoSlot<UnityAdsVideoSlot>("OfferWall", m_UnityAdsKeys, true);
				break;
		}

		// Every reward from the ad slot goes through AwardRandomVideoReward, which also relabels
		// the tile for the next view.
		m_VideoInterstitialSlot.OnGivenReward += () => { AwardRandomVideoReward(); };
		// Created as a Random tile; UpdateVideoRewardButton later relabels it as a Gems or Coins
		// offer.
		this.videoAdSlot = CreateOfferButton("Watch A Video", "Get 1 gem!", "i-icon-reward-playvideo", OfferWallSlot.eRewardType.Random, 0, VideoRewardButtonOnClick, 9, isVideo: true);

		// The ready icon stays hidden and the loading icon shown until UpdateAdverts finds the ad
		// slot ready.
		this.videoAdTile = videoAdSlot.transform.FindChild("TileIcon").gameObject;
		this.videoAdLoading = videoAdSlot.transform.FindChild("TileLoadIcon").gameObject;
		this.videoAdTile.SetActive(false);
		this.videoAdLoading.SetActive(true);


	}

	/// <summary>
	/// Shows the ad and puts the tile back into its loading state; UpdateAdverts switches it to
	/// ready again once another ad reports IsReady.
	/// </summary>
	private void VideoRewardButtonOnClick(OfferWallSlot offerBtn)
	{
		this.m_VideoInterstitialSlot.Show();

		if (this.videoAdTile.activeSelf)
		{
			this.videoAdTile.SetActive(false);
		}

		if (!this.videoAdLoading.activeSelf)
		{
			this.videoAdLoading.SetActive(true);
		}

		lastLoadedTime = Time.time;

		this.ScrollTable.repositionNow = true;
	}

	/// <summary>
	/// Marks the tile as done if the like is recorded either in the menu's own pref or in
	/// PlayerData, and copies it into the pref so both sources agree afterwards.
	/// </summary>
	private void UpdateFBSlot()
	{	
		if (PlayerPrefs.GetInt("OfferWallFacebookButton") == 1 || PlayerData.FacebookLiked == 1)
		{
			PlayerPrefs.SetInt("OfferWallFacebookButton", 1);
			PlayerPrefs.Save();
			fbSlot.CompleteTick();
		}
	}
	
	private void UpdateTwitterSlot()
	{
		if (PlayerPrefs.GetInt("OfferWallTwitterButton") == 1 || PlayerData.TwitterFollowed == 1)
		{
			
			PlayerPrefs.SetInt("OfferWallTwitterButton", 1);
			PlayerPrefs.Save();
			twitterSlot.CompleteTick();
		}
	}

	/// <summary>
	/// Only records the tweet state in PlayerPrefs; no tile is built for it.
	/// </summary>
	private void UpdateTwitter2Slot(bool canTweet)
	{
		if (PlayerPrefs.GetInt("OfferWallTwitter2Button") == 1 || !canTweet)
		{	
		
			PlayerPrefs.SetInt("OfferWallTwitter2Button", 1);
			PlayerPrefs.Save();
		}
	}


	
	private void CreateOfferButtons()
	{
		// Facebook
		fbSlot = CreateOfferButton ("Facebook", "Like us on Facebook", "i-icon-reward-facebook", OfferWallSlot.eRewardType.Coins, Facebook_Like_Reward, offerBtn =>
		{
			// The handler does nothing once the like has been recorded.
			if (PlayerPrefs.GetInt("OfferWallFacebookButton") == 0)
			{
				if (PlayerData.FacebookLiked == 0)
				{
					// If logged in, the like page is opened and the reward waits until the app
					// resumes; if not, only a login is started and the user has to tap again.
					if (AVFacebookManager.Instance().IsLoggedIn())
					{
						Application.OpenURL(AVFacebookManager.Instance().GetBitlyLink());
						facebookOfferBtn = offerBtn;
						didClickFB = true;
					}
					else
					{
						AVFacebookManager.Instance().CallFBLogin();
						GA.Event("Facebook", "Login", "OfferWall", 0);
					}
				}
				else
				{
					// PlayerData already has the like, so the reward is paid straight away and the
					// tile stays in the list, ticked.
					PlayerPrefs.SetInt("OfferWallFacebookButton", 1);
					PlayerPrefs.Save();
					UpdateFBSlot();
					CompleteReward(offerBtn, false);
					PlayerData.FacebookLiked = 1;
				}
			}
		}, 7);

		bool hasFollowed = PlayerData.TwitterFollowed == 1;
		string tweetTimeString = PlayerData.TwitterTweetTime;
		bool canTweet = true;
		// Example: a tweet stored 5 hours ago gives 5 < 12, so canTweet is false; an empty or null
		// time leaves it true.
		if (tweetTimeString != null && tweetTimeString.Length > 0)
		{
			DateTime dt = DateTime.Parse (tweetTimeString); 
			TimeSpan deltaTime = DateTime.Now - dt;
			if (deltaTime.TotalHours < TweetResetTimeInHours)
			{
				canTweet = false;
			}
		}

		// Twitter Follow
		twitterSlot = CreateOfferButton("Twitter", "Follow Us!", "i-icon-reward-twitter", OfferWallSlot.eRewardType.Coins, Twitter_Follow_Reward, offerBtn =>
		{
			if (PlayerPrefs.GetInt("OfferWallTwitterButton") == 0)
			{
				if (!hasFollowed || canTweet)
				{
					// When FollowUser returns true, its callback pays the reward. When it returns
					// false, the code below saves a to-collect flag and queues the same payment
					// for the next resume.
					if (!hasFollowed && !AVTwitterUnity.Instance.FollowUser("ExampleGameHandle", (userName) =>
						{						    
							if (PlayerPrefs.GetInt("OfferWallTwitterButton") == 0)
							{
								if (PlayerData.TwitterFollowed == 0)
								{  
									PlayerPrefs.SetInt("OfferWallTwitterButton", 1);
									PlayerPrefs.Save();
									UpdateTwitterSlot();
									CompleteReward(offerBtn, false);
								}
                                PlayerData.TwitterFollowed = 1;
                                PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
                                PlayerPrefs.Save();
							}
						}))
					{
						// Saved before leaving the app, so if the app is closed first,
						// CheckForUncollectedRewards can still pay the follow reward.
						PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 1);
					    PlayerPrefs.Save();
						OnAppResumeRewardCompletions += () =>
						{
							if (PlayerPrefs.GetInt("OfferWallTwitterButton") == 0)
							{
								if (PlayerData.TwitterFollowed == 0)
                                {  
                                    PlayerPrefs.SetInt("OfferWallTwitterButton", 1);
                                    PlayerPrefs.Save();
                                    UpdateTwitterSlot();
                                    CompleteReward(offerBtn, false);
                                }
                                PlayerData.TwitterFollowed = 1;
                                PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
                                PlayerPrefs.Save();
							}
						};
					}
				}
			}
		}, 6);

		// Ticks tiles for offers already completed in earlier sessions.
		UpdateFBSlot();
		UpdateTwitterSlot();

		UpdateTwitter2Slot(canTweet);
	}
	
	/// <summary>
	/// Reads house ads from slots OfferWallAd1, OfferWallAd2 and so on until a slot is empty, and
	/// adds at most 5 new tiles. Slots that are skipped still move the slot number forward.
	/// </summary>
	private void AddHouseAdOfferButtons()
	{
		var slotPrefix = "OfferWallAd";
		int nextIteration = 1;
		int numAds = 0;

		AVHouseAd ad = AVHouseAdManager.Manager.GetAdvertAtSlot(slotPrefix + nextIteration.ToString());

		while (ad != null && numAds < 5)
		{
			TorriRo.Debug.Trace("MenuOfferWall", ad.adURL);

			// Splits into at most 4 parts (title, info, amount, identifier), so any further '#'
			// stays in the fourth part; ads with fewer parts get no tile.
			var segments = ad.adURL.Split(new char[] { '#' }, 4);

			if (segments.Length == 4)
			{
				var amount = 0;
				int.TryParse(segments[2], out amount);
				// Example: "T#I#250#x" pays 250, while an amount that is missing, zero or not a
				// number falls back to 50.
				if (amount == 0)
				{
					amount = 50;
				}

				var key = houseAdRewardsPrefixKey + segments[3];

				// An ad is skipped if it is already shown this session or its key was saved as
				// rewarded in an earlier one.
				if(!HasAddedHouseAdRewardSlot(segments[3]) && PlayerPrefs.GetInt(key, 0) != 1)
				{
					AddHouseAdRewardSlot(segments[3]);
					numAds++;
					// Copied inside the loop so that the click handler opens the slot of this ad
					// and not the later value of nextIteration.
					int slotNumber = nextIteration;

					CreateOfferButton(segments[0], segments[1], null, OfferWallSlot.eRewardType.Coins, amount, (slot) =>
					{       

						AVHouseAdInterface.OpenHouseAdUrl(segments[3], slotPrefix + slotNumber.ToString());

						// Pays only if the check reports the app as installed at click time; the
						// saved key then keeps the ad off future walls, and the tile is removed 2
						// seconds later.
						if (AVAndroidInterface.AppUtility.CheckIfAppInstalled(segments[3]))
						{
							PlayerPrefs.SetInt(key, 1);
							StartCoroutine(DelayedRewardCompletion(slot));
						}

					}, 0, ad.image);
				}
			}

			nextIteration++;
			ad = AVHouseAdManager.Manager.GetAdvertAtSlot(slotPrefix + nextIteration.ToString());
		}


	}

    /// <summary>
    /// Lookups are linear; the list holds at most the tiles added in one session.
    /// </summary>
    private bool HasAddedHouseAdRewardSlot(string url)
    {
        return HouseAdSlots.Contains(url);
    }

    private void AddHouseAdRewardSlot(string url)
    {
        if (!HasAddedHouseAdRewardSlot(url))
            HouseAdSlots.Add(url);
    }
    
    private void DestroyRewardButtons()
    {
		// Runs backwards so that RemoveAt does not shift the entries still to be visited.
		for (int i = m_RewardButtons.Count - 1; i >= 0; i--)
        {
            Destroy(m_RewardButtons[i].gameObject);
            m_RewardButtons.RemoveAt(i);
        }
    }

	/// <summary>
	/// Asks the table to lay itself out again and then waits briefly; the repositioning itself is
	/// left to the table.
	/// </summary>
	private IEnumerator DelayedReorderTable()
	{
		ScrollTable.repositionNow = true;
		yield return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Waits 2 seconds before paying and removing the house ad tile.
	/// </summary>
	private IEnumerator DelayedRewardCompletion(OfferWallSlot slot)
	{
		yield return new WaitForSeconds(2.0f);

		CompleteReward(slot, true);
	}

	/// <summary>
	/// Picks the tile prefab from rewardType, parents it under the table at unit scale and local
	/// origin, fills in its text and icon, and hooks the click up to OnClick. A texture, when
	/// given, replaces the sprite name.
	/// </summary>
	private OfferWallSlot CreateOfferButton(string title, string info, string iconSpriteName, OfferWallSlot.eRewardType rewardType, int reward, Action<OfferWallSlot> OnClick, int listPriority = 0, Texture2D iconTexture = null, bool isVideo = false)
	{
		GameObject offerButton = null;
		if (rewardType == OfferWallSlot.eRewardType.Coins)
		{
			offerButton = Instantiate(CoinOfferTilePrefab) as GameObject;
		}
		else if (rewardType == OfferWallSlot.eRewardType.Gems)
		{
			offerButton = Instantiate(GemOfferTilePrefab) as GameObject;
		}
		else if (rewardType == OfferWallSlot.eRewardType.Random)
		{
			offerButton = Instantiate(RandomOfferTilePrefab) as GameObject;
		}
		
        OfferWallSlot RewardButton = offerButton.GetComponent<OfferWallSlot>();
        m_RewardButtons.Add(RewardButton);
		
		if (isVideo)
		{
			videoAdTable = offerButton;
		}
		
		offerButton.transform.parent = ScrollTable.transform;
		offerButton.transform.localScale = new Vector3(1, 1, 1);
		offerButton.transform.localPosition = new Vector3(0, 0, 0);
		
		if (iconTexture == null)
		{
        	RewardButton.SetButtonInfo(title, info, iconSpriteName, rewardType, reward);
		}
		else
		{
			RewardButton.SetButtonInfo(title, info, null, rewardType, reward, iconTexture);
		}
        // Names begin with listPriority and end with the tile's index. Example: the Facebook tile,
        // created second, is named "7 Offer_btn_Coins 1".
        offerButton.name = listPriority.ToString() + " Offer_btn_" + rewardType + " " + (m_RewardButtons.Count - 1);
		
		// Each click logs the title, plays the forward sound and then calls OnClick with this
		// tile.
		RewardButton.GetComponent<ButtonEventHandler>().onTouchUpInside += new BtnEventHandle((sender, e) => 
			{
			Flurry.TrackEvent("OfferButton", title ,"Button");
			
			AudioManager.PlayMenuForward ();

			if (OnClick != null)
				OnClick(RewardButton);
		});

		

        // Only tiles with a priority set trigger a relayout; house ads pass 0.
        if (listPriority > 0) 
        {
		    StartCoroutine(DelayedReorderTable());
        }

        return RewardButton;
	}

	/// <summary>
	/// Pays by the tile's current RewardType and RewardAmount, so a relabelled video tile pays what
	/// it shows; any type other than Coins or Gems uses the random video reward.
	/// </summary>
	private void CompleteReward(OfferWallSlot RewardButton, bool removeButton)
	{
        // Guards against a tile already destroyed by Unity, which compares equal to null.
        if (RewardButton == null)
            return;

		if (RewardButton.RewardType == OfferWallSlot.eRewardType.Coins)
		{
			AwardCoins(RewardButton.RewardAmount);
		}
		else if(RewardButton.RewardType == OfferWallSlot.eRewardType.Gems)
		{
			AwardGems(RewardButton.RewardAmount);
		}
		else
		{
			AwardRandomVideoReward();
		}


		// Only house ad tiles are removed; social tiles stay listed as ticked.
		if (removeButton)
		{
			Destroy(RewardButton.gameObject);
			m_RewardButtons.Remove(RewardButton);
		}

		StartCoroutine(DelayedReorderTable());
	}

	private static void AwardCoins(int amount)
	{
		AGRewards.AwardCoins(amount);
		Flurry.TrackEvent("OfferWallReward", "Coins", amount.ToString(), " ", " ");
	}

	private static void AwardGems(int amount)
	{
		AGRewards.AwardGems(amount);
		Flurry.TrackEvent("OfferWallReward", "Gems", amount.ToString(), " ", " ");
	}

	/// <summary>
	/// Pays 1 gem for the first video on a calendar day and 100 coins for any later one, then
	/// relabels the video tile if a menu instance exists.
	/// </summary>
	public static void AwardRandomVideoReward()
	{
		if (ShouldGetVideoGemReward())
		{
			AwardGems(1);
			SetAwardedGemRewardToday();
		}
		else
		{
			AwardCoins(100);
		}

        if (m_Instance != null)
        {
            m_Instance.UpdateVideoRewardButton();
        }
	}

	public override void Show()
	{
		base.Show ();
		// Runs the advert check at once, so a ready ad shows its icon without waiting for the next
		// periodic tick.
		m_AdvertPeriodicUpdater.ForceUpdate();

		musicSource.enabled = false;

		StartCoroutine(AnimatedShow());

		UpdateVideoRewardButton();

		this.ScrollTable.repositionNow = true;
	}

	public void ScrollToPosition(int position)
	{
		UIDraggablePanel dragPanel = ScrollPanel.GetComponent<UIDraggablePanel>();
		// Scales the position by a fixed factor into a vertical drag amount, then sets the panel's
		// local y from its clip range.
		dragPanel.SetDragAmount(0, 0.0002752546f * position ,true);
		ScrollPanel.transform.localPosition = new Vector3(-160, -ScrollPanel.GetComponent<UIPanel>().clipRange.y,0);
	}

	/// <summary>
	/// Starts both parents off screen, then slides the scroll area in and, 0.4/6 (about 0.067)
	/// seconds later, the buttons; m_Animating stays true for the whole sequence.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		m_Animating = true;
		
		ResetTransformsForAnimation();
		
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, 0.4f, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f/6.0f);
		
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		
		m_Animating = false;
	}
	
	private void ResetTransformsForAnimation()
	{
		ButtonParentObject.transform.localPosition = new Vector3(0,-240,0);
		ScrollAnimatorParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
	}
	
	/// <summary>
	/// Mirrors AnimatedShow in reverse order, turns the music back on and stops the ad slot from
	/// auto-showing; finishAction runs before m_Animating is cleared.
	/// </summary>
	private IEnumerator AnimatedHide(Action finishAction)
	{
		musicSource.enabled = true;
		m_VideoInterstitialSlot.CancelAutoShow();
		m_Animating = true;
	
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0,-240,0));
			
		yield return new WaitForSeconds(0.4f/6.0f);
		
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));

		yield return new WaitForSeconds(0.4f);
		
		finishAction();
			
		m_Animating = false;
	}
	
	private void DoubleCoinsButtonOnClick(object sender, EventArgs e)
	{
		AudioManager.PlayMenuForward();
		
		if (AVInAppUnity.Instance != null)
		{
			AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DoubleCoinsPurchase);
		}
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		// Ignored while a show or hide animation runs, so the menu cannot be popped twice.
		if (!m_Animating)
		{
			AudioManager.PlayMenuBack();
			StartCoroutine(AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }));
		}
	}
	
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}
	
	public override string ToString()
	{
		return string.Format("OfferWall");
	}

    /// <summary>
    /// On resume, pays a pending Facebook like if its pref is still 0, and then runs any queued
    /// follow rewards.
    /// </summary>
    private void OnApplicationPause(bool pauseState)
    {
        if (!pauseState) // On Resume
        {
            if (didClickFB && facebookOfferBtn != null)
            {
                if (PlayerPrefs.GetInt("OfferWallFacebookButton") == 0)
                {
                    PlayerPrefs.SetInt("OfferWallFacebookButton", 1);
                    PlayerPrefs.Save();
                    CompleteReward(facebookOfferBtn, false);
                    PlayerData.FacebookLiked = 1;
                    UpdateFBSlot();

                }
            }

            CompleteAnyResumeRewards();
        }
    }

	bool DoesDeviceSuck()
	{
		return false;
	}

	public void DisplayVideo()
	{
		// DoesDeviceSuck returns false here, so IsReady alone decides whether the ad is shown.
		if (!DoesDeviceSuck() && m_VideoInterstitialSlot.IsReady)
		{
			this.m_VideoInterstitialSlot.Show();

			if (this.videoAdTile.activeSelf)
			{
				this.videoAdTile.SetActive(false);
			}
			
			if (!this.videoAdLoading.activeSelf)
			{
				this.videoAdLoading.SetActive(true);
			}

			lastLoadedTime = Time.time;

			this.ScrollTable.repositionNow = true;
		}
	}


	void Update()
	{
		m_AdvertPeriodicUpdater.Update();
	}

	/// <summary>
	/// Only switches the tile to ready; going back to loading happens when an ad is shown.
	/// </summary>
	void UpdateAdverts()
	{
		if (!DoesDeviceSuck() && m_VideoInterstitialSlot.IsReady)
		{
			
			if (!videoAdTile.activeSelf)
			{
				this.videoAdTile.SetActive(true);
			}
			
			if (videoAdLoading.activeSelf)
			{
				this.videoAdLoading.SetActive(false);
			}
		}
	}

	#region Rewards

	/// <summary>
	/// Pays rewards saved as waiting, even when the menu is not open. Each flag is reset before
	/// payment, so a reward is paid once per flag set.
	/// </summary>
	public static void CheckForUncollectedRewards()
	{
		if (PlayerPrefs.GetInt(FacebookLikeCheckKey, 0) == 1 && 
            PlayerData.FacebookLiked != 1 && 
            AVFacebookManager.Instance().IsLoggedIn())
		{
			PlayerPrefs.SetInt(FacebookLikeCheckKey, 0);
			PlayerData.FacebookLiked = 1;
			AwardCoins(Facebook_Like_Reward);
		}

		if (PlayerPrefs.GetInt(TwitterFollowRewardToCollectKey, 0) == 1 && PlayerData.TwitterFollowed != 1)
		{
			PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
		    PlayerData.TwitterFollowed = 1;
			AwardCoins(Twitter_Follow_Reward);
		}

		if (PlayerPrefs.GetInt(TwitterTweetRewardToCollectKey, 0) == 1)
		{
			PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 0);
			AwardCoins(Twitter_Tweet_Reward);
		}
	}

	/// <summary>
	/// Compares calendar dates only. Example: a reward time yesterday at 23:59 gives true today at
	/// 00:01, and an unset time falls back to year 1 and gives true.
	/// </summary>
	private static bool ShouldGetVideoGemReward()
	{
		DateTime rewardDate = AVPrefs.GetDateTime("VideoGemRewardTime", new DateTime(0));
	        
		return rewardDate.Date < DateTime.Now.Date;
	}

	private static void SetAwardedGemRewardToday()
	{
		AVPrefs.SetDateTime("VideoGemRewardTime", DateTime.Now);
		AVPrefs.Commit();
	}

	/// <summary>
	/// Shows the same gem or coin choice that AwardRandomVideoReward will make for the next view.
	/// </summary>
	private void UpdateVideoRewardButton()
	{
        if (ShouldGetVideoGemReward())
		{
			videoAdSlot.SetButtonInfo("Watch A Video", "Get 1 gem!", "i-icon-reward-playvideo", OfferWallSlot.eRewardType.Gems, 1);
		}
		else
		{
			videoAdSlot.SetButtonInfo("Watch A Video", "Get 100 coins!", "i-icon-reward-playvideo", OfferWallSlot.eRewardType.Coins, 100);
		}
	}

    #endregion

}
