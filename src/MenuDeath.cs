/*
 * Runs the end-of-run screen. Each Show spawns a random costume model, counts score, distance and
 * coins up on their labels, then does the post-count steps: the rating prompt, the mystery box and
 * the run analytics. Buttons lead to other menus through NMenuManager, but only after AnimatedHide
 * has slid the panels away. While the screen is animating, a tap skips the count-up instead. The
 * flags m_Animating and _tallyingScores, plus the stored coroutine handles, decide what a tap
 * does. Friend rows show three leaderboard entries around the player, and a rewarded video can
 * double the run's coins.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Overrides Show, Hide and OnBackButtonPressed of IMenu. Start wires the button handlers once,
/// while Show resets the labels and restarts AnimatedShow every time the screen opens.
/// </summary>
public class MenuDeath : IMenu
{
    /// <summary>
    /// Widgets for one friend leaderboard row, filled or cleared by SetupFacebookGUI. It is
    /// Serializable so the inspector can assign the fields of FriendA, FriendB and FriendC.
    /// </summary>
    [Serializable]
    public class FriendCollection
    {
        public GameObject ParentObject;
        public UILabel PositionLabel;
        public UILabel NameLabel;
        public UILabel ScoreLabel;
        public UITexture ProfilePictureTexture;
    }

    /// <summary>
    /// AnimatedShow and AnimatedHide move these parents. MainPanelParent slides between y 1000 (off
    /// screen) and -75, and BottomButtonParent is placed at y -240.
    /// </summary>
    public GameObject MainPanelParent, BottomButtonParent, StoreItemsAvailableParent, ScoreLabelsParent;

    public UILabel ScoreValueLabel, DistanceValueLabel, CoinValueLabel;

    public UILabel FacebookLoginLabel;

    public UILabel StoreItemsAvailableLabel;

    /// <summary>
    /// Returned by GetAndroidHeightOffset.
    /// </summary>
    private const float ADVERT_HEIGHT_OFFSET = -25f;

    private const float AMAZON_ADVERT_HEIGHT_OFFSET = -10f;

    private const float CharacterSelectHeight = 0.05f;
    private const float CharacterSelectDistance = 0.125f;
    private const float CharacterSelectLargeSize = 1.6f;
    private const float CharacterSelectSmallSize = 0.6f;
    private const float CharacterSelectDotHeight = -0.01f;

    public ButtonEventHandler HomeButton, StoreButton, PlayAgainButton, FacebookButton, TwitterButton, GameCenterButton, FacebookTapToLoginButton, MoreCoinsButton, SocialTabOpenButton, SocialTabCloseButton, CostumeButtonHandler;

    public ButtonEventHandler MoreGamesButton;
    public ButtonEventHandler watchVideoAdButton;
    public ButtonEventHandler resourcePackInfoButton;
    
    public GameObject resourcePackInfoPanel;
    public UILabel resourcePackPriceLabel;
    public ButtonEventHandler resourcePanelCloseButton;
    public ButtonEventHandler buyResourcePackButton;

    /// <summary>
    /// Counts post-count passes while the player has not rated, so AskToRate fires from the second
    /// pass on. It lives only in this instance and is not saved.
    /// </summary>
    private int advertShowTimes;

    /// <summary>
    /// Set true by OnVideoGivenReward. The public setter lets other code clear it for a new run.
    /// Show and AfterBuyingResourcePackOnDeathScreen read it to choose between the video button and
    /// the more-coins button.
    /// </summary>
    bool _hasWatchedVideoAdThisRun = false;
    public bool WatchedVideoAd { set { _hasWatchedVideoAdThisRun = value;}}

    /// <summary>
    /// Computed in Show as UIRoot.manualHeight / Screen.height and passed every frame to
    /// BetterBannerAdjustment. For example, a manual height of 1024 on a 2048 px screen gives 0.5.
    /// </summary>
    private float m_UIRatio = 1.0f;

    private bool hidden = true;

    private string[] m_AdColonyKeys = new string[] {
        "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID"
    };

    /// <summary>
    /// Two-entry key arrays passed, together with the slot name "DoubleCoinsForRun", to
    /// CreateVideoSlot for the adapter that InitEvents picks.
    /// </summary>
    private string[] m_UnityAdsKeys = new string[] {
        "YOUR_UNITYADS_GAME_ID", "angryGranRunDoubleCoinsEOL"
    };

    private string[] m_AdmobKeys = new string[] {
        "YOUR_ADMOB_APP_ID", "YOUR_ADMOB_AD_UNIT_ID"
    };

	/// <summary>
	/// Created in InitEvents, only for the UNITY_ADS or ADMOB adapter.
	/// </summary>
	TorriRo.VideoInterstitialSlot m_VideoSlot = null;

    public UISprite facebookButtonSprite, twitterButtonSprite;

    public Texture2D emptyFacebookProfile;
    public string[] costumeNames;

    public Transform costumeParent;
    private GameObject lastCostume;
    public Transform androidAdvertWeb;
    public ButtonEventHandler WebAdIPhoneButton;
    public ButtonEventHandler WebAdAndroidButton;

    public TweenPosition SocialTabPositionTween;
    public AnimationCurve SocialTabOutwardCurve;

    public GranRunCharacters Characters;
    public int CurrentSelectedSkin;
    private GameObject[] OrderedCharacters;

    private bool hasAttemptedToLogin;
    /// <summary>
    /// Copied from GameData in Show, so OnPostTally uses the value as it was when the screen
    /// opened.
    /// </summary>
    private bool didGetMysteryBox;
    /// <summary>
    /// Screen height divided by width, set in Show before SetCanWatchAdForDoubleCoins reads it. For
    /// example, 1920/1080 is about 1.78, which is above the 1.49 cut used there.
    /// </summary>
    private float screenRatio;
    /// <summary>
    /// True only while TallyScores is counting. SkipAnimatedShow acts only when this is set.
    /// </summary>
    private bool _tallyingScores;

    /// <summary>
    /// Runs once, so each handler is subscribed once. Per-showing state is reset in Show.
    /// </summary>
    void Start()
    {
        InitEvents();
        DisableWebPlayerButtons();

        MoreCoinsButton.onTouchUpInside += MoreCoinsButtonOnClick;
        AdjustButtonsForAvailableScreenSpace();
        // Scales the bottom row's y by 1024 / screen height, so a 2048 px tall screen gives y 25.
        // AnimatedShow later places it at -240.
        BottomButtonParent.transform.localPosition = new Vector3(0, 50 * (1024 / (float)Screen.height), 0);

        // Clears the three friend rows so no inspector text shows before LoadFacebookScores fills
        // them.
        FriendA.NameLabel.text = string.Empty;
        FriendA.PositionLabel.text = string.Empty;
        FriendA.ScoreLabel.text = string.Empty;

        FriendB.NameLabel.text = string.Empty;
        FriendB.PositionLabel.text = string.Empty;
        FriendB.ScoreLabel.text = string.Empty;

        FriendC.NameLabel.text = string.Empty;
        FriendC.PositionLabel.text = string.Empty;
        FriendC.ScoreLabel.text = string.Empty;
    }

	void DoubleRewardsVideoClick (object sender, EventArgs e)
	{
        // The video is shown only when the slot is ready; otherwise the tap does nothing. Setting
        // the flag lets OnApplicationPause resume the audio if the video closes without a reward.
        if (m_VideoSlot.IsReady)
        {
            AudioManager.StopAllAudio();
            m_VideoStoppedAudio = true;

            // Audio is stopped before the video and resumed in OnVideoGivenReward, or when the
            // app comes back from the video without the reward.
            m_VideoSlot.Show();
        }
	}

    bool m_VideoStoppedAudio;

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is false when the app returns to the foreground. The flag is cleared so
        // audio is resumed only once per video that stopped it.
        if (!pauseStatus && m_VideoStoppedAudio)
        {
            m_VideoStoppedAudio = false;
            AudioManager.ResumeAllAudio();
        }
    }

    public void OnVideoGivenReward()
    {
        // The reward is shared by every screen's video; only the screen showing takes it.
        if (!IsPanelShowing()) return;
        // Passing false swaps the video button away; the button layout then follows the rules in
        // SetCanWatchAdForDoubleCoins.
        SetCanWatchAdForDoubleCoins(false);
        AudioManager.ResumeAllAudio();
        _hasWatchedVideoAdThisRun = true;
        // Coins are added to the wallet a second time and the run total is doubled. For example,
        // 40 run coins add 40 more to PlayerData.Coins, and CoinsCollectedOnRun becomes 80.
        PlayerData.Coins += GameData.CoinsCollectedOnRun;
        GameData.CoinsCollectedOnRun *= 2;
        GameData.CoinsToSpend = PlayerData.Coins;
        NMenuManager.Manager.UpdateCoinDisplay();
        NMenuManager.Manager.UpdateMenuCoinDisplay();

        // Counts the coin label up from the old total to the doubled one, such as 40 to 80,
        // without resetting it to zero.
        StartCoroutine(TallyScoreLabel(GameData.CoinsCollectedOnRun, CoinValueLabel, new Vector3(198, -60, 0), (GameData.CoinsCollectedOnRun / 2)));
    }

	void ResourcePackClick (object sender, EventArgs e)
	{
		resourcePackInfoPanel.SetActive(true);
        
	}
	void ResourcePackInfoPanelClose (object sender, EventArgs e)
	{
        resourcePackInfoPanel.SetActive(false);
        
	}
	void ResourcePackBuyClick (object sender, EventArgs e)
	{
		// Requests the same DiamondPurchase product whose price Show puts on
		// resourcePackPriceLabel.
		AVInAppUnity.Instance.RequestPurchase (AVInAppUnity.DiamondPurchase);
		
	}
    public void SetResourcePackPrice(AVInAppID IAPID)
    {
        // Called from Show with DiamondPurchase. It is public so the price label can be refreshed
        // from outside.
        resourcePackPriceLabel.text = IAPID.Price;
    }
    void InitEvents()
    {
        // Saves the tween's own curve, because CloseSocialTab replaces it with an empty one and
        // OpenSocialTab must put it back.
        SocialTabOutwardCurve = SocialTabPositionTween.animationCurve;
        SocialTabOpenButton.onTouchUpInside += SocialTabOpenClick;
        SocialTabCloseButton.onTouchUpInside += SocialTabCloseClick;
        CostumeButtonHandler.onTouchUpInside += OnCostumeButtonPress;

        HomeButton.onTouchUpInside += HomeButtonOnClick;
        StoreButton.onTouchUpInside += StoreButtonOnClick;
        PlayAgainButton.onTouchUpInside += PlayAgainButtonOnClick;
        GameCenterButton.onTouchUpInside += GameCenterButtonOnClick;
        FacebookTapToLoginButton.onTouchUpInside += FacebookTapToLoginButtonOnClick;
        FacebookButton.onTouchUpInside += FacebookButtonOnClick;
        TwitterButton.onTouchUpInside += TwitterButtonOnClick;

        // Login and score events are subscribed only on platforms the Facebook manager supports,
        // matching the branch in Show.
        if (AVFacebookManager.Instance().SupportedPlatforms())
        {
            AVFacebookManager.Instance().loggedInEvent += FacebookLoggedIn;
            AVFacebookManager.Instance().scoresEvent += FacebookUpdateScores;
        }

        MoreGamesButton.onTouchUpInside += OnMoreGamesPressed;
		
        resourcePackInfoButton.onTouchUpInside += ResourcePackClick;
		buyResourcePackButton.onTouchUpInside += ResourcePackBuyClick;
        resourcePanelCloseButton.onTouchUpInside += ResourcePackInfoPanelClose;
        
        watchVideoAdButton.onTouchUpInside += DoubleRewardsVideoClick;
        // Any other adapter leaves m_VideoSlot null.
        switch (TorriRo.VideoInterstitialManager.Adapter) {
            case TorriRo.VideoInterstitialManager.AdpaterType.UNITY_ADS:
                m_VideoSlot = TorriRo.VideoInterstitialManager.Instance.CreateVideoSlot<TorriRo.UnityAdsVideoSlot>("DoubleCoinsForRun", m_UnityAdsKeys, true);
                break;

            case TorriRo.VideoInterstitialManager.AdpaterType.ADMOB:
                m_VideoSlot = TorriRo.VideoInterstitialManager.Instance.CreateVideoSlot<TorriRo.AdmobVideoSlot>("DoubleCoinsForRun", m_AdmobKeys, true);
                break;
        }

        // OnVideoGivenReward runs for every rewarded video and filters itself with IsPanelShowing.
        GalriTraUtils.THIS.acVideoRewarded += OnVideoGivenReward;
    }

    private void AdjustButtonsForAvailableScreenSpace()
    {
    }

    private void DisableWebPlayerButtons()
    {
    

    }

    void FacebookLoggedIn()
    {
        // Shows the manager's hasLoggedIn text in the label, then fills the friend rows.
        if (AVFacebookManager.Instance().SupportedPlatforms())
        {
            string message = AVFacebookManager.Instance().hasLoggedIn;
            FacebookLoginLabel.text = message;
            LoadFacebookScores();
        }
    }

    void FacebookUpdateScores()
    {
        LoadFacebookScores();
        // LoadFacebookScores already hides the label when logged in. This call also hides it when
        // not logged in.
        NGUITools.SetActive(FacebookLoginLabel.gameObject, false);
    }

    private void OnMoreGamesPressed(object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();
    }

    void Update()
    { 
        // The banner adjustment runs only while this panel is showing, using the ratio computed in
        // Show.
        if (IsPanelShowing())
        {
            BetterBannerAdjustment(m_UIRatio, BottomButtonParent);
        }
    }

    private float GetAndroidHeightOffset()
    {
        return ADVERT_HEIGHT_OFFSET;
    }

    public override void Show()
    {
        // Picks 1 or 2 (the int Range excludes its upper bound) and only logs it, before asking
        // for an interstitial.
        int val = UnityEngine.Random.Range(1,3);
        Debug.LogError("--------- show Death:" +  val);
        GalriTraUtils.THIS.ShowAdsInterstitial();

        var uiRoot = GameObject.FindObjectOfType<UIRoot>();
        // Both ratios must be set before SetCanWatchAdForDoubleCoins runs further down.
        m_UIRatio = (float)(uiRoot.manualHeight) / (float)Screen.height;

        screenRatio = Screen.height / (float) Screen.width;
        base.Show();

        SetResourcePackPrice(AVInAppUnity.DiamondPurchase);
        didGetMysteryBox = GameData.hasGotMysteryBoxTokenThisRun;

        // The int Range gives an index from 0 to costumeNames.Length - 1. Both branches load the
        // same prefab from Resources/CostumeDeath and place it the same way; the first also
        // destroys the previous model.
        int randChar = UnityEngine.Random.Range(0, costumeNames.Length);
        if (lastCostume != null)
        {
            Destroy(lastCostume);
            lastCostume = (GameObject)GameObject.Instantiate(Resources.Load("CostumeDeath/" + costumeNames[randChar]));
            Vector3 posNew = new Vector3(-153, -69, -79);
            Vector3 scaleNew = new Vector3(1131, 1131, 1131);
            lastCostume.transform.parent = costumeParent;
            lastCostume.transform.localPosition = posNew;
            lastCostume.transform.localScale = scaleNew;
        }
        else
        {
            lastCostume = (GameObject)GameObject.Instantiate(Resources.Load("CostumeDeath/" + costumeNames[randChar]));
            Vector3 posNew = new Vector3(-153, -69, -79);
            Vector3 scaleNew = new Vector3(1131, 1131,1131);
            lastCostume.transform.parent = costumeParent;
            lastCostume.transform.localPosition = posNew;
            lastCostume.transform.localScale = scaleNew;
        }
        // Runs after the old model is destroyed so its assets can be released.
        Resources.UnloadUnusedAssets();
        NGUITools.SetActive(SocialTabOpenButton.gameObject, true);
        NGUITools.SetActive(SocialTabCloseButton.gameObject, false);
        // Labels restart from zero because TallyScores counts each one up from 0.
        ScoreValueLabel.text = "0";
        DistanceValueLabel.text = "0m";
        CoinValueLabel.text = "0";
        // x -515 is the closed position of the social tab; OpenSocialTab slides it to 0.
        SocialTabPositionTween.gameObject.transform.localPosition = new Vector3(-515, 0, 0);
            // With Facebook support, the Game Center button is hidden and the Facebook and Twitter
            // buttons are placed side by side. Without it, all social UI is hidden, a message is
            // shown and the three main button sprites are resized to their pixel size.
            if(AVFacebookManager.Instance().SupportedPlatforms())
            {
                NGUITools.SetActive(GameCenterButton.gameObject,false);
                FacebookButton.gameObject.transform.localPosition = new Vector3(-100,0,0);
                TwitterButton.gameObject.transform.localPosition = new Vector3(70,0,0);
                ShowFacebook();
            }
            else
            {
                NGUITools.SetActive(MoreCoinsButton.gameObject,false);
                NGUITools.SetActive(FacebookButton.gameObject, false);
                NGUITools.SetActive(TwitterButton.gameObject, false);

                NGUITools.SetActive(SocialTabPositionTween.gameObject, false);

                NGUITools.SetActive(FriendA.ParentObject, false);
                NGUITools.SetActive(FriendB.ParentObject, false);
                NGUITools.SetActive(FriendC.ParentObject, false);

                FacebookLoginLabel.text = "Play on your mobile device to compete with Facebook Friends!";

                GameObject HomeButtonSprite = HomeButton.transform.FindChild("Background").gameObject;
                HomeButtonSprite.GetComponent<UISprite>().MakePixelPerfect();
                GameObject StoreButtonSprite = StoreButton.transform.FindChild("Background").gameObject;
                StoreButtonSprite.GetComponent<UISprite>().MakePixelPerfect();
                GameObject PlayButtonSprite = PlayAgainButton.transform.FindChild("Background").gameObject;
                PlayButtonSprite.GetComponent<UISprite>().MakePixelPerfect();
            }
            UpdateNumUpgradesAvailable();
            // The handle is kept so SkipAnimatedShow can stop this routine.
            _animatedShowRoutine = StartCoroutine(AnimatedShow());
            AchievementData.SendAchievementsToGameCenter();
		
		NGUITools.SetActive(MoreGamesButton.gameObject,false);
		MoreGamesButton.transform.localPosition = new Vector3(0,117,0);
		
		PlayAgainButton.transform.localPosition = new Vector3(168,0,0);

        // The run counter in PlayerPrefs rises on each Show. An analytics event is sent while the
        // app has been opened at most once, and on every fifth run, such as 5 or 10.
        int nRuns = PlayerPrefs.GetInt("TotalNumberOfRuns", 0);
        nRuns++;

        if (PlayerPrefs.GetInt("NumTimesOpenedApp", 0) <= 1)
        {
            GA.Event("FirstOpen", "RunsCompleted", nRuns.ToString());
        }
        if (nRuns % 5 == 0)
        {
            GA.Event("Runs", "RunsCompleted", nRuns.ToString());
        }

        PlayerPrefs.SetInt("TotalNumberOfRuns", nRuns);

        // The video is offered only if none was watched this run.
        SetCanWatchAdForDoubleCoins(!_hasWatchedVideoAdThisRun);

        // The banner is shown only once consent has been picked. If not picked and the player is
        // in the EEA or the region is unknown, the consent form is shown instead; otherwise
        // neither.
        if (NMenuManager.Manager.GetConsentForm().hasPickedConsent)
        {
            androidAdvertWeb.transform.localPosition = new Vector3(-120, 0, 0);
            AVAdwhirlManager.Instance.ShowAdvertAtBase(AVAdwhirlManager.BannerAdSlot.MainMenu);
        }
        else if (NMenuManager.Manager.GetConsentForm().isInEEAOrUnknown)
        {
            NMenuManager.Manager.DisplayConsentForm();
        }
    }

    private void SetCanWatchAdForDoubleCoins(bool enabled) 
    {
        // GetInt returns 0 when the key is absent. In this branch the video button is never shown.
        // Under 1000 px height all three buttons are hidden. A height-to-width ratio under 1.49
        // shows more-coins, and a taller screen shows the resource pack button.
        if (PlayerPrefs.GetInt("somegreatkey") == 0) 
        {
            Debug.Log("Screen height: " + Screen.height);
            if (Screen.height < 1000) 
            {
                NGUITools.SetActive(resourcePackInfoButton.gameObject, false);
                NGUITools.SetActive(MoreCoinsButton.gameObject, false);
                NGUITools.SetActive(watchVideoAdButton.gameObject, false);
                return;
            }

            if(screenRatio < 1.49f)
            {
                NGUITools.SetActive(resourcePackInfoButton.gameObject, false);
                NGUITools.SetActive(MoreCoinsButton.gameObject, true);
                NGUITools.SetActive(watchVideoAdButton.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(resourcePackInfoButton.gameObject, true);
                NGUITools.SetActive(MoreCoinsButton.gameObject, false);
                NGUITools.SetActive(watchVideoAdButton.gameObject, false);
            }
        }
        else 
        {
            // Here the video and more-coins buttons are exclusive and follow the flag, and the
            // resource pack button is always hidden.
            NGUITools.SetActive(resourcePackInfoButton.gameObject, false);
            NGUITools.SetActive(watchVideoAdButton.gameObject, enabled);
            NGUITools.SetActive(MoreCoinsButton.gameObject, !enabled);
        }
    }

    public void AfterBuyingResourcePackOnDeathScreen() {
        // After a purchase the pack panel and button go away. The video button stays offered
        // unless a video was already watched this run, in which case more-coins shows.
        resourcePackInfoPanel.SetActive(false);
        NGUITools.SetActive(resourcePackInfoButton.gameObject, false);
        NGUITools.SetActive(watchVideoAdButton.gameObject, !_hasWatchedVideoAdThisRun);
        NGUITools.SetActive(MoreCoinsButton.gameObject, _hasWatchedVideoAdThisRun);
    }

    void ShowFacebook()
    {
        // Both setters called next activate the button, so it ends visible whatever this line set.
        // The reward flag chooses login art or post-score art.
        NGUITools.SetActive(FacebookButton.gameObject, AVFacebookManager.Instance().IsLoggedIn());
        if(!AVFacebookManager.Instance().HasRecievedFacebookReward())
        {
            SetFacebookAsLogin();
        }
        else
        {
            SetFacebookAsPostScore();
        }

        LoadFacebookScores();
    }

    public override void Hide()
    {
        // The costume model is destroyed and unused assets are released on every hide. Pending
        // interstitials and the banner are cancelled too.
        base.Hide();
        if (lastCostume != null)
        {
            Destroy(lastCostume);
        }
        Resources.UnloadUnusedAssets();

        AVInterstitialManager.Instance.CancelAutoShowInterstitial(true);
        AVAdwhirlManager.Instance.HideAdvert();
    }

    public void UpdateNumUpgradesAvailable()
    {
        // Counts the six upgrades that are below the max level and whose next price, indexed by
        // the current level, fits CoinsToSpend. For example, Sprint at level 2 with a price of 500
        // and 600 coins counts. At zero the badge parent is hidden.
        int upgradesAvailable = 0;
        if (GameData.TimeSlowlevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.TimeSlowPrices[GameData.TimeSlowlevel]) upgradesAvailable++;
        if (GameData.SprintLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.SprintPrices[GameData.SprintLevel]) upgradesAvailable++;
        if (GameData.InvincibilityLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.InvincibilityPrices[GameData.InvincibilityLevel]) upgradesAvailable++;
        if (GameData.CoinMultiplierLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.CoinMultiplierPrices[GameData.CoinMultiplierLevel]) upgradesAvailable++;
        if (GameData.MagnetLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.MagnetPrices[GameData.MagnetLevel]) upgradesAvailable++;
        if (GameData.TripleValueLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.TripleValuePrices[GameData.TripleValueLevel]) upgradesAvailable++;
        if (upgradesAvailable > 0)
        {
            StoreItemsAvailableLabel.text = upgradesAvailable.ToString();
            StoreItemsAvailableParent.SetActive(true);
        }
        else
        {
            StoreItemsAvailableParent.SetActive(false);
        }
    }

    public void PlayAgainButtonOnClick(object sender, EventArgs e)
    {
        // pressedPlayAgain on the manager blocks a second restart from repeated taps. A tap while
        // animating goes to SkipAnimatedShow instead.
        if (!m_Animating && !NMenuManager.Manager.pressedPlayAgain)
        {
            NMenuManager.Manager.pressedPlayAgain = true;
            Flurry.TrackEvent("LevelEndNav", "Play", "Button");

            AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);

            // The restart and play menu run only after the 0.4 s hide tween ends.
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.RestartGame();
                NMenuManager.Manager.DisplayPlayMenu();
            }));
        }
        else
        {
            SkipAnimatedShow();
        }
    }

    private void StoreButtonOnClick(object sender, EventArgs e)
    {
        // Same pattern as the other navigation buttons: a tap while animating skips the count-up,
        // otherwise the panels hide before the store opens.
        if (!m_Animating)
        {
            Flurry.TrackEvent("LevelEndNav", "Store", "Button");
            AudioManager.PlayMenuForward();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.DisplayStoreMenu();
            }));
        }
        else
        {
            SkipAnimatedShow();
        }
    }

    private void HomeButtonOnClick(object sender, EventArgs e)
    {
        if (!m_Animating)
        {
            Flurry.TrackEvent("LevelEndNav", "Home", "Button");
            AudioManager.PlayMenuBack();
            StartCoroutine(AnimatedHide(() =>
            {
                // Pops this menu before showing the main menu, then ends the game session.
                NMenuManager.Manager.PopMenu();
                NMenuManager.Manager.DisplayMainMenu();
                NMenuManager.Manager.EndGame();
            }));
        }
        else
        {
            SkipAnimatedShow();
        }
    }

    public override void OnBackButtonPressed()
    {
        // The back button acts exactly like the Home button, including its skip behaviour while
        // animating.
        HomeButtonOnClick(null, null);
    }

    private void SocialTabOpenClick(object sender, EventArgs e)
    {
        StartCoroutine(OpenSocialTab());
        Flurry.TrackEvent("SocialTabOpen");
    }

    private void SocialTabCloseClick(object sender, EventArgs e)
    {
        StartCoroutine(CloseSocialTab());

    }

    private void MoreCoinsButtonOnClick(object sender, EventArgs e)
    {
        // Opens the offer wall after the hide; the analytics events are sent right away.
        if (!m_Animating)
        {
            AudioManager.PlayMenuForward();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.DisplayOfferWall();
            }));

            Flurry.TrackEvent("LevelEndNav", "OfferWall", "Button");
            Flurry.TrackEvent("OpenWall", "Level End", "Location");

        }
        else
        {
            SkipAnimatedShow();
        }
    }

    private void FacebookTapToLoginButtonOnClick(object sender, EventArgs e)
    {
        // Forwards to the Facebook button handler, so login and reward follow its rules.
        if (IsPanelShowing())
        {
            FacebookButtonOnClick(sender, e);
            Flurry.TrackEvent("TapToLoginLevelEnd");
            Flurry.TrackEvent("SocialLogin", "Facebook", "Platform", "Level End Tap To Login", "Location");
        }
    }
    
    private void GameCenterButtonOnClick(object sender, EventArgs e)
    {
        // Leaderboards open only while this panel is showing.
        if (IsPanelShowing())
        {
            AVGameCenterUnity.ShowLeaderboards();
            Flurry.TrackEvent("OpenGameCenter", "Level End", "Location");
        }
    }

    private void TwitterButtonOnClick(object sender, EventArgs e)
    {
        if (IsPanelShowing())
        {
            // The first tap ever posts a promo message and grants 250 coins once, then saves.
            // Later taps post the run's score, at most once per run, guarded by
            // HasPostedToTwitter.
            if (PlayerData.TwitterLiked == 0)
            {
                AVTwitterUnity.Instance.PostMessage("I'm playing Angry Gran Run on my phone! Get it at", "http://bit.ly/RBnqnX", new string[]{"AngryGran"});
                PlayerData.TwitterLiked = 1;
                PlayerData.Coins += 250;
                NMenuManager.Manager.UpdateMenuCoinDisplay();
                AudioManager.PlayShopUpgrade();
                AudioManager.PlayMenuForward();
                SetTwitterAsPostScore();

                Flurry.TrackEvent("SocialLogin", "Twitter", "Platform", "Level End Button", "Location");
                PlayerData.SaveAll();
            }
            else
            {
                if (!GameData.HasPostedToTwitter)
                {
                    GameData.HasPostedToTwitter = true;
                    System.Text.StringBuilder message = new System.Text.StringBuilder();
                    message.Append("I just got a score of ");
                    message.Append(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun));
                    message.Append(" in Angry Gran Run! Try and beat me by getting it at");
                    AVTwitterUnity.Instance.PostMessage(message.ToString(), "http://bit.ly/OMoe8V", new string[]{"AngryGran"});

                    Flurry.TrackEvent("SocialShare", "Twitter", "Platform", "Level End Button", "Location");

                }
            }
            AudioManager.PlayMenuForward();
        }
    }

    void FacebookButtonOnClick(object sender, EventArgs e)
    {
        if (IsPanelShowing())
        {
            bool online = true;

            // online starts true but is replaced by the platform check before use.
            online = AVAndroidInterface.isOnline();

            if (online)
            {
                // The first tap ever starts login and grants 1000 coins at the tap, before login
                // succeeds. The button stays hidden until ChangeFacebookButtonOnLogin sees a
                // login.
                if (PlayerData.FacebookLiked == 0)
                {
                    AVFacebookManager.Instance().CallFBLogin();
                    NGUITools.SetActive(FacebookButton.gameObject, false);
                    StartCoroutine(ChangeFacebookButtonOnLogin());
                    PlayerData.FacebookLiked = 1;
                    PlayerData.Coins += 1000;
                    NMenuManager.Manager.UpdateMenuCoinDisplay();
                    hasAttemptedToLogin = true;

                    this.FacebookLoginLabel.text = "Attempting to Login ...";

                    GA.Event("Facebook", "Login", "DeathScreen");

                    Flurry.TrackEvent("SocialLogin", "Facebook", "Platform", "Level End Button", "Location");
                }
                else
                {
                    if (AVFacebookManager.Instance().IsLoggedIn())
                    {
                        // Logged-in players post a wall message and publish the score only when
                        // the run scored above 1. Players who are not logged in retry the login.
                        if (GameData.ScoreThisRun > 1)
                        {
                            GameData.HasPostedToFacebook = true;
                            System.Text.StringBuilder message = new System.Text.StringBuilder();
                            message.Append("I just got a massive score of ");
                            message.Append(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun));
                            message.Append(" on Angry Gran Run! Try and beat me by downloading Angry Gran Run!");
                            AVFacebookManager.Instance().PostWall(message.ToString());
                            AVFacebookManager.Instance().PublishScore((int)GameData.ScoreThisRun);

                            Flurry.TrackEvent("SocialShare", "Facebook", "Platform", "Level End Button", "Location");

                            hasAttemptedToLogin = true;
                            this.FacebookLoginLabel.text = "Attempting to Login ...";
                        }
                    }
                    else
                    {
                        hasAttemptedToLogin = true;
                        this.FacebookLoginLabel.text = "Attempting to Login ...";
                        AVFacebookManager.Instance().CallFBLogin();
                        GA.Event("Facebook", "Login", "DeathScreen");
                    }
                }
            }
            else
            {
                AVMsgBox.Show("No Internet", "Your internet connection is not active. Please turn it on and try again later.");
            }
            AudioManager.PlayMenuForward();
        }
    }

    private void OnCostumeButtonPress(object sender, EventArgs e)
    {
        // Same pattern as the other navigation buttons, opening the costume panel.
        if (!m_Animating)
        {
            Flurry.TrackEvent("LevelEndNav", "Costumes", "Button");
            AudioManager.PlayMenuForward();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.DisplayCostumePanel();
            }));
        }
        else
        {
            SkipAnimatedShow();
        }
    }

    private void SetFacebookAsLogin()
    {
        // The login art is set on both the displayed sprite and all three UIImageButton states, so
        // hover and release do not restore the other art. The post-score art below uses a smaller
        // scale.
        NGUITools.SetActive(FacebookButton.gameObject, true);

        UIImageButton imageButton = FacebookButton.GetComponent<UIImageButton>();

        facebookButtonSprite.spriteName = "button-facebook250sml-normal";
        imageButton.normalSprite = "button-facebook250sml-normal";
        imageButton.hoverSprite = "button-facebook250sml-normal";
        imageButton.pressedSprite = "button-facebook250sml-press";
        facebookButtonSprite.transform.localScale = new Vector3(160, 116, 0);
    }

    private void SetFacebookAsPostScore()
    {
        NGUITools.SetActive(FacebookButton.gameObject, true);

        UIImageButton imageButton = FacebookButton.GetComponent<UIImageButton>();

        facebookButtonSprite.spriteName = "button-facebook-postscore";
        imageButton.normalSprite = "button-facebook-postscore";
        imageButton.hoverSprite = "button-facebook-postscore";
        imageButton.pressedSprite = "button-facebook-postscore-press";
        facebookButtonSprite.transform.localScale = new Vector3(129, 95, 0);
    }

    private void SetTwitterAsLogin()
    {
    }

    private void SetTwitterAsPostScore()
    {
    }

    /// <summary>
    /// Polls every 0.5 s while the panel shows and gives up once it hides. The art switches only if
    /// the panel is still showing and login succeeded.
    /// </summary>
    IEnumerator ChangeFacebookButtonOnLogin()
    {
        while (!AVFacebookManager.Instance().IsLoggedIn())
        {
            if (IsPanelShowing())
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                break;
            }
        }

        if (IsPanelShowing() && AVFacebookManager.Instance().IsLoggedIn())
        {
            SetFacebookAsPostScore();
        }
    }

    /// <summary>
    /// Handles SkipAnimatedShow needs to stop the show routine and the label count currently
    /// running.
    /// </summary>
    Coroutine _animatedShowRoutine;
    Coroutine _tallyLabelRoutine;

    /// <summary>
    /// Read between steps by AnimatedShow's manual loop over TallyScores, and set by
    /// SkipAnimatedShow.
    /// </summary>
    bool _terminateNestedRoutine = false;

    IEnumerator OpenSocialTab()
    {
        // The close button appears at once and the open button goes 0.05 s later. The tween is
        // reset and moved to -515 so it always slides from closed to 0 over 0.3 s.
        SocialTabCloseButton.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.05f); // pause before animating

        SocialTabOpenButton.gameObject.SetActive(false);

        // slide tab out
        SocialTabPositionTween.Reset();
        SocialTabPositionTween.gameObject.transform.localPosition = new Vector3(-515, 0, 0);
        SocialTabPositionTween.from = new Vector3(-515, 0, 0);
        SocialTabPositionTween.to = new Vector3(0, 0, 0);
        SocialTabPositionTween.duration = 0.3f;
        SocialTabPositionTween.animationCurve = SocialTabOutwardCurve;
        SocialTabPositionTween.enabled = true;
        SocialTabPositionTween.Play(true);
    }

    IEnumerator CloseSocialTab()
    {
        SocialTabOpenButton.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.05f); // pause before animating

        SocialTabCloseButton.gameObject.SetActive(false);

        // Replaces the tween's curve, then eases the tab back to -515 over 0.15 s. OpenSocialTab
        // restores the curve saved in InitEvents.
        SocialTabPositionTween.animationCurve = new AnimationCurve();

        AVUtility.TweenPositionEaseInOut(SocialTabPositionTween.gameObject,
            0.15f, new Vector3(-515, 0, 0));
    }

    private void SkipAnimatedShow()
    {
        // Acts only during the count-up. It stops both routines, writes the final values, then
        // repeats the tail of TallyScores so the post-count steps still run once.
        if (_tallyingScores)
        {
            _terminateNestedRoutine = true;
            if (_animatedShowRoutine != null)
            {
                StopCoroutine(_animatedShowRoutine);
            }
            if (_tallyLabelRoutine != null)
            {
                StopCoroutine(_tallyLabelRoutine);
            }

            // "N0" gives whole numbers with group separators, such as 12345 shown as 12,345 under
            // an English culture.
            ScoreValueLabel.text = GameData.ScoreThisRun.ToString("N0");
            DistanceValueLabel.text = GameData.DistanceThisRun.ToString("N0") + "m";
            CoinValueLabel.text = GameData.CoinsCollectedOnRun.ToString("N0");
            _tallyingScores = false;
            LoadPromoTime();
            didShowPromo = false;

            if (GameData.DistanceThisRun > 100000)
            {
                GameConstants.hasCompletedMeters = true;
            }

            if (!GameData.IsInTutorial)
            {
                OnPostTally();
            }

            GameData.HasSeenDeathScreenThisRun = true;

            // A tap during the count-up unlocks the buttons early; during a hide the lock stays.
            m_Animating = false;
        }
    }

    IEnumerator AnimatedShow()
    {
        // The panel starts at y 1000 and eases to -75 over 0.4 s. Input stays locked until the end
        // of this routine.
        _terminateNestedRoutine = false;
        m_Animating = true;

        MainPanelParent.transform.localPosition = new Vector3(0, 1000, 0);
        BottomButtonParent.transform.localPosition = new Vector3(0, -240, 0);

        AVUtility.TweenPositionEaseInOut(MainPanelParent, 0.4f, new Vector3(0, -75, 0));

        // Only the first showing in a run counts up; later showings, such as after the store,
        // write the final values directly.
        if (!GameData.HasSeenDeathScreenThisRun)
        {
            _terminateNestedRoutine = false;
            IEnumerator tallyScoreLabels = TallyScores();

            // TallyScores is stepped by hand so the flag can end it between steps, and each
            // yielded value is passed up for Unity to wait on.
            while (!_terminateNestedRoutine && tallyScoreLabels.MoveNext())
            {
                yield return tallyScoreLabels.Current;
            }
        }
        else
        {
            ScoreValueLabel.text = GameData.ScoreThisRun.ToString("N0");
            DistanceValueLabel.text = GameData.DistanceThisRun.ToString("N0") + "m";
            CoinValueLabel.text = GameData.CoinsCollectedOnRun.ToString("N0");
        }
        // Waits about 0.133 s before unlocking input.
        yield return new WaitForSeconds(0.4f / 3.0f);

        hidden = false;
        m_Animating = false;
    }

    /// <summary>
    /// Holds the timestamp stored by the previous LoadPromoTime, or the current time if none was
    /// stored.
    /// </summary>
    private DateTime m_CurrentTimePromo;
    private bool didShowPromo = false;

    public void SavePromoTime()
    {
        // Saves the current local time as text under a key built by AVUtility.ScrambleStringFlip.
        PlayerPrefs.SetString(AVUtility.ScrambleStringFlip("PromoTime"), DateTime.Now.ToString());
        PlayerPrefs.Save();
    }

    public void LoadPromoTime()
    {
        // Reads the stored time or falls back to now, then overwrites the store with now. So
        // m_CurrentTimePromo ends up holding the time of the previous load.
        string time = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip("PromoTime"), string.Empty);

        if (time != string.Empty)
        {
            m_CurrentTimePromo = DateTime.Parse(time);
        }
        else
        {
            m_CurrentTimePromo = DateTime.Now;
        }

        SavePromoTime();

    }

    void OpenPromo()
    {
        NMenuManager.Manager.DisplayPromotionMenu();
    }

    IEnumerator AnimatedHide(Action finishAction)
    {
        // Locks input and hides the banner at once. Both parents then tween off screen over 0.4 s,
        // the action runs, and input unlocks.
        hidden = true;
        m_Animating = true;

        const float duration = 0.4f;
        AVAdwhirlManager.Instance.HideAdvert();
        AVUtility.TweenPositionEaseInOut(MainPanelParent, duration, new Vector3(0, 1000, 0));
        AVUtility.TweenPositionEaseInOut(BottomButtonParent, duration, new Vector3(0, -240, 0));

        yield return new WaitForSeconds(duration);

        finishAction();

        m_Animating = false;
    }

    private void SetupFacebookGUI(AVFacebookFriend friend, FriendCollection friendCollection, bool isActive, int posID)
    {
        // Active rows show a rank such as "1.", the name shortened to 13 by AVUtility, and the
        // score in N0 form. Inactive rows clear their labels.
        NGUITools.SetActive(friendCollection.ParentObject, isActive);

        if (isActive)
        {
            friendCollection.PositionLabel.text = posID.ToString() + ".";
            friendCollection.NameLabel.text = AVUtility.ShortenName(friend.Name, 13);
            friendCollection.ScoreLabel.text = friend.Score.ToString("N0");

            // The material is created on first use with the Unlit/Transparent Colored shader and
            // then reused; a missing picture falls back to emptyFacebookProfile.
            if (friendCollection.ProfilePictureTexture.material == null)
            {
                Shader transparentShader = Shader.Find("Unlit/Transparent Colored");
                Material mat =
                    new Material(transparentShader);

                friendCollection.ProfilePictureTexture.material = mat;
            }

            if (friend.ProfilePicture == null)
            {
                friendCollection.ProfilePictureTexture.material.mainTexture = emptyFacebookProfile;
            }
            else
            {
                friendCollection.ProfilePictureTexture.material.mainTexture = friend.ProfilePicture;
            }
        }
        else
        {
            friendCollection.PositionLabel.text = string.Empty;
            friendCollection.NameLabel.text = string.Empty;
            friendCollection.ScoreLabel.text = string.Empty;
        }

        // The picture is set to 64 by 64 whether or not the row is active.
        friendCollection.ProfilePictureTexture.transform.localScale = new Vector3(64, 64, 1);
    }

    public FriendCollection FriendA, FriendB, FriendC;
    public GameObject FacebookFriendsParent;
    public void LoadFacebookScores()
    {
        if (AVFacebookManager.Instance().SupportedPlatforms())
        {
            if (AVFacebookManager.Instance().IsLoggedIn())
            {
                // Ranks come from list order. myPos holds the last index matching the player's ID,
                // or stays 0 when the ID is not found.
                List<AVFacebookFriend> friends = AVFacebookManager.Instance().facebookFriends;

                int myPos = 0;
                for (int i = 0; i < friends.Count; i++)
                {
                    if (friends[i].ID == AVFacebookManager.Instance().myFacebookID)
                    {
                        myPos = i;
                    }
                }

                if (friends.Count > 0)
                {
                    // If the player is in the top three, rows show entries 0 to 2, and rows beyond
                    // the list size are left untouched. Otherwise the rows show the two entries
                    // above the player and the player. For example, myPos 5 shows indexes 3, 4 and
                    // 5 ranked 4, 5 and 6.
                    if (myPos < 3)
                    {
                        SetupFacebookGUI(friends[0], FriendA, friends.Count > 0, 1);
                        if (friends.Count > 1)
                        {
                            SetupFacebookGUI(friends[1], FriendB, friends.Count > 1, 2);
                        }
                        if (friends.Count > 2)
                        {
                            SetupFacebookGUI(friends[2], FriendC, friends.Count > 2, 3);
                        }
                    }
                    else
                    {
                        int pos = myPos + 1;
                        SetupFacebookGUI(friends[myPos - 2], FriendA, true, pos - 2);
                        SetupFacebookGUI(friends[myPos - 1], FriendB, true, pos - 1);
                        SetupFacebookGUI(friends[myPos], FriendC, true, pos);
                    }
                }

                // The login label is hidden once logged in, even with an empty friend list, in
                // which case the rows keep their earlier text.
                FacebookLoginLabel.text = string.Empty;
                NGUITools.SetActive(FacebookLoginLabel.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(FacebookLoginLabel.gameObject, true);
            }
        }
    }

    IEnumerator TallyScores()
    {
        // Waits 0.4 s, then counts the labels one after another. Each yield waits for the previous
        // count to finish, and the handle is kept for SkipAnimatedShow.
        _tallyingScores = true;

        yield return new WaitForSeconds(0.4f); // pause before animating

        yield return _tallyLabelRoutine = StartCoroutine(TallyScoreLabel((int)GameData.ScoreThisRun, ScoreValueLabel, new Vector3(-201, -60, 0), 0));

        yield return _tallyLabelRoutine = StartCoroutine(TallyScoreLabel((int)GameData.DistanceThisRun, DistanceValueLabel, new Vector3(0.5f, -60, 0), 0));

        yield return _tallyLabelRoutine = StartCoroutine(TallyScoreLabel((int)GameData.CoinsCollectedOnRun, CoinValueLabel, new Vector3(198, -60, 0), 0));

        _tallyingScores = false;

        LoadPromoTime();
        didShowPromo = false;

        // Distances over 100000 set the hasCompletedMeters flag. Post-count steps are skipped in
        // the tutorial, and the run is marked as seen so a later Show skips counting.
        if (GameData.DistanceThisRun > 100000)
        {
            GameConstants.hasCompletedMeters = true;
        }

        if (!GameData.IsInTutorial)
        {
            OnPostTally();
        }

        GameData.HasSeenDeathScreenThisRun = true;
    }

    private void OnPostTally()
    {
        // Runs once per counted run, from TallyScores or SkipAnimatedShow.
        PlayerData.NumTimesPlayed++;

        if (!AVRatingsManager.Manager.HasRated())
        {
            advertShowTimes++;
            if (advertShowTimes >= 2)
            {
                AVRatingsManager.Manager.AskToRate();
            }
        }

        // The mystery box token picked up in the run opens one ball.
        if (didGetMysteryBox)
        {
            NMenuManager.Manager.DisplayMysteryBox();
        }
    }

    IEnumerator TallyScoreLabel(int scoreForStat, UILabel label, Vector3 labelPosition, int startScore)
    {
        // The label is offset by plus or minus 2 units. The rise/movingUp pair flips the direction
        // every second frame, giving two frames up, then two frames down.
        bool movingUp = false;
        bool rise = false;

        const float scoreLabelStrength = 2f;

        const float tallySpeedModifier = 1.5f;

        while (startScore < scoreForStat)
        {
            // The step is max(1, target × frame time × 1.5), so a count lasts about 0.67 s. For
            // example, 1000 at 60 fps adds 25 per frame over about 40 frames, while a target of 10
            // adds 1 per frame over 10 frames.
            startScore += (int)Mathf.Max(1f, (scoreForStat * (Time.deltaTime * tallySpeedModifier)));
            if (startScore > scoreForStat)
            {
                startScore = scoreForStat;
            }

            label.transform.localPosition = labelPosition + new Vector3(0, !movingUp ? scoreLabelStrength : -scoreLabelStrength, 0);

            if (rise)
            {
                movingUp = !movingUp;
                rise = !rise;
            }
            else
            {
                    rise = true;
            }

            // A target of 0 or below skips the loop, so the label keeps the text it already had.
            label.text = startScore.ToString("N0");
            yield return new WaitForEndOfFrame();
        }

        // Returns the label to its rest position and fires particles at its world position.
        label.transform.localPosition = labelPosition;

        NMenuManager.Manager.FireMenuParticles(label.transform.position);
    }

    public override string ToString()
    {
        // Gives the menu's display name, "Level End".
        return string.Format("Level End");
    }
}
