/*
 * MenuStore.cs
 * 
 * The store menu contains various buttons to go to
 * and things to buy.
 * This script handles the UI and purchases associated
 * with everything on the store menu.
 */

using UnityEngine;
using System.Collections;
using TorriRo;

/// <summary>
/// Runs the store menu. Start finds each StoreProduct's widgets and subscribes a click handler to
/// each row. Show refreshes every row's price, level and description from PlayerData, then slides
/// the two panel groups in. Coin purchase handlers spend through NMenuManager, raise a PlayerData
/// counter, save, and redraw the affected row. Navigation handlers share the m_Animating flag with
/// AnimatedShow and AnimatedHide, so a tap during a slide is ignored; once the hide finishes, they
/// open the next menu in the hide callback. StoreProduct wraps one row's widgets, and its
/// FindChildren must run before any of its other methods.
/// </summary>
public class MenuStore : IMenu
{
	#region Fields

	/// <summary>
	/// Navigation buttons whose onTouchUpInside events Start subscribes to. All four must be
	/// assigned before Start runs, because each is dereferenced there without a check.
	/// </summary>
	public ButtonEventHandler BackButton;
	public ButtonEventHandler FreeCoinsButton;
	public ButtonEventHandler MoreCoinsButton;
	public ButtonEventHandler MoreGamesButton;
	/// <summary>
	/// Badge that Show turns on only when SaleManager reports a sale day, and off otherwise.
	/// </summary>
	public UISprite StoreAlert;
	/// <summary>
	/// Holds the UIDraggablePanel and UIPanel components that ScrollToPosition reads and moves.
	/// </summary>
	public GameObject ScrollPanel;
	/// <summary>
	/// ButtonParentObject and ScrollAnimatorParent are the two transforms that AnimatedShow and
	/// AnimatedHide tween, in opposite order.
	/// </summary>
	public GameObject ButtonParentObject;
	public UITable ScrollTable;
	public GameObject ScrollAnimatorParent;

	/// <summary>
	/// Counts Show calls; on the fifth call it resets to zero and the free-video prompt appears, so
	/// the prompt comes every fifth opening. The count is kept only in memory on this component.
	/// </summary>
	private int m_TimesOpened;

	/// <summary>
	/// Real-money product; its price label text comes from AVInAppUnity instead of a coin price
	/// table.
	/// </summary>
	public StoreProduct DoubleCoinsProduct;

	/// <summary>
	/// Levelled upgrades. Each has a PlayerData level that indexes a price table and drives the
	/// level bar through SetLevel.
	/// </summary>
	public StoreProduct SlowTimeProduct;
	public StoreProduct SprintProduct;
	public StoreProduct InvincibilityProduct;
	public StoreProduct CoinMultiplierProduct;
	public StoreProduct MagnetProduct;
	public StoreProduct MultiCoinProduct;

	/// <summary>
	/// Coin-bought consumables and one-time unlocks. Once a Perma product is owned, its consumable
	/// counterpart shows UNLIMITED and its buy handler does nothing.
	/// </summary>
	public StoreProduct DoubleJumpProduct;
	public StoreProduct ResurrectionProduct;
	public StoreProduct SuperResurrectionProduct;
	public StoreProduct BoostProduct;
	public StoreProduct SuperBoostProduct;
	public StoreProduct PermaDoubleJumpProduct;
	public StoreProduct PermaBoostProduct;
	public StoreProduct PermaSuperBoostProduct;
	/// <summary>
	/// Both mystery box rows charge coins and then open the mystery box menu; the More row sets
	/// boughtAmount to 10 first.
	/// </summary>
	public StoreProduct MysteryBoxProduct;
	public StoreProduct MysteryBoxProductMore;
	/// <summary>
	/// Button that hides the store and then opens the costume panel.
	/// </summary>
	public ButtonEventHandler CostumesButtonHandler;

	#endregion Fields

	#region Methods

	void Awake()
	{
		
	}

