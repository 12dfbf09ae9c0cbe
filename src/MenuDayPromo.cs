/*
 * Runs a day-by-day promotion menu. Each qualifying visit stamps one more day, and reaching
 * promoDays stamps (or buying the promo) unlocks and selects a promo costume. Show loads
 * dayPromoData, lays out the panel from the stored day count, and slides it in. CheckForNewDays
 * then stamps any new day, saves, and plays FinalReward once the count reaches promoDays. The
 * purchase path enters through the OnBought event that Start subscribes for the chosen promo, and
 * ends in the same FinalReward. Awake must fill the per-day lists before Start or Show index them,
 * and m_Animating blocks the back button while the panel is moving.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every switch in the class keys off characterPromo to pick one purchase, one character and one
/// PlayerData skin flag.
/// </summary>
public class MenuDayPromo : IMenu
{
	/// <summary>
	/// Must be set before Start, which subscribes to the matching purchase event once, at startup.
	/// </summary>
	public CharacterPromo characterPromo;

    /// <summary>
    /// Number of particles emitted in a single burst for each newly stamped day.
    /// </summary>
    private const int STARBURST_MAX_PARTICLES = 20;
    /// <summary>
    /// A new stamp shrinks from four times its size to 99 over this time; StampNumber plays the
    /// stamp sound at 0.23s, just before it lands.
    /// </summary>
    private const float STAMP_DURATION = 0.25f;
	private const float FADE_OUT_TIME = 0.4f;
	private const float QUICK_FADE_OUT_TIME = 0.05f;

	/// <summary>
	/// Compared with NumberDaysCompleted using &gt;=, so a count above promoDays still counts as
	/// complete.
	/// </summary>
	public int promoDays = 7;

	
	/// <summary>
	/// Source of the completed-day count: loaded on every Show, saved after a new stamp or a
	/// purchase.
	/// </summary>
	public DayPromoData dayPromoData;

	public enum CharacterPromo
	{ 
		Footballer,
		EasterBunny,
		India,
		Xmas,
	}
	
	// Buttons
	public ButtonEventHandler CloseButtonHandler;
	public ButtonEventHandler BuyNowButtonHandler;
	public ButtonEventHandler CostumeButtonHandler;
	
    // Particle Systems
    public ParticleSystem HeartsBurstParticles;
    public ParticleSystem HeartParticles;

	// GameObjects
	public GameObject PanelParentGameObject;
	public GameObject TitleSparkleSprite;
    public GameObject DaysRemainingSparkleSprite;
    public GameObject CharacterObject;

	// Sprites
    public UITexture WhiteScreen;

	/// <summary>
	/// ResetAnimations hides entries 0 and 1 directly, while FinalReward fades every entry.
	/// </summary>
	public GameObject[] DaysRemainingTextPieces;

	// Tags for 'Days Remaining'
	public GameObject[] LabelTags;
	
	// Days
	private List<GameObject> DayStamps = new List<GameObject>();
	/// <summary>
	/// Together with DayStamps these lists are parallel, one entry per DayObjects element in the
	/// same order, so a day index addresses that day's tick, number and sparkle alike.
	/// </summary>
	private List<GameObject> DayLabels = new List<GameObject>();
	private List<GameObject> NumberSparkles = new List<GameObject>();
    public GameObject[] DayObjects;
	
	// UILabels
	public UILabel DaysRemainingLabel;
    public UILabel UnlockedCostumeLabel;
    public UILabel daysRemainingLabelMainMenu;

    /// <summary>
    /// Used as the hidden size for sparkles and unstamped ticks, and as the end size when a sparkle
    /// shrinks.
    /// </summary>
    private Vector3 TinyScale = new Vector3(0.001f, 0.001f, 0.001f);

    /// <summary>
    /// Countdown in seconds; it starts at zero, so the first sparkle pulse fires on the first
    /// Update while showing.
    /// </summary>
    private float m_TimeUntilNextSparkle;
	
	// General
	private bool m_IsShowing;
    /// <summary>
    /// Set by the costume button; the next Show clears it and immediately slides the menu out, pops
    /// it and starts the game.
    /// </summary>
    private bool hasClickedCostumes;

    #region Monobehaviours
    /// <summary>
    /// Each DayObjects entry needs children named Tick, Number and CoinStar; if one is missing,
    /// FindChild returns null and reading gameObject throws.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < DayObjects.Length; i++)
        {
            DayStamps.Add(DayObjects[i].transform.FindChild("Tick").gameObject);
            DayLabels.Add(DayObjects[i].transform.FindChild("Number").gameObject);
            NumberSparkles.Add(DayObjects[i].transform.FindChild("CoinStar").gameObject);
        }
    }
    // Use this for initialization
	void Start ()
	{
        hasClickedCostumes = false;

		// Add Listener to Close Button
		if (CloseButtonHandler != null)
		{
			CloseButtonHandler.onTouchUpInside += OnCloseButtonPressed;
		}

		// Add Listener to Buy Now Button
		if (BuyNowButtonHandler != null)
		{
			BuyNowButtonHandler.onTouchUpInside += OnBuyNowButtonPressed;
		}

		// Add Listener to Costume Button
		if (CostumeButtonHandler != null)
		{
			CostumeButtonHandler.onTouchUpInside += OnCostumeButtonPressed;
		}

		// Disable Number Sparkle Sprites
		for (int i = 0; i < NumberSparkles.Count; i++)
		{ 
            // Sparkles stay hidden until FadeOutStamp turns them on during the reward sequence.
            NumberSparkles[i].SetActive(false);
		}
		
		// Subscribe to Purchase Events
		switch (characterPromo)
		{
			// Only the event for this menu's promo is subscribed, so buying a different promo does
			// not start this menu's reward.
			case CharacterPromo.EasterBunny:
				AVInAppUnity.Easter7DaysPurchase.OnBought += OnBuyNowPurchaseBought;
				break;
				
			case CharacterPromo.Footballer:
				AVInAppUnity.Football7DaysPurchase.OnBought += OnBuyNowPurchaseBought;
				break;
				
			case CharacterPromo.India:
				AVInAppUnity.India7DaysPurchase.OnBought += OnBuyNowPurchaseBought;
				break;
				
			case CharacterPromo.Xmas:
				AVInAppUnity.Xmas12DaysPurchase.OnBought += OnBuyNowPurchaseBought;
				break;
		}

        // On devices where IsIOSDeviceGash is true the heart particles are switched off;
        // FadeOutStamp and LabelTagsFall also take shorter paths there.
        if (AVUtility.IsIOSDeviceGash()) 
        {
            HeartParticles.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Sets the persisted skin flag, then unlocks and selects the character; India maps to Slumboy
    /// and Xmas to Snowman. The costume menu then re-detects the current skin so its selection
    /// matches.
    /// </summary>
    public void UnlockCharacter()
    {
        switch (characterPromo)
        {
            case CharacterPromo.EasterBunny:
                PlayerData.SkinEasterBunnyUnlocked = 1;
                AGCharacterData.GetDataForType(GranRunCharacters.CharacterNames.EasterBunny).UnlockAndSelect();
                break;
            case CharacterPromo.Footballer:
                PlayerData.SkinFootballerUnlocked = 1;
                AGCharacterData.GetDataForType(GranRunCharacters.CharacterNames.Footballer).UnlockAndSelect();
                break;
            case CharacterPromo.India:
                PlayerData.SkinIndiaUnlocked = 1;
                AGCharacterData.GetDataForType(GranRunCharacters.CharacterNames.Slumboy).UnlockAndSelect();
                break;
            case CharacterPromo.Xmas:
                PlayerData.SkinSnowmanUnlocked = 1;
                AGCharacterData.GetDataForType(GranRunCharacters.CharacterNames.Snowman).UnlockAndSelect();
                break;
        }
        NMenuManager.Manager.GetCostumeMenu().DetectCurrentSkinForCharacterSelect();
    }

	/// <summary>
	/// Only starts the store request; the reward arrives later through OnBought and
	/// OnBuyNowPurchaseBought.
	/// </summary>
	private void OnBuyNowButtonPressed(object sender,EventArgs e)
	{
		// Make a Purchase
		switch (characterPromo)
		{
			case CharacterPromo.EasterBunny:
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Easter7DaysPurchase);
				break;
				
			case CharacterPromo.Footballer:
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Football7DaysPurchase);
				break;
				
			case CharacterPromo.India:
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.India7DaysPurchase);
				break;
				
			case CharacterPromo.Xmas:
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Xmas12DaysPurchase);
				break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_IsShowing)
		{
			// Both sparkles spin at 400 degrees per second. Every 1 to 5 random seconds, one of
			// them, chosen with even odds, pulses up and down over one second.
			TitleSparkleSprite.transform.Rotate(0, 0, 400 * Time.deltaTime);
			DaysRemainingSparkleSprite.transform.Rotate(0, 0, 400 * Time.deltaTime);
			
			m_TimeUntilNextSparkle -= Time.deltaTime;
			
			if (m_TimeUntilNextSparkle <= 0)
			{
				m_TimeUntilNextSparkle = UnityEngine.Random.Range(1.0f, 5.0f);				
				StartCoroutine(ScaleUpDownSparkle((UnityEngine.Random.Range(0.0f,1.0f) > 0.5f ? TitleSparkleSprite : DaysRemainingSparkleSprite), 1.0f));
			}
		}
	}
    #endregion

    #region IMenu methods

    /// <summary>
    /// LoadData must come before ResetAnimations, which reads NumberDaysCompleted to lay out stamps
    /// and labels.
    /// </summary>
    public override void Show()
	{
		dayPromoData.LoadData();

		m_IsShowing = true;
		ResetAnimations();
		
		StartCoroutine(AnimatedShow());
		base.Show();

        // Returning after the costume button: the hide coroutine starts in the same frame as
        // AnimatedShow, then pops the menu and starts the game.
        if (hasClickedCostumes)
        {
            hasClickedCostumes = false;
            StartCoroutine(AnimatedHide(delegate { 
                NMenuManager.Manager.PopMenu(true);
                NMenuManager.Manager.PlayGame();
            }));
        }
	}
	
	public override void Hide()
	{
		// Stops Update's sparkle spinning and pulses; coroutines already running are not stopped
		// here.
		m_IsShowing = false;
		base.Hide ();
	}
	
	private void ResetAnimations()
	{
		// Reset the Panel
		PanelParentGameObject.transform.localPosition = new Vector3((NMenuManager.TabXOffscreenOffset), 0f, 0f);
		TitleSparkleSprite.transform.localScale = TinyScale;
        DaysRemainingSparkleSprite.transform.localScale = TinyScale;
		WhiteScreen.alpha = 0f;
		
		// A finished promo jumps straight to the final reward layout with no animation: costume
		// button and label on, all stamps, numbers and sparkles off.
		if (dayPromoData.NumberDaysCompleted >= promoDays)
		{
            UnlockedCostumeLabel.gameObject.SetActive(true);
			CostumeButtonHandler.gameObject.SetActive(true);
			BuyNowButtonHandler.gameObject.SetActive(false);
			
			DaysRemainingLabel.gameObject.SetActive(false);
			LabelTags[0].SetActive(false);
			LabelTags[1].SetActive(false);
			DaysRemainingTextPieces[0].SetActive(false);
			DaysRemainingTextPieces[1].SetActive(false);

			CharacterObject.transform.localPosition = new Vector3(0f, -50f, CharacterObject.transform.localPosition.z);
			CharacterObject.transform.localScale = new Vector3(1200f, 1200f, 1200f);

			for (int i = 0; i < DayStamps.Count; i++)
			{ 
				SetStampActive(i,false);
			}
		}
		else
		{
            UnlockedCostumeLabel.gameObject.SetActive(false);
			CostumeButtonHandler.gameObject.SetActive (false);
			BuyNowButtonHandler.gameObject.SetActive (true);
            for (int i = 0; i < DayStamps.Count; i++)
            {
                // Shows stamps for completed days only. With promoDays 7 and 3 days done, indices
                // 0 to 2 get scale 99, indices 3 to 6 get TinyScale, and the label reads 4.
                if (i > dayPromoData.NumberDaysCompleted - 1)
                {
                    DayStamps[i].transform.localScale = TinyScale;
                }
                else
                {
                    DayStamps[i].transform.localScale = new Vector3(99f, 99f, 99f);
                }
            }
			// Mathf.Max keeps the label at 0 rather than negative if the count ever exceeds
			// promoDays.
			DaysRemainingLabel.text = Mathf.Max(0, (promoDays - dayPromoData.NumberDaysCompleted)).ToString();
			daysRemainingLabelMainMenu.text = DaysRemainingLabel.text;
		}
	}
	
	/// <summary>
	/// Switches one day's tick, number and sparkle together.
	/// </summary>
	private void SetStampActive(int index, bool state)
	{		
		DayStamps[index].SetActive(state);
		DayLabels[index].SetActive(state);
		NumberSparkles[index].SetActive(state);
	}

    #endregion
	
	// DISPLAY ANIMATIONS
	IEnumerator AnimatedShow()
	{ 
		// m_Animating stays true through the slide-in, any new stamp and any reward, so the back
		// button is ignored for the whole sequence.
		m_Animating = true;
		
		AVUtility.TweenPositionEaseInOut(PanelParentGameObject, FADE_OUT_TIME, Vector3.zero);
		yield return new WaitForSeconds(FADE_OUT_TIME);
		
		yield return StartCoroutine(CheckForNewDays());
		
		m_Animating = false;
	}
	
	// HIDE ANIMATIONS
	IEnumerator AnimatedHide(System.Action finishAction)
	{ 
		// Slides the panel back offscreen over FADE_OUT_TIME, then runs finishAction, which pops
		// the menu, starts the game, or both.
		m_Animating = true;
		
		AVUtility.TweenPositionEaseInOut(PanelParentGameObject, FADE_OUT_TIME, new Vector3((NMenuManager.TabXOffscreenOffset),0f,0f));
		yield return new WaitForSeconds(FADE_OUT_TIME);
		
		finishAction();
		
		m_Animating = false;
	}	
	
	// CHECK FOR NEW DAYS
	IEnumerator CheckForNewDays()
	{
		// When CheckNumberOfDaysCompleted reports true, the newest day is stamped: with
		// NumberDaysCompleted 3, index 2 animates. Data is saved only after the stamp animation
		// finishes.
		if (dayPromoData.CheckNumberOfDaysCompleted())
		{
			yield return StartCoroutine(StampNumber(dayPromoData.NumberDaysCompleted - 1));
			dayPromoData.SaveData();
			
			// REWARD?
			if (dayPromoData.NumberDaysCompleted >= promoDays)
			{
				yield return StartCoroutine(FinalReward());
			}	
		}
	}

	private void OnBuyNowPurchaseBought()
	{
		// Runs when the subscribed promo purchase reports it was bought.
		StartCoroutine(PerformPurchaseAnimation());
	}

	IEnumerator PerformPurchaseAnimation()
	{
		// Wait a second
		yield return new WaitForSeconds(1.0f);

		// Holds the reward until any message box is closed, so the animation plays in view.
		while (AVMsgBox.IsShowingDialog())
		{
			// Wait to display completion
			yield return new WaitForEndOfFrame();
		}

		// Purchase Has been completed
		dayPromoData.PurchaseMade();
		// The purchase state is stored before the reward animation starts.
		dayPromoData.SaveData();

		yield return StartCoroutine(FinalReward());
	}

    private void OnCostumeButtonPressed(object sender, EventArgs e)
    {
        hasClickedCostumes = true;
        // The costume this promo unlocked, as in UnlockCharacter.
        GranRunCharacters.CharacterNames promoCharacter = GranRunCharacters.CharacterNames.Snowman;
        switch (characterPromo)
        {
            case CharacterPromo.EasterBunny:
                promoCharacter = GranRunCharacters.CharacterNames.EasterBunny;
                break;
            case CharacterPromo.Footballer:
                promoCharacter = GranRunCharacters.CharacterNames.Footballer;
                break;
            case CharacterPromo.India:
                promoCharacter = GranRunCharacters.CharacterNames.Slumboy;
                break;
        }
        // Selects the costume, slides the menu out and starts the game. hasClickedCostumes makes
        // the next Show close the menu at once.
        AGCharacterData.GetDataForType(promoCharacter).SetAsSelected();

        StartCoroutine(AnimatedHide(delegate
        {
            NMenuManager.Manager.PlayGame();
        }));
    }
	
	private void OnCloseButtonPressed(object sender,EventArgs e)
	{
        OnBackButtonPressed();
	}

    public override void OnBackButtonPressed()
    {
        // Ignored while m_Animating is true, so no hide begins during a show, a stamp, a reward or
        // another hide.
        if (m_Animating == false)
        {
            StartCoroutine(AnimatedHide(delegate
            {
                NMenuManager.Manager.PopMenu(true);
            }));
        }
    }

	#region Stamping Functions		
	// STAMP NUMBER
	IEnumerator StampNumber(int day)
	{
		// A day index at or past the number of stamp objects does nothing; with seven stamps, day
		// 7 is skipped.
		if (day < DayStamps.Count)
		{
			// The stamp becomes transparent at 4x (396), then shrinks to 99 while fading in over
			// STAMP_DURATION.
			TweenAlpha.Begin(DayStamps[day], 0.0f, 0.0f);
			DayStamps[day].transform.localScale = new Vector3(99f * 4f, 99f * 4f, 99f * 4f);
            TweenScale.Begin(DayStamps[day], STAMP_DURATION, new Vector3(99f, 99f, 99f)).method = UITweener.Method.EaseIn;
			TweenAlpha.Begin(DayStamps[day], STAMP_DURATION, 1.0f);
			yield return new WaitForSeconds(0.23f);

			AudioManager.Manager.PlaySound(AudioManager.Manager.Stamp);

			// Shake the panel
			yield return StartCoroutine(ShakeBoard());

			// Sort out the Paint Text
			DaysRemainingLabel.text = (promoDays - (day + 1)).ToString();
			// Shows the days left after this stamp: with promoDays 7 and day index 2 it reads 4,
			// and the main menu label copies it.
			daysRemainingLabelMainMenu.text = DaysRemainingLabel.text;
			
			// Fire Particles
			FireNewDayParticles();
		}
	}
	
	// FIRE PARTICLES
	private void FireNewDayParticles()
	{
        HeartsBurstParticles.Emit(STARBURST_MAX_PARTICLES);
		AudioManager.Manager.PlaySound(AudioManager.Manager.Sparkle);
	}
	
    /// <summary>
    /// Squeezes the panel to 97.5%, restores it, dips it to 99%, then restores it over 0.2s. The
    /// last tween is not awaited, so StampNumber carries on while it finishes.
    /// </summary>
    IEnumerator ShakeBoard()
    {
		// Quick Tweens
		TweenScale.Begin(PanelParentGameObject, QUICK_FADE_OUT_TIME, new Vector3(0.975f, 0.975f, 1f));
		yield return new WaitForSeconds(QUICK_FADE_OUT_TIME);
		TweenScale.Begin(PanelParentGameObject, 0.1f, Vector3.one);
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin(PanelParentGameObject, 0.1f, new Vector3(0.99f, 0.99f, 1f));
		yield return new WaitForSeconds(0.1f);
		TweenScale.Begin(PanelParentGameObject, 0.2f, Vector3.one);
    }
	#endregion    
	
	IEnumerator ScaleUpDownSparkle(GameObject sparkleSprite, float time)
	{
        // Grows the sparkle to 52 by 63 over half the time, then shrinks it back to TinyScale;
        // with time 1.0 each half takes 0.5s.
        TweenScale tweenScale = TweenScale.Begin(sparkleSprite, (time / 2), new Vector3(52f, 63f, 1f));
		tweenScale.method = UITweener.Method.EaseInOut;

		yield return new WaitForSeconds((time / 2));
		tweenScale = TweenScale.Begin(sparkleSprite, (time / 2), TinyScale);
		tweenScale.method = UITweener.Method.EaseInOut;
	}
	
	#region Final Reward 
	
	// FINAL REWARD ANIMATION
	IEnumerator FinalReward()
	{
		// Fade Out Buy Now
		TweenAlpha.Begin(BuyNowButtonHandler.gameObject, FADE_OUT_TIME, 0.0f);
		// Order: Buy Now fades, the tags fall, the day numbers fade in sequence, the days text
		// fades, and the character moves and grows. The label and costume button then fade up, and
		// UnlockCharacter runs last.
		yield return new WaitForSeconds(FADE_OUT_TIME);
		// End Fade Out Buy Now
		BuyNowButtonHandler.gameObject.SetActive(false);
		
		// Fade Out Individual & Label Stamps, 8 Sequentially
		StartCoroutine(LabelTagsFall());
		
		// LabelTagsFall runs alongside the rest of the sequence and is not awaited.
		yield return new WaitForSeconds(FADE_OUT_TIME);
		// End Fade Out Individual & Label Stamps
		for (int i = DayLabels.Count - 1; i >= 3;)
		{
			// Fades are started 0.05s apart; with seven days the order is 6, 5, 4, 3, then 1, 2,
			// then 2, 1, 0.
			StartCoroutine(FadeOutStamp(i));
			yield return new WaitForSeconds(QUICK_FADE_OUT_TIME);
			--i;
		}
		for (int index = 1; index < 3; )
		{
			StartCoroutine(FadeOutStamp(index));
			yield return new WaitForSeconds(QUICK_FADE_OUT_TIME);
			++index;
		}
		for (int index = 2; index >= 0; )
		{
			StartCoroutine(FadeOutStamp(index));
			yield return new WaitForSeconds(QUICK_FADE_OUT_TIME);
			--index;
		}
		
		// Fade Out 'Days Remaining'
        for (int i = 0; i < DaysRemainingTextPieces.Length; i++)
        {
            TweenAlpha.Begin(DaysRemainingTextPieces[i], FADE_OUT_TIME, 0f);
        }

		TweenAlpha.Begin(DaysRemainingLabel.gameObject, FADE_OUT_TIME, 0f);
		yield return new WaitForSeconds(FADE_OUT_TIME);
		
		// Character Scales up to center-right
		TweenPosition characterTween = TweenPosition.Begin(CharacterObject, FADE_OUT_TIME, new Vector3(0f, -50f, CharacterObject.transform.localPosition.z));
		// Same position and 1200 scale that ResetAnimations sets directly for an already finished
		// promo, so both paths end in one layout.
		characterTween.method = UITweener.Method.EaseInOut;

		TweenScale.Begin(CharacterObject, FADE_OUT_TIME, new Vector3(1200f, 1200f, 1200f));
		yield return new WaitForSeconds((FADE_OUT_TIME * 1.5f));
		
		// Well Done Costume Unlocked Label & Costume Button - Fade Up
        UnlockedCostumeLabel.gameObject.SetActive(true);
        // Alpha is zeroed first so the fade starts from fully transparent.
        UnlockedCostumeLabel.alpha = 0.0f;
        TweenAlpha.Begin(UnlockedCostumeLabel.gameObject, FADE_OUT_TIME * 0.5f, 1.0f);

        CostumeButtonHandler.gameObject.SetActive(true);
		// A zero-length tween snaps the button transparent before it fades to full alpha over
		// 0.2s.
		TweenAlpha.Begin(CostumeButtonHandler.gameObject, FADE_OUT_TIME * 0.0f, 0.0f);
		TweenAlpha.Begin(CostumeButtonHandler.gameObject, FADE_OUT_TIME * 0.5f, 1.0f);
		UnlockCharacter();
	}
    #endregion
	
	// ANIMATION METHOD - STAMP FADE OUT
	IEnumerator FadeOutStamp(int index)
	{
        // Scales are read before any tween changes them. Outside IsIOSDeviceGash devices, the
        // sparkle pops to 1.5x and the tick fades, shrinks to 74.25 (75% of 99), then grows to
        // 148.5 (150%). On those devices the tick is simply switched off.
        Vector3 originalLabelScale = DayLabels[index].transform.localScale;
        Vector3 originalStickerScale = NumberSparkles[index].transform.localScale;

        if (!(AVUtility.IsIOSDeviceGash()))
        {
            NumberSparkles[index].SetActive(true);
            NumberSparkles[index].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            TweenScale.Begin(NumberSparkles[index], 0.6f, originalStickerScale * 1.5f);

            TweenAlpha.Begin(DayStamps[index], FADE_OUT_TIME, 0f);
            TweenScale.Begin(DayStamps[index], QUICK_FADE_OUT_TIME, new Vector3(74.25f, 74.25f, 74.25f)).method = UITweener.Method.EaseInOut;
        }
        else
        {
            DayStamps[index].SetActive(false);
        }
        TweenAlpha.Begin(DayLabels[index], FADE_OUT_TIME, 0f);
        // The number fades out while shrinking to 75%, then expands to 150% of its captured size.
        TweenScale.Begin(DayLabels[index], QUICK_FADE_OUT_TIME, originalLabelScale * 0.75f).method = UITweener.Method.EaseInOut;

		yield return new WaitForSeconds(QUICK_FADE_OUT_TIME);

        TweenScale.Begin(DayLabels[index], 0.35f, originalLabelScale * 1.5f).method = UITweener.Method.EaseInOut;

        if (!(AVUtility.IsIOSDeviceGash()))
        {
            TweenScale.Begin(DayStamps[index], 0.35f, new Vector3(148.5f, 148.5f, 148.5f)).method = UITweener.Method.EaseInOut;
            yield return new WaitForSeconds(FADE_OUT_TIME);
            TweenAlpha.Begin(NumberSparkles[index], 0.6f, 0.0f).method = UITweener.Method.EaseInOut;
        }
	}

	// ANIMATION METHOD - LABEL TAGS FALL
	IEnumerator LabelTagsFall()
	{
        // On those devices the tags are just hidden, with no fall animation.
        if (AVUtility.IsIOSDeviceGash())
        {
            LabelTags[0].SetActive(false);
            LabelTags[1].SetActive(false);
            yield break;
        }
		// Each frame the offset moves by velocity times deltaTime, and velocity gains -1750 per
		// second squared downward. The first tag starts at 200 right and 150 up, so it peaks after
		// about 0.086s.
		Vector3 firstTagOffset = Vector3.one;
		Vector3 secondTagOffset = Vector3.one;
		
		Vector3 secondTagVelocity = new Vector3(150f, 250f, 0f);
		Vector3 firstTagVelocity = new Vector3(200f, 150f, 0f);
		
		Vector3 increaseInGravity = new Vector3(0f, -1750f, 0f);
		
		Vector3[] startPositions = new Vector3[2]{LabelTags[0].transform.localPosition, LabelTags[1].transform.localPosition};
		
		// Label 01
		while (firstTagOffset.y > -1000f)
		{
			// Tag 01
			firstTagOffset += firstTagVelocity * Time.deltaTime;
			firstTagVelocity += increaseInGravity * Time.deltaTime;
			
			// Tag 02
			secondTagOffset += secondTagVelocity * Time.deltaTime;
			secondTagVelocity += increaseInGravity * Time.deltaTime;

			LabelTags[0].transform.localPosition = startPositions[0] + firstTagOffset;
			LabelTags[1].transform.localPosition = startPositions[1] + secondTagOffset;
			
			yield return new WaitForEndOfFrame();
		}
	}

    public override string ToString()
    {
        return string.Format("Day Promo Menu");
    }
}
