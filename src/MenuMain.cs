/*
 * Runs the game's main menu screen. Start wires the button handlers, picks a video ad adapter from
 * a resource file, creates the gem-video slot and subscribes to the shared video callbacks. Show
 * runs each time the menu appears: it chooses which popup opens first (a first-launch run, the
 * consent form, collectables or the daily event, the Christmas promo), sets the alert badges and
 * promo buttons, then stacks the active icon buttons. Most navigation buttons go through
 * AnimatedHide, which tweens the title away and runs the destination after TWEEN_POSITION_TIME,
 * and m_Animating makes further taps do nothing until then. A watched video awards one gem and
 * stamps today's date, so the gem button returns only on a later day.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using TorriRo;

public class MenuMain : IMenu
{
	/*---[Inspector - Tweakable fields]---*/	
	public WhatsNewServerData whatNew;
	public UISprite TitleSprite;
	public UISprite StoreAlert;
	public UISprite DailyTaskAlert;
	public UISprite MissionAlert;
	public UISprite SubtitleSprite;
	
	public ButtonEventHandler btn_DailyTask;
	public ButtonEventHandler btn_Missions;
	public ButtonEventHandler btn_Costumes;
	public ButtonEventHandler btn_Options;
	public ButtonEventHandler btn_Store;
	public ButtonEventHandler btn_Screen;
	public ButtonEventHandler btn_Logo;
	public ButtonEventHandler btn_PlayWeb;
	public ButtonEventHandler btn_Debug;
	public ButtonEventHandler btn_ResourcePromo;
	public ButtonEventHandler btn_EasterPromo;
	public ButtonEventHandler btn_CollectableCharacter;
	public ButtonEventHandler btn_ComingSoon;
	public ButtonEventHandler btn_GemVideo;
	
	public ButtonEventHandler btn_DailyEvents;
	
	public ButtonEventHandler btn_12DaysOfXmas;
	public DayPromoData xmasPromoData;
	public GameObject xmasButtonHighlight;

	public GameObject interstitalStopper;
	public GameObject ButtonsParent;
	public GameObject TitleParentObject;

	public UILabel TapToPlayLabel;
	public Transform mysteryMachine;
	
	public GameObject screenshotObject;
	
	public TweenScale wobbleTween;
	
	/// <summary>
	/// Cleared by CheckForCharacterPromo when it opens the promotion menu, so later Show calls skip
	/// that check.
	/// </summary>
	public bool showCrossPlatformPromo = true;
	
	/// <summary>
	/// Set by LoadData to the time stored by the previous load for the same key, or
	/// DateTime.MinValue when nothing was stored.
	/// </summary>
	private DateTime m_CurrentTimeStamp;
	
	/// <summary>
	/// Vertical step used by SortPositions, so stacked icons sit at y = 130, 0, -130 and so on.
	/// </summary>
	private const float Spacing = 130f;
	
	/*---[Public/private properties]---*/
	public bool hasLaunched = true;
	
	/// <summary>
	/// Cleared together with showCrossPlatformPromo once the promotion menu has opened, so later
	/// Show calls skip TryShowInterstitial.
	/// </summary>
	public bool showInterstitial = true;
	
	/// <summary>
	/// Makes the collectables-or-daily-event choice in Show happen once per instance; later shows
	/// go straight to the daily event.
	/// </summary>
	private bool hasShownCollect = false;
	/// <summary>
	/// Guards the one-time Christmas button setup in Show.
	/// </summary>
	private bool hasSetupXmas = false;
	
	/*---[Unity Overide functions]---*/
	void Start()
	{
		// Must run before the switch below, which reads VideoInterstitialManager.Adapter to pick
		// the slot type.
		SetVideoAdapter();
		
		SetupForScreenshots();
		InitEventHandles();

		InitWinRTSettings();
		InitDebugSettings();
		
		// Starts from the hidden pose (label transparent, title raised) so AnimatedShow's tweens
		// have somewhere to move from.
		ResetTransformsForAnimation();
		
		MenuOfferWall.CheckForUncollectedRewards();
		
		PlayerPrefs.SetInt("menu_AppPreviouslyLaunched", 1);
		PlayerPrefs.Save();
		
		switch(VideoInterstitialManager.Adapter)
		{
		case VideoInterstitialManager.AdpaterType.UNITY_ADS:
			m_VideoSlot = VideoInterstitialManager.Instance.CreateVideoSlot<UnityAdsVideoSlot>( "MainMenuGemButton", m_UnityAdsKeys, true );
			break;
		case VideoInterstitialManager.AdpaterType.ADMOB:
			m_VideoSlot = VideoInterstitialManager.Instance.CreateVideoSlot<AdmobVideoSlot>( "MainMenuGemButton", m_AdmobKeys, true );
			break;
		}
		
		GalriTraUtils.THIS.acVideoRewarded += OnVideoGivenReward;
		GalriTraUtils.THIS.acVideoLoaded += OnVideoLoaded;
		GalriTraUtils.THIS.acVideoLoadFailed += OnVideoFailedLoad;
		
		if(btn_DailyEvents != null)
		{
			// The daily events button stays visible only when AGDailyEvents.IsProductionCode is
			// true.
			btn_DailyEvents.gameObject.SetActive(AGDailyEvents.IsProductionCode);
		}	
		
		AudioManager.PlayAmbientStreet();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Runs on both pause and resume, so a blocker left up when the app went to the background
		// does not stay over the menu.
		interstitalStopper.SetActive(false);
		
		if(!pauseStatus)
		{						
			TryDisplayWhatsNewPopup();
			
			// Back from the gem video, rewarded or not: its audio comes back.
			if(m_VideoStoppedAudio)
			{
				m_VideoStoppedAudio = false;
				AudioManager.ResumeAllAudio();
			}
		}
		
	}
	
	void SetupForScreenshots()
	{
		if(GameConstants.screenshotMode == true)
		{
			screenshotObject.SetActive(false);
		}
	}
	
	void InitEventHandles()
	{
		AVInterstitialManager.Instance.InterstitialPresentedAction += OnInterstitialPresented;
		AVInterstitialManager.Instance.InterstitialDismissedAction += OnInterstitialDismissed;
		btn_Logo.onTouchUpInside += btn_Logo_OnClick;
		
		btn_DailyTask.onTouchUpInside += btn_DailyTask_OnClick;
		btn_Missions.onTouchUpInside += btn_Missions_OnClick;
		btn_Costumes.onTouchUpInside += btn_Costumes_OnClick;
		btn_Options.onTouchUpInside += btn_Options_OnClick;
		btn_Store.onTouchUpInside += btn_Store_OnClick;
		btn_Screen.onTouchUpInside += btn_Screen_OnClick;
		btn_Debug.onTouchUpInside += btn_Debug_OnClick;
		// The web play button shares the screen handler, so it also starts a game.
		btn_PlayWeb.onTouchUpInside += btn_Screen_OnClick;
		btn_ResourcePromo.onTouchUpInside += btn_ResourcePromo_OnClick;
		btn_EasterPromo.onTouchUpInside += btn_EasterPromo_OnClick;
		btn_CollectableCharacter.onTouchUpInside += btn_CollectableCharacter_OnClick;
		btn_ComingSoon.onTouchUpInside += btn_ComingSoon_OnClick;
		btn_GemVideo.onTouchUpInside += btn_GemVideo_OnClick;
		
		//Daily Events
		btn_DailyEvents.onTouchUpInside += btn_DailyEvent_OnClick;
		
		btn_12DaysOfXmas.onTouchUpInside += DayButtonOnClick;
		
	}
	
	void InitWinRTSettings()
	{
		if(!AVApplication.HasTouchscreen())
		{
			
			// Without a touchscreen the tap prompt is replaced with press wording.
			TapToPlayLabel.text = "PRESS SCREEN TO PLAY!";
		}
	}
	void InitDebugSettings()
	{
		btn_Debug.gameObject.SetActive(GameConstants.enableDebugButton);
		
		// Marks the tutorial done in both prefs and GameData, so Show's first-launch check
		// (FinishedTutorial == 0) does not force a run.
		if(GameConstants.ShouldSkipTutorialInEditor == true)
		{
			PlayerPrefs.SetInt("Tutorial", 1);
			GameData.IsInTutorial = false;
			PlayerPrefs.SetInt("FinishedTutorial", 1);
		}
	}
	
	void OnInterstitialPresented()
	{		
		interstitalStopper.SetActive(true);
	}
	
	void OnInterstitialDismissed()
	{		
		interstitalStopper.SetActive(false);
	}
	
	void btn_Logo_OnClick(object sender,EventArgs e)
	{
		// force it to play
		wobbleTween.enabled = true;
		// Reset followed by Play(true) restarts the wobble from the beginning even while it is
		// mid-play.
		wobbleTween.Reset();
		wobbleTween.Play(true);
	}

	void btn_ResourcePromo_OnClick(object sender, EventArgs e)
	{
		NMenuManager.Manager.DisplayResourcePackPromoMenu();
	}
	void btn_EasterPromo_OnClick(object sender, EventArgs e)
	{
		// The Easter menu opens only in March (Month == 3); Show also hides this button in other
		// months.
		if(DateTime.Now.Month == 3)
			NMenuManager.Manager.DisplayEasterBunny();
	}
	
	void btn_Screen_OnClick(object sender, EventArgs e)
	{
		// Taps during a hide animation do nothing, so two transitions cannot overlap.
		if(m_Animating == false)
		{
			// PlayGame is called only after the hide tween has finished.
			StartCoroutine( AnimatedHide(() => {
				NMenuManager.Manager.PlayGame();
			}) );
			
			AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);
			
		}
		
	}
	
	void btn_Store_OnClick(object sender, EventArgs e)
	{
		if(m_Animating == false)
		{
			StartCoroutine( AnimatedHide(() => {
				NMenuManager.Manager.DisplayStoreMenu();
			}) );
			
			AudioManager.PlayMenuForward();
		}
		
	}
	
	
	void btn_Options_OnClick(object sender, EventArgs e)
	{
		if(m_Animating == false)
		{
			
			StartCoroutine( AnimatedHide(() => {
											NMenuManager.Manager.DisplayOptionsMenu();
				}) );
			
			AudioManager.PlayMenuForward();
		}
		
		
	}
	
	void btn_Costumes_OnClick(object sender, EventArgs e)
	{
		if(m_Animating == false)
		{
			
			StartCoroutine( AnimatedHide(() => { 
											NMenuManager.Manager.DisplayCostumePanel();
				}) );
			
			AudioManager.PlayMenuForward();
		}
		
	}
	
	void btn_Missions_OnClick(object sender, EventArgs e)
	{
		if(m_Animating == false)
		{
			
			StartCoroutine( AnimatedHide(() => { 
											NMenuManager.Manager.DisplayMissionsMenu();
				}) );
			
			AudioManager.PlayMenuForward();
		}
		
	}
	
	void btn_DailyTask_OnClick(object sender, EventArgs e)
	{
		if(m_Animating == false)
		{	
			StartCoroutine( AnimatedHide(() => {
											NMenuManager.Manager.DisplayDailyTaskMenu();
				}) );
			
			AudioManager.PlayMenuForward();
		}
		
	}
	
	
	void btn_ComingSoon_OnClick(object sender, EventArgs e)
	{		
		if(m_Animating == false)
		{	
			StartCoroutine( AnimatedHide(() => {
											NMenuManager.Manager.DisplayComingSoonMenu();
				}) );
			
			AudioManager.PlayMenuForward();
		}		
	}
	
	private bool m_VideoStoppedAudio;
	
	/// <summary>
	/// The flag lets OnApplicationPause tell that the audio was stopped here and bring it back when
	/// the app resumes.
	/// </summary>
	void btn_GemVideo_OnClick(object sender, EventArgs e)
	{
		AudioManager.StopAllAudio();
		m_VideoStoppedAudio = true;
		
		m_VideoSlot.Show();
	}
	
	private void DayButtonOnClick(object sender, EventArgs e)
	{ 
		if(m_Animating == false)
		{	
			StartCoroutine( AnimatedHide(() => {
											NMenuManager.Manager.DisplayXmasMenu();
				}) );
			
			AudioManager.PlayMenuForward();
		}
	}
	
	void btn_Debug_OnClick(object sender,EventArgs e)
	{
		NMenuManager.Manager.DisplayDebugMenu();
	}
	
	void btn_CollectableCharacter_OnClick(object sender, EventArgs e)
	{
		if(m_Animating == false)
		{	
			StartCoroutine( AnimatedHide(() => {
											NMenuManager.Manager.DisplayCollectableMenu();
				}) );
			
			AudioManager.PlayMenuForward();
		}
	}
	
	//Daily Events
	void btn_DailyEvent_OnClick(object sender, EventArgs e)
	{
		// The popup is presented at once without AnimatedHide, so the menu stays in place behind
		// it.
		if(m_Animating == false)
		{	
		    //This will present the view.
			AGDailyEvents.Instance.GetPopupWindow().Present();
			AudioManager.PlayMenuForward();
		}
	}
	
	void TryDisplayWhatsNewPopup()
	{
	}
	
	private void TryShowInterstitial()
	{
		// No interstitial while the tutorial is running.
		if(GameData.IsInTutorial == true)
		{
			return;
		}
		
		bool willShowInter = false;
		
			if(GameData.HasLaunched == true || GameData.HasJustBeenInRun == true)
			{
				// Clearing the launch flag means a launch triggers an interstitial only the first
				// time this is reached.
				GameData.HasLaunched = false;
				
				
					AVInterstitialManager.Instance.ShowInterstitial( false );
					willShowInter = true;
				
				
				
			}
			
			if(willShowInter == true)
			{
				StartCoroutine(ShowBlacker());	
			}
		
	}
	
	/// <summary>
	/// Only with a network connection: raises the blocker for 2.5 seconds, then lowers it. Offline
	/// it does nothing.
	/// </summary>
	IEnumerator ShowBlacker()
	{
	
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			interstitalStopper.SetActive(true);
		
			yield return new WaitForSeconds(2.5f);
		
			interstitalStopper.SetActive(false);
		}
		
	}
	
	void CheckForCharacterPromo()
	{
		
		MenuPromotion promoMenu = NMenuManager.Manager.GetPromoMenu();
		MenuCostume menu = NMenuManager.Manager.GetCostumeMenu();
		
		AGCharacterData costume = AGCharacterData.GetDataForID(promoMenu.costumeID);
		
		// The promotion opens only when its costume exists, is not ID 12, is still locked and the
		// special is enabled.
		if(costume != null && promoMenu.costumeID != 12) {
			if(costume.IsUnlocked == false)
			{
				if(promoMenu.isSpecialEnabled)
				{
					showCrossPlatformPromo = false;
					showInterstitial = false;
					
					NMenuManager.Manager.DisplayPromotionMenu();
				}
			}
		}
		
	}

	void UpdateCollectableCostumeButton()
	{
		// Visible only before the monthly cutoff and while the collectable is not yet unlocked;
		// the relayout follows because visibility may have changed.
		btn_CollectableCharacter.gameObject.SetActive(
			(DateTime.Now < csGranRun.monthlyCollectableCutOffDate) &&
			(!MenuCollectables.HasUnlocked()));
		
		UpdateIconButtonPositions();
	}

	/// <summary>
	/// Lays out two separate stacks, the promo icons and the right-corner icons. Only active
	/// buttons are listed, so hidden ones leave no gap: if only the Easter and daily event buttons
	/// are active, they go to y = 130 and y = 0.
	/// </summary>
	void UpdateIconButtonPositions()
	{
		List<GameObject> buttons = new List<GameObject>();
		AddIfActive(btn_ComingSoon.gameObject, buttons);
		AddIfActive(btn_ResourcePromo.gameObject, buttons);
		AddIfActive(btn_EasterPromo.gameObject, buttons);
		AddIfActive(btn_12DaysOfXmas.gameObject, buttons);
		AddIfActive(btn_DailyEvents.gameObject, buttons);
		SortPositions(buttons);

		List<GameObject> rightCornerButtons = new List<GameObject>();
		AddIfActive(btn_GemVideo.gameObject, rightCornerButtons);
		AddIfActive(NMenuManager.Manager.m_MysteryPrizeMenu.openPopup.gameObject, rightCornerButtons);
		AddIfActive(btn_CollectableCharacter.gameObject, rightCornerButtons);
		SortPositions(rightCornerButtons);
	}

	void AddIfActive(GameObject button, List<GameObject> iconsList)
	{
		// Null buttons are skipped, and activeSelf reads only the object's own flag, not its
		// parents'.
		if(button != null && button.activeSelf)
		{
			iconsList.Add(button);
		}
	}

	void SortPositions(List<GameObject> iconsList)
	{
		for (int i = 0; i < iconsList.Count; i++)
		{
			// Index i gives y = 130 - 130*i; for example the third icon (i = 2) gets 130 - 260 =
			// -130.
			iconsList[i].transform.localPosition = new Vector3(0, Spacing - (i*Spacing), 0);
		}
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	static void UnitTestIsCurrentVersionLower(string current, string cmp) {
	}
	/// <summary>
	/// Compares dot-separated numeric parts from left to right. "1.2" vs "1.10" gives 2 &lt; 10, so
	/// true. "1.2" vs "1.2.1" matches through the loop, and the longer compared version makes it
	/// true. "1.2.1" vs "1.2" hits the fewer-components check and returns false. Equal versions
	/// return false. A non-numeric part makes int.Parse throw, and a null string throws too; both
	/// are caught and return false.
	/// </summary>
	static bool IsCurrentVersionLower(string current, string cmp) {
		try {
			string[] currentComp = current.Split('.');
			string[] cmpComp = cmp.Split('.');
			
			for (int i = 0; i < currentComp.Length; i++) {
				// in-case compared version has fewer components
				if (i >= cmpComp.Length) {
					return false;
				}
				
				int currentNum = int.Parse(currentComp[i]);
				int cmpNum = int.Parse(cmpComp[i]);
				// if number in this spot is higher, no need to check any further
				if (currentNum > cmpNum) {
					return false;
				}
				
				// if number here is lower, no need to check any further
				if (currentNum < cmpNum) {
					return true;
				}
			}
			// if loop is complete, the entries are identical so far up to the last entry
			// this means if the compared version has more entries it is higher!
			if (cmpComp.Length > currentComp.Length) {
				return true;
			}
		} catch (System.Exception) {
		}
		
		// if we get here, something funky happened
		return false;
	}
	
	
#region Video Interstitial
	//Ads
	private string[] m_UnityAdsKeys = { "YOUR_UNITY_ADS_GAME_ID", "angryGranRunAndroidQuickplay" };
	private string[] m_AdmobKeys = { "YOUR_ADMOB_APP_ID", "YOUR_ADMOB_AD_UNIT_ID" };
	private string[] m_AdColonyKeys = { "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID" };

	private const string key_MainMenuGemDate = "MainMenuGemDate";

	private TorriRo.VideoInterstitialSlot m_VideoSlot;
	
	private bool _hasSetVideoAdapter = false;
	
	private void SetVideoAdapter()
	{
		if( _hasSetVideoAdapter == false )
		{
			// The asset text must match the ADMOB enum name exactly to select AdMob. Any other
			// non-empty text selects Unity Ads, and empty text leaves Adapter unchanged.
			TextAsset adapterFile = (TextAsset)Resources.Load("VideoAdapter");
			
			if( adapterFile.text != string.Empty )
			{
				if(adapterFile.text == VideoInterstitialManager.AdpaterType.ADMOB.ToString())
				{
					VideoInterstitialManager.Adapter = VideoInterstitialManager.AdpaterType.ADMOB;
				}
				else
				{
					VideoInterstitialManager.Adapter = VideoInterstitialManager.AdpaterType.UNITY_ADS;					
				}
			}
			
			// Set even when the text was empty, so the resource is read at most once per instance.
			_hasSetVideoAdapter = true;
		}
	}
	
	public void OnVideoGivenReward()
	{
		// The reward is shared by every screen's video; only the screen showing takes it.
		if (!IsPanelShowing()) return;
		// Hidden straight away so the same reward cannot be requested again from this screen.
		btn_GemVideo.gameObject.SetActive(false);
		
		// The date is stamped only while today's reward is still open; one gem is awarded either
		// way.
		if( IsGemDailyRewardAvailable == true )
		{
			AVPrefs.SetDateTime( key_MainMenuGemDate, DateTime.Now.Date );
		}
		
		AGRewards.AwardGems( 1 );
		UpdateIconButtonPositions();
	}
	
	public void OnVideoLoaded()
	{
		// A video that loads after today's reward is used counts as a failed load, which keeps the
		// button hidden.
		if( IsGemDailyRewardAvailable == false )
		{
			OnVideoFailedLoad();
		}
		else
		{
			btn_GemVideo.gameObject.SetActive(true);
		}
		UpdateIconButtonPositions();
	}
	
	public void OnVideoFailedLoad()
	{
		btn_GemVideo.gameObject.SetActive(false);
		UpdateIconButtonPositions();
	}
	
	public bool IsGemDailyRewardAvailable
	{
		get{ 
			// Compares calendar dates only, so the reward reopens after local midnight. A stored
			// date equal to today gives false. With nothing stored, the default is earlier than
			// today, so the reward counts as available.
			return ( AVPrefs.GetDateTime( key_MainMenuGemDate, new DateTime(2000, 1, 1) ).Date < DateTime.Now.Date ); 
		}
	}
	#endregion
	
	public override void OnDebugUpdate() 
	{		
		// The space key opens the daily event popup the same way as its button.
		if(Input.GetKeyDown(KeyCode.Space) == true)
		{
			btn_DailyEvent_OnClick(null, null);
		}
	}
	
	public void SaveData(string cutOffTime)
	{
		// The key is cutOffTime after AVUtility.ScrambleStringFlip; the value is the current local
		// time as text.
		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(cutOffTime), DateTime.Now.ToString());
		PlayerPrefs.Save();
	}
	
	public void LoadData(string cutOffTime)
	{
		// Reads the previous time before SaveData overwrites it with now. Each call therefore
		// yields the time of the prior call for the same key, or MinValue on the first.
		string timeString = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(cutOffTime), string.Empty ); 
		
		if(timeString != string.Empty)
		{		
			// Parse reads the text with the current culture, the same one ToString used in
			// SaveData.
			m_CurrentTimeStamp =  DateTime.Parse(timeString);			
		}
		else
		{
			m_CurrentTimeStamp = DateTime.MinValue;			
		}
		
		SaveData(cutOffTime);
		
	}
	
	
	#region Overrides	
	public override void Show()
	{
		base.Show();
		
		// Cleared before TryShowInterstitial below, so returning from a run does not itself
		// trigger an interstitial here; only the launch flag does.
		GameData.HasJustBeenInRun = false;
		
		bool skipOtherMenus = false;
		
		// first-time launch display tutorial
		if(PlayerPrefs.GetInt("FinishedTutorial") == 0 &&  PlayerPrefs.GetInt("InitalPlay") == 0)
		{
			PlayerPrefs.SetInt("InitalPlay", 1 );
			PlayerPrefs.Save();
			
			skipOtherMenus = true;

			btn_Screen_OnClick(null, EventArgs.Empty );

			
		}
		else if( NMenuManager.Manager.GetConsentForm().hasPickedConsent == false &&
			NMenuManager.Manager.GetConsentForm().isInEEAOrUnknown == true)
		{
			// The consent form is checked only when this is not the first launch.
			NMenuManager.Manager.DisplayConsentForm();
		}
		
		if(skipOtherMenus == false)
		{
			if(MenuCollectables.isCollectablesActive)
			{
				if(hasShownCollect == false)
				{				
					hasShownCollect = true;
					
					// The collectables menu is shown when not yet unlocked and on or before the
					// cutoff; otherwise the daily event is shown.
					if(MenuCollectables.HasUnlocked() == false && DateTime.Now <= csGranRun.monthlyCollectableCutOffDate)
					{
						NMenuManager.Manager.DisplayCollectableMenu();			
					}
					else
					{
						AGDailyEvents.Instance.DisplayDailyEvent();	
					}
				}
				else
				{								
					AGDailyEvents.Instance.DisplayDailyEvent();			
				
				}
			}
			
			if(AGTheme.CurrentTheme == AGTheme.Xmas)
			{
				if(hasSetupXmas == false)
				{
					MenuDayPromo xmasMenu = NMenuManager.Manager.m_XmasMenu;
					
					hasSetupXmas = true;
					
					xmasPromoData = NMenuManager.Manager.m_XmasMenu.dayPromoData;
					xmasPromoData.LoadData();
					
					// Days left is promoDays minus completed days; with, say, 12 and 5 the label
					// reads 7. At 0 the button still shows, and below 0 it is hidden.
					int days = xmasMenu.promoDays - xmasPromoData.NumberDaysCompleted;
					
					if(AGCharacterData.Snowman.IsUnlocked == false && days >= 0)
					{
						NGUITools.SetActive(btn_12DaysOfXmas.gameObject, true);
						xmasMenu.daysRemainingLabelMainMenu.text = (days).ToString();
					}
					else
					{
						NGUITools.SetActive(btn_12DaysOfXmas.gameObject, false);
					}
				}
			}
			else
			{
				NGUITools.SetActive(btn_12DaysOfXmas.gameObject, false);
			}
		}
		
		StartCoroutine(AnimatedShow());

		AchievementData.SendAchievementsToGameCenter();
		
		// The web play button is always hidden on show.
		NGUITools.SetActive(btn_PlayWeb.gameObject, false);
		
		if(SaleManager.IsSaleDay())
		{
			NGUITools.SetActive(StoreAlert.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(StoreAlert.gameObject, false);
		}
		
		if(MissionAlert != null)
		{
			if(PlayerData.ShowingNewMissionTag)
			{
				NGUITools.SetActive(MissionAlert.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(MissionAlert.gameObject, false);
			}
		}
		
		if(DailyTaskAlert != null)
		{
			if(PlayerData.ShowingNewDailyMissionTag)
			{
				NGUITools.SetActive(DailyTaskAlert.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(DailyTaskAlert.gameObject, false);
			}
		}
		
		if(SubtitleSprite != null)
		{
			NGUITools.SetActive(SubtitleSprite.gameObject, false);
		}
		
		// This only hides: the button goes away once the Easter character is unlocked or outside
		// March, and nothing here turns it back on.
		if(!NMenuManager.Manager.GetCostumeMenu().Characters.IsCharacterLocked(GranRunCharacters.CharacterNames.EasterBunny) ||
			DateTime.Now.Month != 3)
		{
			btn_EasterPromo.gameObject.SetActive(false);
		}
		
		// The resource promo button shows only after the promo has been displayed once and while
		// it is not completed.
		if(NMenuManager.Manager.GetResourcePackPromoMenu().HasShown()!=false &&
			NMenuManager.Manager.GetResourcePackPromoMenu().HasCompleted()==false)
		{
			btn_ResourcePromo.gameObject.SetActive(true);
		}	
		else
		{
			btn_ResourcePromo.gameObject.SetActive(false);
		}

		UpdateCollectableCostumeButton();
		
		TryDisplayWhatsNewPopup();
		
		// A slot that is already ready goes through OnVideoLoaded for the daily check. Otherwise
		// the button stays hidden until the load callback arrives.
		if( m_VideoSlot.IsReady )
		{
			OnVideoLoaded();
		}
		else
		{
			btn_GemVideo.gameObject.SetActive(false);
		}
		
		
		// xmasPromoData is only set by the one-time setup above, so this refresh of the highlight
		// and button runs on every later show. It tests the handler component's enabled flag, not
		// whether the object is active.
		if(xmasPromoData != null 
			&& xmasButtonHighlight != null 
			&& btn_12DaysOfXmas != null
			&& btn_12DaysOfXmas.enabled == true)
		{
			xmasPromoData.LoadData();
			xmasButtonHighlight.SetActive(xmasPromoData.CheckNumberOfDaysCompleted()); 
			btn_12DaysOfXmas.gameObject.SetActive(!AGCharacterData.Snowman.IsUnlocked &&
				NMenuManager.Manager.m_XmasMenu.promoDays - xmasPromoData.NumberDaysCompleted >= 0);
		}		
		
		if(showInterstitial == true)
		{
			TryShowInterstitial();
		}
		
		if(showCrossPlatformPromo == true && GameData.IsInTutorial == false)
		{
			CheckForCharacterPromo();
		}

		// This final relayout picks up every visibility change made above.
		UpdateIconButtonPositions();
		
		}
	
	public override void Hide()
	{
		base.Hide();
		
		// Stops any pending auto-shown interstitial or video so none appears after leaving the
		// menu.
		AVInterstitialManager.Instance.CancelAutoShowInterstitial( false );
		
		m_VideoSlot.CancelAutoShow();
	}
	
	private bool _movingButtons = false;
	
	IEnumerator MoveBottomButtons(Vector3 pos)
	{
		// Calls made while a move is still in progress are dropped, not queued.
		if(_movingButtons == true)
		{
			yield break;
		}
		else
		{
			_movingButtons = true;
		}
		
		AVUtility.TweenPositionEaseInOut( ButtonsParent, TWEEN_POSITION_TIME, pos );
		
		yield return new WaitForSeconds( TWEEN_POSITION_TIME );
		
		_movingButtons = false;
	}
	
	IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();
		
		// Fades the label in and drops the title to y = -250. The coroutine ends at once and does
		// not wait for the tweens.
		TweenAlpha.Begin(TapToPlayLabel.gameObject, TWEEN_POSITION_TIME, 1f);

		AVUtility.TweenPositionEaseInOut( TitleParentObject, TWEEN_POSITION_TIME, new Vector3(0f, -250f, 0f));
		
		yield break;
	}
	
	IEnumerator AnimatedHide(System.Action finishAction)
	{
		// Taps on the menu buttons do nothing from here until finishAction has run.
		m_Animating = true;
	
		AVAdwhirlManager.Instance.HideAdvert();
		
		TweenAlpha.Begin(TapToPlayLabel.gameObject, TWEEN_POSITION_TIME, 0f);
		
		// Tweens the title and button positions back to the values ResetTransformsForAnimation
		// sets, so the menu leaves in its hidden pose.
		AVUtility.TweenPositionEaseInOut( TitleParentObject, TWEEN_POSITION_TIME, new Vector3(0f, 142f, 0f) );
		AVUtility.TweenPositionEaseInOut( ButtonsParent, TWEEN_POSITION_TIME, new Vector3(0f, 0f, 0f) );
		
		yield return new WaitForSeconds( TWEEN_POSITION_TIME );
		
		// The destination menu, game start or quit runs only after the hide tween time has passed.
		finishAction();
		
		m_Animating =  false;
	}
	
	void ResetTransformsForAnimation()
	{
		// These values match AnimatedHide's end state and are the start point for AnimatedShow.
		TapToPlayLabel.alpha = 0f;
		TitleParentObject.transform.localPosition = new Vector3(0f, 142f, 0f);
		ButtonsParent.transform.localPosition = new Vector3(0f, 0f, 0f);
	}
	
	
	public override void OnBackButtonPressed()
	{		
		// The quit prompt appears only when no dialog is already open and the platform allows
		// quitting; player data is saved before asking.
		if( AVMsgBox.IsShowingDialog() == false && 
			AVApplication.CanQuitToDesktop() == true)
		{
			PlayerData.SaveAll();
			AVMsgBox.Show( "Are You Sure?", "Gran still needs you to help her!" + Environment.NewLine + "Are you sure you want to quit?", AVMsgBoxType.YES_NO, OnQuitDialogResponse );
		}
	}


	#endregion

	public override string ToString ()
	{
		// A fixed label, used when the menu is printed.
		return string.Format ("Main Menu");
	}
	
	void OnEnable()
	{		
		// Creates the ad callback singleton when none exists, because Start subscribes to
		// GalriTraUtils.THIS.
		if(FindObjectOfType<GalriTraUtils>() == null)
		{
			GameObject singletons = new GameObject("Singletons");
			singletons.AddComponent<GalriTraUtils>();
			Instantiate(singletons);
		}
	}

	private void OnQuitDialogResponse( AVMsgBoxResponse response )
	{
		// Quits only on YES and when no hide animation is running; the app closes after the hide
		// animation finishes.
		if( response == AVMsgBoxResponse.YES &&
			m_Animating == false )
		{
			StartCoroutine( AnimatedHide(() => {
				Application.Quit();
			} ));
			
			AudioManager.PlayMenuBack();
		}
	}
}