	/// <summary>
	/// FindChildren must run on each product before its OnClickHandler is read, because
	/// FindChildren is what fills OnClickHandler from ParentObject. Start runs once per component,
	/// so each handler is subscribed once, even though Show runs on every opening.
	/// </summary>
	void Start()
	{
		// These two buttons are reached through GetComponent on their own GameObject, while
		// FreeCoins and MoreGames use the field reference directly.
		BackButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
		MoreCoinsButton.GetComponent<ButtonEventHandler>().onTouchUpInside += MoreCoinsButtonOnClick;
		FreeCoinsButton.onTouchUpInside += FreeCoinsButtonOnClick;
		MoreGamesButton.onTouchUpInside += OnMoreGamesClick;
		DoubleCoinsProduct.FindChildren();
		DoubleCoinsProduct.OnClickHandler.onTouchUpInside += DoubleCoinsButtonOnClick;

		SlowTimeProduct.FindChildren();
		SlowTimeProduct.OnClickHandler.onTouchUpInside += SlowTimeButtonOnClick;
		SprintProduct.FindChildren();
		SprintProduct.OnClickHandler.onTouchUpInside += SprintButtonOnClick;
		InvincibilityProduct.FindChildren();
		InvincibilityProduct.OnClickHandler.onTouchUpInside += InvincibilityButtonOnClick;
		CoinMultiplierProduct.FindChildren();
		CoinMultiplierProduct.OnClickHandler.onTouchUpInside += CoinMultiplierButtonOnClick;
		MagnetProduct.FindChildren();
		MagnetProduct.OnClickHandler.onTouchUpInside += MagnetButtonOnClick;
		MultiCoinProduct.FindChildren();
		MultiCoinProduct.OnClickHandler.onTouchUpInside += MultiCoinsButtonOnClick;

		DoubleJumpProduct.FindChildren();
		DoubleJumpProduct.OnClickHandler.onTouchUpInside += DoubleJumpButtonOnClick;
		ResurrectionProduct.FindChildren();
		ResurrectionProduct.OnClickHandler.onTouchUpInside += ResurrectionButtonOnClick;
		SuperResurrectionProduct.FindChildren();
		SuperResurrectionProduct.OnClickHandler.onTouchUpInside += SuperResurrectionButtonOnClick;
		BoostProduct.FindChildren();
		BoostProduct.OnClickHandler.onTouchUpInside += BoostButtonOnClick;
		SuperBoostProduct.FindChildren();
		SuperBoostProduct.OnClickHandler.onTouchUpInside += SuperBoostButtonOnClick;
		PermaDoubleJumpProduct.FindChildren();
		PermaDoubleJumpProduct.OnClickHandler.onTouchUpInside += PermaDoubleJumpButtonOnClick;
		PermaBoostProduct.FindChildren();
		PermaBoostProduct.OnClickHandler.onTouchUpInside += PermaBoostButtonOnClick;
		PermaSuperBoostProduct.FindChildren();
		PermaSuperBoostProduct.OnClickHandler.onTouchUpInside += PermaSuperBoostButtonOnClick;
		MysteryBoxProduct.FindChildren();
		MysteryBoxProduct.OnClickHandler.onTouchUpInside += MysteryBoxButtonOnClick;
		MysteryBoxProductMore.FindChildren();
		MysteryBoxProductMore.OnClickHandler.onTouchUpInside += MysteryBoxMoreButtonOnClick;
		CostumesButtonHandler.onTouchUpInside += this.OnCostumesButtonPress;

		// These two rows get fixed description text once, here; the upgrade rows have theirs
		// rewritten by the Update methods on every Show.
		DoubleJumpProduct.DescriptionLabel.text = "Swipe up while jumping for an" + System.Environment.NewLine + "extra jump in mid-air";
		ResurrectionProduct.DescriptionLabel.text = "Lasts for 30 seconds." + System.Environment.NewLine + "Tap icon/double tap to activate.";
	}

	/// <summary>
	/// Opens an external link right away, with no hide animation and no m_Animating check. Show
	/// sets this button inactive every time.
	/// </summary>
	void OnMoreGamesClick(object sender, System.EventArgs e)
	{
		MenuWebBranding.OpenBox10Link();
	}

	/// <summary>
	/// Ignored while a show or hide is running. Otherwise it slides the menu out, and only when the
	/// hide ends does it open the costume panel and log the event.
	/// </summary>
	void OnCostumesButtonPress(object sender, System.EventArgs e)
	{
		if (!m_Animating)
		{
			AudioManager.PlayMenuForward();
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayCostumePanel();
				Flurry.TrackEvent("OpenCostumes", "Store", "Location");
			}));
		}
	}

	/// <summary>
	/// Order matters: base.Show runs first, then the rows are refreshed from saved data,
	/// achievements are checked, and the show animation starts before the optional dialogs are
	/// raised.
	/// </summary>
	public override void Show()
	{
		base.Show();

		if (GameData.IsInTutorial) //don't show an advert in the tutorial
		{
			AVAdwhirlManager.Instance.HideAdvert();
		}

		UpdateSlowTimeProduct();
		UpdateSprintProduct();
		UpdateInvincibilityProduct();
		UpdateCoinMultiplierProduct();
		UpdateMagnetProduct();
		UpdateMultiCoinsProduct();

		UpdateConsumables();

		UpdateDoubleCoinsProduct();
		// Hides the advert whether or not the tutorial is running.
		AVAdwhirlManager.Instance.HideAdvert();
		CheckForStoreBasedAchievements();
		StartCoroutine(AnimatedShow());

		// For example, counts 1 to 4 do nothing and count 5 resets to 0 and prompts. On YES the
		// video is played and FreeCoinsButtonOnClick also runs. That handler does nothing if the
		// show animation is still in progress when YES is tapped.
		m_TimesOpened++;
		if (m_TimesOpened >= 5)
		{
			m_TimesOpened = 0;
			AVMsgBox.Show(
				"Free Coins?",
				"Watch a video to get a FREE prize",
            AVMsgBoxType.YES_NO,
            (response) =>
            {
                if (response == AVMsgBoxResponse.YES)
                {
                    Flurry.TrackEvent("OpenGetJar", "Popup", "Location");
                    NMenuManager.Manager.GetOfferWall().DisplayVideo();
                    FreeCoinsButtonOnClick(null, null);
                }
            });
		}

		// Sale badge visibility is recomputed on each Show, so it follows the current day rather
		// than the day the store was first opened.
		if (SaleManager.IsSaleDay())
		{
			NGUITools.SetActive(StoreAlert.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(StoreAlert.gameObject, false);
		}

		// The more-games button is hidden on every Show.
		NGUITools.SetActive(MoreGamesButton.gameObject, false);

		// The pro pack prompt appears at most once. hasShownPro is set and saved before the dialog
		// opens, so a NO answer or quitting mid-dialog still keeps it from returning.
		// PlayerPrefs.GetInt returns 0 for a missing key, so a missing hasShownPro counts as not
		// yet shown.
		if (PlayerPrefs.GetInt("hasShownPro") == 0 && PlayerPrefs.GetInt("somegreatkey", 0) == 1 && PlayerPrefs.GetInt("somegreatkey_pro") == 0 && GameConstants.hasCompletedMeters)
		{
			PlayerPrefs.SetInt("hasShownPro", 1);
			PlayerPrefs.Save();

			AVMsgBox.Show(
				"Get Pro Pack!",
				"Would you like to get the pro resource pack?",
				AVMsgBoxType.YES_NO,
				response =>
				{
					if (response == AVMsgBoxResponse.YES)
					{
						NMenuManager.Manager.DisplayMoreCoinsMenu();
					}
				});
		}
	}

	/// <summary>
	/// Converts a position to a vertical drag amount with a fixed per-unit factor; for example,
	/// position 1000 gives a drag amount of 0.2752546. The panel's local position is then
	/// overwritten directly.
	/// </summary>
	public void ScrollToPosition(int position)
	{
		UIDraggablePanel draggable = ScrollPanel.GetComponent<UIDraggablePanel>();
		draggable.SetDragAmount(0, 0.0002752546f * position, true);
		// Runs after SetDragAmount, so this assignment decides the panel's final local position: x
		// is fixed at -160, and y is the negative of the clip range's y.
		ScrollPanel.transform.localPosition = new Vector3(-160, -ScrollPanel.GetComponent<UIPanel>().clipRange.y, 0);
	}

	/// <summary>
	/// Holds m_Animating for the whole run. Both parents are reset off-screen, and the scroll area
	/// slides in. The buttons follow one sixth of the tween later (0.4/6 ≈ 0.067 s). A further 0.4
	/// s wait means the flag clears only after the second tween ends, about 0.467 s in total.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		m_Animating = true;
		ResetTransformsForAnimation();
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, 0.4f, Vector3.zero);

		yield return new WaitForSeconds(0.4f / 6);
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, Vector3.zero);

		yield return new WaitForSeconds(0.4f);

		m_Animating = false;
	}

	/// <summary>
	/// These start positions match AnimatedHide's end positions (buttons 240 units down, scroll
	/// area at TabXOffscreenOffset), so show and hide mirror each other.
	/// </summary>
	void ResetTransformsForAnimation()
	{
		ButtonParentObject.transform.localPosition = new Vector3(0, -240, 0);
		ScrollAnimatorParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
	}

	/// <summary>
	/// The reverse of AnimatedShow: the buttons leave first and the scroll area leaves a sixth of
	/// the tween later. After another 0.4 s the caller's finishAction opens the next menu,
	/// achievements are checked, and m_Animating is cleared. finishAction is invoked without a
	/// check, so it must not be null.
	/// </summary>
	IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, -240, 0));

		yield return new WaitForSeconds(0.4f / 6);
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, 0.4f,
										 new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));

		yield return new WaitForSeconds(0.4f);
		finishAction();
		CheckForStoreBasedAchievements();
		m_Animating = false;
	}

	/// <summary>
	/// A secured int "dblCoins" equal to 1 means the product is owned, and the label shows
	/// "Bought". Otherwise the label shows the store-supplied price, and it is left unchanged while
	/// that price is null or empty. PriceLabel is checked because FindChildren leaves it unset when
	/// no child of that name exists.
	/// </summary>
	public void UpdateDoubleCoinsProduct()
	{
		bool dblCoins = PlayerData.GetIntSecure("dblCoins") == 1;
		if (dblCoins)
		{
			if (DoubleCoinsProduct.PriceLabel != null)
			{
				DoubleCoinsProduct.PriceLabel.text = "Bought";
			}
		}
		else
		{
			if (DoubleCoinsProduct.PriceLabel != null && !string.IsNullOrEmpty(AVInAppUnity.DoubleCoinsPurchase.Price))
			{
				DoubleCoinsProduct.PriceLabel.text = AVInAppUnity.DoubleCoinsPurchase.Price;
			}
		}
	}

	/// <summary>
	/// The six upgrade Update methods share one pattern. Each copies the PlayerData level into
	/// GameData, prices the row from a level-indexed table, writes unlock text at level 0 or effect
	/// text for the current level, and then calls SetLevel. Every table read here needs an entry at
	/// index UpgradeMaxLevel, because a fully upgraded row still reads it.
	/// </summary>
	void UpdateSlowTimeProduct()
	{
		GameData.TimeSlowlevel = PlayerData.TimeSlow;
		int level = PlayerData.TimeSlow;
		// SetPrice runs before SetLevel. At max level, SetLevel's own SetPrice(0) comes last and
		// deactivates the price label and coin icon.
		SlowTimeProduct.SetPrice(PlayerData.TimeSlowPrices[level]);
		if (level == 0)
		{
			SlowTimeProduct.DescriptionLabel.text = "Unlock the Time Slow powerup." + System.Environment.NewLine +
													"Slows time when picked up.";
		}
		else
		{
			// The int cast truncates the length; for example, a length of 7.9 is shown as "7
			// seconds".
			SlowTimeProduct.DescriptionLabel.text = "Slows time when picked up." + System.Environment.NewLine +
													"Slows time for " + ((int) PlayerData.TimeSlowLengths[level]) +
													" seconds.";
		}
		SlowTimeProduct.SetLevel(level);
	}

	void UpdateSprintProduct()
	{
		GameData.SprintLevel = PlayerData.Sprint;
		int level = PlayerData.Sprint;
		SprintProduct.SetPrice(PlayerData.SprintPrices[level]);
		if (level == 0)
		{
			SprintProduct.DescriptionLabel.text = "Unlock the Sprint pickup." + System.Environment.NewLine +
												  "Be invincible and move quickly.";
		}
		else
		{
			// The distance is concatenated with its default ToString formatting, unlike the "N0"
			// formatting used for prices.
			SprintProduct.DescriptionLabel.text = "Sprint on pickup." + System.Environment.NewLine + "Lasts for " +
												  PlayerData.SprintDistances[level] + " meters.";
		}
		SprintProduct.SetLevel(level);
	}

	void UpdateInvincibilityProduct()
	{
		GameData.InvincibilityLevel = PlayerData.Invincibility;
		int level = PlayerData.Invincibility;
		InvincibilityProduct.SetPrice(PlayerData.InvincibilityPrices[level]);
		if (level == 0)
		{
			InvincibilityProduct.DescriptionLabel.text = "Unlock the Invincibility pickup." + System.Environment.NewLine +
			                                             "Bypass any obstacle while in use.";
		}
		else
		{
			InvincibilityProduct.DescriptionLabel.text = "Become invincible on pickup." + System.Environment.NewLine +
			                                             "Lasts for " +
			                                             PlayerData.InvincibilityDistances[level] + " meters.";
		}
		InvincibilityProduct.SetLevel(level);
	}

	void UpdateCoinMultiplierProduct()
	{
		GameData.CoinMultiplierLevel = PlayerData.CoinMultiplier;
		int level = PlayerData.CoinMultiplier;
		CoinMultiplierProduct.SetPrice(PlayerData.CoinMultiplierPrices[level]);
		if (level == 0)
		{
			CoinMultiplierProduct.DescriptionLabel.text = "Unlock the Coin Multiplier pickup." + System.Environment.NewLine +
			                                              "Multiplies current coins when used.";
		}
		else
		{
			// The amount is treated as a fraction of 100%; for example, 1.5 gives
			// RoundToInt(150f), so the label reads "Multiplies by 150%.".
			CoinMultiplierProduct.DescriptionLabel.text = "Multiply coins on pickup." + System.Environment.NewLine +
			                                              "Multiplies by " +
			                                              (Mathf.RoundToInt(PlayerData.CoinMultiplierAmounts[level] * 100f))
			                                              + "%.";
		}
		CoinMultiplierProduct.SetLevel(level);
	}

	void UpdateMagnetProduct()
	{
		GameData.MagnetLevel = PlayerData.Magnet;
		int level = PlayerData.Magnet;
		MagnetProduct.SetPrice(PlayerData.MagnetPrices[level]);
		if (level == 0)
		{
			MagnetProduct.DescriptionLabel.text = "Unlock the Magnet powerup." + System.Environment.NewLine +
												  "Draws coins towards you.";
		}
		else
		{
			MagnetProduct.DescriptionLabel.text = "Draws coins to you when picked up." + System.Environment.NewLine +
												  "Active for " + ((int) PlayerData.MagnetLengths[level]) + " seconds.";
		}
		MagnetProduct.SetLevel(level);
	}

	/// <summary>
	/// The description comes from the hard-coded switch below instead of a table. For example,
	/// level 3 reads "triple value coins after 2,000m". A level outside 0 to 10 leaves the previous
	/// text in place.
	/// </summary>
	void UpdateMultiCoinsProduct()
	{
		GameData.TripleValueLevel = PlayerData.TripleValue;
		int level = PlayerData.TripleValue;

		MultiCoinProduct.SetPrice(PlayerData.TripleValuePrices[level]);
		switch (level)
		{
			case 0:
				MultiCoinProduct.DescriptionLabel.text = "Adds double value coins\n" +
														 "after 2,000m.";
				break;
			case 1:
				MultiCoinProduct.DescriptionLabel.text = "Adds double value coins\n" +
														 "after 2,000m.";
				break;
			case 2:
				MultiCoinProduct.DescriptionLabel.text = "Adds double value coins\n" +
														 "after 1,500m.";
				break;
			case 3:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 2,000m.";
				break;
			case 4:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 1,500m.";
				break;
			case 5:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 1,000m.";
				break;
			case 6:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 750m.";
				break;
			case 7:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 500m.";
				break;
			case 8:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 1,000m.";
				break;
			case 9:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 1,000m.";
				break;
			case 10:
				MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\n" +
														 "after 1,000m.";
				break;
		}
		MultiCoinProduct.SetLevel(level);
	}

	/// <summary>
	/// Quantities use "N0", so 1234 appears as "1,234" in a culture whose group separator is a
	/// comma. A Perma flag equal to 1 replaces the count with UNLIMITED. AdjustCoinIcon runs again
	/// on each listed row because price text widths may have changed.
	/// </summary>
	void UpdateConsumables()
	{
		DoubleJumpProduct.QuantityLabel.text = "QUANTITY: " + (PlayerData.PermaDoubleJump != 1 ? PlayerData.DoubleJump.ToString("N0") : "UNLIMITED");
		ResurrectionProduct.QuantityLabel.text = "QUANTITY: " + PlayerData.Resurrection.ToString("N0");
		SuperResurrectionProduct.QuantityLabel.text = "QUANTITY: " + PlayerData.SuperResurrection.ToString("N0");
		BoostProduct.QuantityLabel.text = "QUANTITY: " + (PlayerData.PermaBoost != 1 ? PlayerData.Boost.ToString("N0") : "UNLIMITED");
		SuperBoostProduct.QuantityLabel.text = "QUANTITY: " + (PlayerData.PermaSuperBoost != 1 ?PlayerData.SuperBoost.ToString("N0") : "UNLIMITED");

		// An owned Perma row gets price 0 and the fully-upgraded sprite, which deactivates its
		// price label and coin icon.
		if (PlayerData.PermaDoubleJump == 1)
		{
			PermaDoubleJumpProduct.SetPrice(0);
      PermaDoubleJumpProduct.SetTextAsFullyUpgraded();
		}
		else
		{
			PermaDoubleJumpProduct.SetPrice(PlayerData.PermaDoubleJumpPrice);
		}

		if (PlayerData.PermaBoost == 1)
		{
			PermaBoostProduct.SetPrice(0);
      PermaBoostProduct.SetTextAsFullyUpgraded();
		}
		else
		{
			PermaBoostProduct.SetPrice(PlayerData.PermaBoostPrice);
		}

		if (PlayerData.PermaSuperBoost == 1)
		{
			PermaSuperBoostProduct.SetPrice(0);
      PermaSuperBoostProduct.SetTextAsFullyUpgraded();
		}
		else
		{
			PermaSuperBoostProduct.SetPrice(PlayerData.PermaSuperBoostPrice);
		}

		// The mystery box rows are not in the AdjustCoinIcon list below, but SetPrice already
		// calls AdjustCoinIcon for them.
		MysteryBoxProduct.SetPrice(PlayerData.MysteryBoxPrice);
		MysteryBoxProductMore.SetPrice(PlayerData.MysteryBoxMorePrice);

		SlowTimeProduct.AdjustCoinIcon();
		SprintProduct.AdjustCoinIcon();
		InvincibilityProduct.AdjustCoinIcon();
		CoinMultiplierProduct.AdjustCoinIcon();
		MagnetProduct.AdjustCoinIcon();
		MultiCoinProduct.AdjustCoinIcon();

		DoubleJumpProduct.AdjustCoinIcon();
		ResurrectionProduct.AdjustCoinIcon();
		SuperResurrectionProduct.AdjustCoinIcon();
		BoostProduct.AdjustCoinIcon();
		SuperBoostProduct.AdjustCoinIcon();
		PermaDoubleJumpProduct.AdjustCoinIcon();
		PermaBoostProduct.AdjustCoinIcon();
		PermaSuperBoostProduct.AdjustCoinIcon();
	}

	/// <summary>
	/// Called after each Show and after each hide animation, so achievements tied to store
	/// purchases are evaluated whenever the menu opens or closes.
	/// </summary>
	void CheckForStoreBasedAchievements()
	{
		AchievementData.CheckAchievements();
	}

	/// <summary>
	/// Only requests the purchase; nothing in this handler updates the row. If Instance is null,
	/// the tap plays the sound and does nothing else.
	/// </summary>
	void DoubleCoinsButtonOnClick(object sender, System.EventArgs e)
	{
		AudioManager.PlayMenuForward();
		if (AVInAppUnity.Instance != null)
		{
			AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DoubleCoinsPurchase);
		}
	}

	/// <summary>
	/// Acts only while the level is at most UpgradeMaxLevel - 1. The price is read at the current
	/// level before the increment, so buying from level 2 costs TimeSlowPrices[2]. Any result other
	/// than SUCCESS leaves the level, save data and row untouched.
	/// </summary>
	void SlowTimeButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.TimeSlow <= GameConstants.UpgradeMaxLevel - 1)
		{
			int price = PlayerData.TimeSlowPrices[PlayerData.TimeSlow];
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS) //spend coins
			{
				PlayerData.TimeSlow++;
				PlayerData.SaveAll();

				UpdateSlowTimeProduct();

				SlowTimeProduct.FireParticles();
				// The logged level is the new level after the increment; for example, a purchase
				// from level 2 logs "PowerupBoughtLevel3".
				Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.TimeSlow, "SlowTime", "Item",
				                  PlayerData.NumTimesPlayedBracketed, "Total Runs");
                GA.Event("Powerup", "SlowTime", PlayerData.TimeSlow.ToString(), 0);
			}
		}
	}

	void SprintButtonOnClick(object sender, System.EventArgs e)
	{
		// Same cap and pricing rule as SlowTime, but using the Sprint level and SprintPrices.
		if (PlayerData.Sprint <= GameConstants.UpgradeMaxLevel - 1)
		{
			int price = PlayerData.SprintPrices[PlayerData.Sprint];
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.Sprint++;
				PlayerData.SaveAll();

				UpdateSprintProduct();

				SprintProduct.FireParticles();
				Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.Sprint, "Sprint", "Item",
				                  PlayerData.NumTimesPlayedBracketed, "Total Runs");
                GA.Event("Powerup", "Sprint", PlayerData.Sprint.ToString(), 0);
			}
		}
	}

	void InvincibilityButtonOnClick(object sender, System.EventArgs e)
	{
		// Same cap and pricing rule, using the Invincibility level and table.
		if (PlayerData.Invincibility <= GameConstants.UpgradeMaxLevel - 1)
		{
			int price = PlayerData.InvincibilityPrices[PlayerData.Invincibility];
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.Invincibility++;
				PlayerData.SaveAll();

				UpdateInvincibilityProduct();

				InvincibilityProduct.FireParticles();
				Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.Invincibility, "Invincibility", "Item",
				                  PlayerData.NumTimesPlayedBracketed, "Total Runs");
                GA.Event("Powerup", "Invincibility", PlayerData.Invincibility.ToString(), 0);
			}
		}
	}

	void CoinMultiplierButtonOnClick(object sender, System.EventArgs e)
	{
		// Same cap and pricing rule, using the CoinMultiplier level and table.
		if (PlayerData.CoinMultiplier <= GameConstants.UpgradeMaxLevel - 1)
		{
			int price = PlayerData.CoinMultiplierPrices[PlayerData.CoinMultiplier];
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.CoinMultiplier++;
				PlayerData.SaveAll();

				UpdateCoinMultiplierProduct();

				CoinMultiplierProduct.FireParticles();
				Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.CoinMultiplier, "Coin Multiplier", "Item",
				                  PlayerData.NumTimesPlayedBracketed, "Total Runs");
                GA.Event("Powerup", "CoinMultiplier", PlayerData.CoinMultiplier.ToString(), 0);
			}
		}
	}

	void MagnetButtonOnClick(object sender, System.EventArgs e)
	{
		// Same cap and pricing rule, using the Magnet level and table.
		if (PlayerData.Magnet <= GameConstants.UpgradeMaxLevel - 1)
		{
			int price = PlayerData.MagnetPrices[PlayerData.Magnet];
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.Magnet++;
				PlayerData.SaveAll();

				UpdateMagnetProduct();

				MagnetProduct.FireParticles();
				Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.Magnet, "Magnet", "Item",
				                  PlayerData.NumTimesPlayedBracketed, "Total Runs");
                GA.Event("Powerup", "Magnet", PlayerData.Magnet.ToString(), 0);
			}
		}
	}

	void MultiCoinsButtonOnClick(object sender, System.EventArgs e)
	{
		// Same cap and pricing rule. After the increment, UpdateMultiCoinsProduct picks the
		// description for the new level from its switch.
		if (PlayerData.TripleValue <= GameConstants.UpgradeMaxLevel - 1)
		{
			int price = PlayerData.TripleValuePrices[PlayerData.TripleValue];
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.TripleValue++;
				PlayerData.SaveAll();

				UpdateMultiCoinsProduct();

				MultiCoinProduct.FireParticles();
				Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.TripleValue, "Multi Coins", "Item",
				                  PlayerData.NumTimesPlayedBracketed, "Total Runs");
                GA.Event("Powerup", "MultiCoins", PlayerData.TripleValue.ToString(), 0);
			}
		}
	}

	/// <summary>
	/// A single double jump can be bought only while the permanent unlock is not owned, matching
	/// the UNLIMITED label shown once it is owned.
	/// </summary>
	void DoubleJumpButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.PermaDoubleJump == 0)
		{
			int price = PlayerData.DoubleJumpPrice;
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.DoubleJump++;
				PlayerData.SaveAll();

				UpdateConsumables();

				DoubleJumpProduct.FireParticles();
				Flurry.TrackEvent("ConsumableBought", "Double Jump", "Item", PlayerData.NumTimesPlayedBracketed,
				                  "Total Runs");
			}
		}
	}

	/// <summary>
	/// Resurrections have no cap or Perma gate; each successful spend adds exactly one.
	/// </summary>
	void ResurrectionButtonOnClick(object sender, System.EventArgs e)
	{
		int price = PlayerData.ResurrectionPrice;
		if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
		{
			PlayerData.Resurrection++;
			PlayerData.SaveAll();

			UpdateConsumables();

			ResurrectionProduct.FireParticles();
			Flurry.TrackEvent("ConsumableBought", "Resurrection", "Item", PlayerData.NumTimesPlayedBracketed,
			                  "Total Runs");
		}
	}

	void SuperResurrectionButtonOnClick(object sender, System.EventArgs e)
	{
		int price = PlayerData.SuperResurrectionPrice;
		if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
		{
			PlayerData.SuperResurrection++;
			PlayerData.SaveAll();

			UpdateConsumables();

			SuperResurrectionProduct.FireParticles();
			Flurry.TrackEvent("ConsumableBought", "Super Resurrection", "Item", PlayerData.NumTimesPlayedBracketed,
			                  "Total Runs");
		}
	}

	/// <summary>
	/// Gated on PermaBoost == 0, like the double jump handler.
	/// </summary>
	void BoostButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.PermaBoost == 0)
		{
			int price = PlayerData.BoostPrice;
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.Boost++;
				PlayerData.SaveAll();

				UpdateConsumables();

				BoostProduct.FireParticles();
				Flurry.TrackEvent("ConsumableBought", "Boost", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
			}
		}
	}

	void SuperBoostButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.PermaSuperBoost == 0)
		{
			int price = PlayerData.SuperBoostPrice;
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.SuperBoost++;
				PlayerData.SaveAll();

				UpdateConsumables();

				SuperBoostProduct.FireParticles();
				Flurry.TrackEvent("ConsumableBought", "Super Boost", "Item", PlayerData.NumTimesPlayedBracketed,
				                  "Total Runs");
			}
		}
	}

	/// <summary>
	/// Increments the flag from 0 to 1, which is the exact value UpdateConsumables and the
	/// consumable handlers test.
	/// </summary>
	void PermaDoubleJumpButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.PermaDoubleJump == 0)
		{
			int price = PlayerData.PermaDoubleJumpPrice;
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.PermaDoubleJump++;
				PlayerData.SaveAll();

				UpdateConsumables();

				PermaDoubleJumpProduct.FireParticles();
				Flurry.TrackEvent("PermaDoubleJumpBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
			}
		}
	}

	void PermaBoostButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.PermaBoost == 0)
		{
			int price = PlayerData.PermaBoostPrice;
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.PermaBoost++;
				PlayerData.SaveAll();

				UpdateConsumables();

				PermaBoostProduct.FireParticles();
				Flurry.TrackEvent("PermaBoostBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
			}
		}
	}

	void PermaSuperBoostButtonOnClick(object sender, System.EventArgs e)
	{
		if (PlayerData.PermaSuperBoost == 0)
		{
			int price = PlayerData.PermaSuperBoostPrice;
			if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
			{
				PlayerData.PermaSuperBoost++;
				PlayerData.SaveAll();

				UpdateConsumables();

				PermaSuperBoostProduct.FireParticles();
				Flurry.TrackEvent("PermaSuperBoostBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
			}
		}
	}

	/// <summary>
	/// Coins are charged here, before the menu opens. Unlike the More variant, this handler does
	/// not set boughtAmount.
	/// </summary>
	void MysteryBoxButtonOnClick(object sender, System.EventArgs e)
	{
		int price = PlayerData.MysteryBoxPrice;
		if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
		{
			NMenuManager.Manager.DisplayMysteryBox();
            GA.Event("Powerup", "GachaToken", "x1", 0);
		}
	}

	void MysteryBoxMoreButtonOnClick(object sender, System.EventArgs e)
	{
		int price = PlayerData.MysteryBoxMorePrice;
		if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.SUCCESS)
		{
			// Set before DisplayMysteryBox so that the menu sees a count of 10 when it opens.
			NMenuManager.Manager.GetMysteryMenu().boughtAmount = 10;
			NMenuManager.Manager.DisplayMysteryBox();
            GA.Event("Powerup", "GachaToken", "x10", 0);
		}
	}

	/// <summary>
	/// Also called from Show's video prompt with null arguments, which are never read. The
	/// analytics event is logged at the tap, not when the hide ends, and the menu sound plays
	/// twice: at the tap and again in the callback.
	/// </summary>
	void FreeCoinsButtonOnClick(object sender, System.EventArgs e)
	{
		if (!m_Animating)
		{
			AudioManager.PlayMenuForward();
			StartCoroutine(AnimatedHide(() =>
			                            {
				NMenuManager.Manager.DisplayOfferWall();
				AudioManager.PlayMenuForward();
			}));
            GA.Event("Store", "FreeCoins", "Pressed", 0);
		}
	}

	/// <summary>
	/// Guarded by m_Animating like the other navigation buttons. The event is logged only inside
	/// the callback, after the hide completes.
	/// </summary>
	void MoreCoinsButtonOnClick(object sender, System.EventArgs e)
	{
		if (!m_Animating)
		{
			AudioManager.PlayMenuForward();
			StartCoroutine(AnimatedHide(() =>
			                            {
				NMenuManager.Manager.DisplayMoreCoinsMenu();
                Flurry.TrackEvent("OpenMoreCoins", "Store", "Location", "Button", "Reason");
			}));
		}
	}

	/// <summary>
	/// The store is popped from the menu stack only after the hide animation finishes, so the
	/// slide-out is visible.
	/// </summary>
	void BackButtonOnClick(object sender, System.EventArgs e)
	{
		if (!m_Animating)
		{
			AudioManager.PlayMenuBack();
			StartCoroutine(AnimatedHide(() => NMenuManager.Manager.PopMenu()));
		}
	}

	#endregion Methods

	#region Inherited Methods

	/// <summary>
	/// The device back button goes through the same m_Animating guard and animation as the
	/// on-screen back button.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		// string.Format with no arguments returns "Store".
		return string.Format("Store");
	}
	#endregion Inherited Methods

	/// <summary>
	/// Serializable, so each row's fields appear in the inspector. ParentObject must be set there;
	/// FindChildren fills the other fields.
	/// </summary>
	[System.Serializable]
	public class StoreProduct
	{
		#region Fields

		public GameObject ParentObject;
		public ButtonEventHandler OnClickHandler;
		public UILabel DescriptionLabel;
		public UILabel PriceLabel;
		public UILabel QuantityLabel;
		public UISprite UpgradeBar;
		public UISprite UpgradeText;
		public UISprite CoinIcon;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Looks up children by exact name. ItemDescriptionLabel is required, because its lookup
		/// result is dereferenced without a check. The other children are optional, and a missing
		/// one leaves its field as it was. OnClickHandler is always overwritten from ParentObject's
		/// own component.
		/// </summary>
		public void FindChildren()
		{
			OnClickHandler = ParentObject.GetComponent<ButtonEventHandler>();
			DescriptionLabel = ParentObject.transform.FindChild("ItemDescriptionLabel").gameObject.GetComponent<UILabel>();

			Transform child = ParentObject.transform.FindChild("PriceLabel");
			if (child != null)
			{
				PriceLabel = child.gameObject.GetComponent<UILabel>();
			}

			child = ParentObject.transform.FindChild("UpgradeBarSprite");
			if (child != null)
			{
				UpgradeBar = child.gameObject.GetComponent<UISprite>();
			}

			child = ParentObject.transform.FindChild("QuantityLabel");
			if (child != null)
			{
				QuantityLabel = child.gameObject.GetComponent<UILabel>();
			}

			child = ParentObject.transform.FindChild("UpgradeTextSprite");
			if (child != null)
			{
				UpgradeText = child.gameObject.GetComponent<UISprite>();
			}

			child = ParentObject.transform.FindChild("CoinIconSprite");
			if (child != null)
			{
				CoinIcon = child.gameObject.GetComponent<UISprite>();
			}
		}

		/// <summary>
		/// A price at or below zero deactivates the label and coin icon, but the text is still
		/// written, so zero becomes "0". A positive price only rewrites the text; this method does
		/// not set the label or icon active.
		/// </summary>
		public void SetPrice(int price)
		{
			if (price <= 0)
			{
				if (PriceLabel != null)
				{
					NGUITools.SetActive(PriceLabel.gameObject, false);
				}

				if (CoinIcon != null)
				{
					NGUITools.SetActive(CoinIcon.gameObject, false);
				}
			}

			if (PriceLabel != null)
			{
				PriceLabel.text = price.ToString("N0");
			}

			AdjustCoinIcon();
		}

		/// <summary>
		/// Places the coin icon to the left of the price. It starts at the label's local position
		/// and moves left by the label's width (bounds relative to ParentObject) plus half the
		/// icon's x scale, and 3 units up. For example, a label at (100, 0) with width 40 and icon
		/// scale 20 puts the icon at (50, 3, 0).
		/// </summary>
		public void AdjustCoinIcon()
		{
			if (ParentObject != null)
			{
				if (PriceLabel != null)
				{
					var bounds = NGUIMath.CalculateRelativeWidgetBounds(ParentObject.transform,
					                                                    PriceLabel.transform);

					if (CoinIcon != null)
					{
						Vector3 newPos = PriceLabel.transform.localPosition;
						CoinIcon.transform.localPosition = newPos - new Vector3(bounds.size.x + CoinIcon.transform.localScale.x / 2, -3, 0);
					}
				}
				else
				{
					TorriRo.Debug.Trace("MenuStore", "PriceLabel was null for - " + ParentObject.gameObject.name);
				}
			}
			else
			{
				TorriRo.Debug.Trace("MenuStore", "ParentObject was null for unknown object");
			}
		}

		public Bounds CalcPriceBounds()
		{
			// Performs no null checks, so it requires both ParentObject and PriceLabel to be set.
			return NGUIMath.CalculateRelativeWidgetBounds(ParentObject.transform, PriceLabel.transform);
		}

		/// <summary>
		/// Unlike the other three text setters, this one does not move UpgradeText, so it keeps
		/// whatever position it last had.
		/// </summary>
		public void SetTextAsUpgrade()
		{
			UpgradeText.spriteName = "upgrade-text";
		    UpgradeText.MakePixelPerfect();
		}

    /// <summary>
    /// Also calls SetPrice(0), so a fully upgraded row loses its visible price label and coin icon.
    /// </summary>
    public void SetTextAsFullyUpgraded()
    {
      UpgradeText.spriteName = "fully-upgraded";
      UpgradeText.transform.localPosition = new Vector3(250, 0, 0);
      UpgradeText.MakePixelPerfect();
      SetPrice(0);
    }

    /// <summary>
    /// Places the sprite at local (250, 0, 0) like the fully-upgraded text, but does not touch the
    /// price.
    /// </summary>
    public void SetTextAsEquip()
    {
      UpgradeText.spriteName = "title-equip";
      UpgradeText.transform.localPosition = new Vector3(250, 0, 0);
      UpgradeText.MakePixelPerfect();
    }

    public void SetTextAsEquipped()
    {
      UpgradeText.spriteName = "title-equipped";
      UpgradeText.transform.localPosition = new Vector3(250, 0, 0);
      UpgradeText.MakePixelPerfect();
    }

		/// <summary>
		/// The sprite name depends on the max level. With a max of 5, level 3 uses
		/// "upgrade-tabs-3-5d"; otherwise it uses "upgrade-tab-amount7-3". Only a level equal to
		/// the max gets the fully-upgraded text. UpgradeBar and UpgradeText must both be set.
		/// </summary>
		public void SetLevel(int level)
		{
			if (GameConstants.UpgradeMaxLevel == 5)
			{
				UpgradeBar.spriteName = "upgrade-tabs-" + level + "-5d";
			}
			else
			{
				UpgradeBar.spriteName = "upgrade-tab-amount7-" + level;
			}

			if (level == GameConstants.UpgradeMaxLevel)
			{
				SetTextAsFullyUpgraded();
			}
			else
			{
				SetTextAsUpgrade();
			}
		}

		/// <summary>
		/// Emits menu particles at the description label's world position, shifted -0.05 on z.
		/// DescriptionLabel must be set, whichever branch runs.
		/// </summary>
		public void FireParticles()
		{
			if (QuantityLabel != null)
			{
				NMenuManager.Manager.FireMenuParticles(DescriptionLabel.gameObject.transform.position + new Vector3(0f, 0f, -0.05f));
			}
			else
			{
				NMenuManager.Manager.FireMenuParticles(DescriptionLabel.gameObject.transform.position + new Vector3(0f, 0f, -0.05f));
			}
		}

		#endregion Methods
	}
}
