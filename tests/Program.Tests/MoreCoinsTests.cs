/*
 * These tests cover the coin store, the offer wall, the timed promotions and the debug menu, each
 * starting from a fresh save and the main menu. Billing refuses every real request, which prints
 * "Purchase failed", while DeliverPurchaseForTest injects a completed purchase. Message boxes are
 * dismissed with "answer yes". The top of NMenuManager's MenuStack shows which menu the player has
 * come back to.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 12: the coins menu, the offer wall, the promotions and the debug purchases.
/// </summary>
public class MoreCoinsTests
{
	[Fact]
	public void APackIsRefusedByBillingAndADeliveredPackPaysOnce()
	{
		Game.NewSave();
		string menu = Game.OnMainMenu("tap btn_Store", "wait 2", "tap MoreCoinsButton", "wait 2", "screen");
		// On a sale day the first pack shows the promo amount; on other days it shows 4,999.
		Assert.Contains(SaleManager.IsSaleDay() ? "label ProductRewardAmountLabel: " + AVInAppUnity.BronzePurchasePromo.Display : "label ProductRewardAmountLabel: 4,999", menu);
		Assert.Contains("label label: BUY", menu);

		// Tapping the pack asks billing, which refuses, and the failure message names either the
		// promo or the regular pack.
		string refused = Game.Play("tap GoldPack1Button/ButtonHandler", "wait 1");
		Assert.Contains("Purchase failed for: " + (SaleManager.IsSaleDay() ? AVInAppUnity.BronzePurchasePromo.Name : "4,999 Coins"), refused);
		Game.Play("answer yes");

		// The delivered gem pack is credited within the next second; its message box is answered
		// before the screen is printed.
		AVAndroidInterface.InAppBilling.DeliverPurchaseForTest(AVInAppUnity.GemPurchase2.AndroidID);
		string paid = Game.Play("wait 1", "answer yes", "screen");
		Assert.Equal(150, PlayerData.Gems);
		Assert.Contains("label GemsLabel: 150", paid);

		// The resource pack is delivered twice, and the totals below are read after both
		// deliveries. The coins are also checked in PlayerPrefs to show they were saved.
		AVAndroidInterface.InAppBilling.DeliverPurchaseForTest(AVInAppUnity.DiamondPurchase.AndroidID);
		Game.Play("wait 1", "answer yes", "wait 1", "answer yes");
		AVAndroidInterface.InAppBilling.DeliverPurchaseForTest(AVInAppUnity.DiamondPurchase.AndroidID);
		string pack = Game.Play("wait 1", "screen");
		Assert.Equal(150000, PlayerData.Coins);
		Assert.Equal(2, PlayerData.DoubleJump);
		Assert.Contains("label CoinsLabel: 150,000", pack);
		Assert.Equal(150000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void AFollowOwedFromAnEarlierVisitIsPaidOnTheMainMenuOnce()
	{
		Game.NewSave();
		// Tapping the offer wall's buttons opens the follow page through OpenURL, but pays nothing
		// during the same visit.
		string wall = Game.OnMainMenu("tap btn_Store", "wait 2", "tap MoreCoinsButton", "wait 2", "tap OfferWallButton", "wait 2",
			"tap 9 Offer_btn_Random 0", "wait 1", "tap 7 Offer_btn_Coins 1", "wait 1", "tap 6 Offer_btn_Coins 2", "wait 1");
		Assert.Contains("OpenURL: https://twitter.com/", wall);
		Assert.DoesNotContain("Congratulations", wall);
		Assert.Equal(0, PlayerData.Coins);

		// OnMainMenu restarts on the same save; the owed 1000 coins are paid on the first return,
		// and a further restart pays nothing.
		string later = Game.OnMainMenu();
		Assert.Contains("You earned 1000 Coins!", later);
		Assert.Equal(1000, PlayerData.Coins);
		string again = Game.OnMainMenu();
		Assert.DoesNotContain("You earned", again);
		Assert.Equal(1000, PlayerData.Coins);
	}

	[Fact]
	public void TheResourcePackOfferCountsDownAndCloses()
	{
		Game.NewSave();
		PlayerPrefs.SetInt("ResourcePromoShown", 1);
		// The offer ends 5 h 30 min from now, stored as DateTime.ToBinary text. Less than a minute
		// passes before the label is read, so it shows 5 Hours, 29 Mins.
		PlayerPrefs.SetString("ResourceOfferDate", DateTime.Now.AddHours(5).AddMinutes(30).ToBinary().ToString());
		PlayerPrefs.Save();

		string offer = Game.OnMainMenu("tap btn_ResourcePromo", "wait 1", "screen");
		Assert.Contains("label timeRemaining: 5 Hours, 29 Mins, ", offer);
		string closed = Game.Play("tap closeScreen", "wait 1", "screen");
		Assert.Contains("button btn_ResourcePromo", closed);
		string backed = Game.Play("tap btn_ResourcePromo", "wait 1", "key Escape", "wait 1", "screen");
		Assert.DoesNotContain("label timeRemaining", backed);
	}

	[Fact]
	public void TheTwelveDaysStampADayAndTheLastDayGivesTheSnowman()
	{
		Game.NewSave();
		// After the first visit, DaysRemainingLabel reads 11 even though billing refused the
		// purchase.
		string first = Game.OnMainMenu("tap btn_12DaysOfXmas", "wait 3", "tap BuyNowButtonHandler", "wait 1", "answer yes", "screen");
		Assert.Contains("Purchase failed for: 12 Days of Xmas", first);
		Assert.Contains("label DaysRemainingLabel: 11", first);
		string sameDay = Game.Play("key Escape", "wait 1", "tap btn_12DaysOfXmas", "wait 3", "screen", "tap CloseButtonHandler", "wait 1", "screen");
		Assert.Contains("label DaysRemainingLabel: 11", sameDay);
		Assert.IsType<MenuMain>(NMenuManager.Manager.MenuStack.Peek());

		// The count is stored through SetIntSecure and the stamp under the ScrambleStringFlip of
		// its name. Moving the stamp back one day makes the next visit count as a new day, which
		// is the twelfth.
		PlayerData.SetIntSecure("XmasDaysCompleted", 11);
		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip("XmasTimeStamp"), DateTime.Now.AddDays(-1).ToString());
		PlayerPrefs.Save();
		// The 8-second wait lets the last day's reward play out; the Snowman must then be unlocked
		// and selected.
		string last = Game.OnMainMenu("tap btn_12DaysOfXmas", "wait 8", "screen");
		Assert.Contains("button CostumeButtonHandler", last);
		Assert.True(AGCharacterData.Snowman.IsUnlocked);
		Assert.Equal(AGCharacterData.Snowman.ID, PlayerData.SkinSelected);
		// The Snowman, won after the scene was built, runs at once in his own model.
		string run = Game.Play("tap CostumeButtonHandler", "wait 2");
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.Contains("Should move prefab path to character data: Snowman", run);
	}

	[Fact]
	public void TheCostumePromotionAndTheTeaserCloseWithTheirButtonsAndTheBackKey()
	{
		Game.NewSave();
		// The teaser is opened twice, closed first by its button and then by Escape, so the main
		// menu is printed twice.
		string teaser = Game.OnMainMenu("tap btn_ComingSoon", "wait 1", "tap closeScreen", "wait 1", "screen",
			"tap btn_ComingSoon", "wait 1", "key Escape", "wait 1", "screen");
		Assert.DoesNotContain("Exception", teaser);
		Assert.Equal(2, CountOf("button btn_Store", teaser));
		Assert.IsType<MenuMain>(NMenuManager.Manager.MenuStack.Peek());

		// What the house-advert server answers when it promotes a costume.
		MenuPromotion promo = NMenuManager.Manager.GetPromoMenu();
		promo.isSpecialEnabled = true;
		promo.costumeID = AGCharacterData.Ninja.ID;
		Game.Play("tap btn_Store", "wait 2", "key Escape", "wait 2");
		Assert.IsType<MenuPromotion>(NMenuManager.Manager.MenuStack.Peek());
		Game.Play("tap ButtonLater", "wait 1");
		Assert.IsType<MenuMain>(NMenuManager.Manager.MenuStack.Peek());
		NMenuManager.Manager.DisplayPromotionMenu();
		string backed = Game.Play("wait 1", "key Escape", "wait 1", "screen");
		Assert.DoesNotContain("Debug.Break", backed);
		Assert.IsType<MenuMain>(NMenuManager.Manager.MenuStack.Peek());
	}

	[Fact]
	public void TheDebugMenuAsksBillingForAProduct()
	{
		Game.NewSave();
		// The flag is static and is not reset by Restart, so finally must turn it off again or
		// later tests would see the debug button.
		GameConstants.enableDebugButton = true;
		try
		{
			string shown = Game.OnMainMenu("tap btn_Debug", "wait 1", "screen", "tap btn_IAPs0", "wait 1", "answer yes", "key Escape", "wait 1", "screen");
			Assert.Contains("Requesting purchase: " + AVInAppUnity.PurchaseList[0].AndroidID, shown);
			Assert.Contains("Purchase failed for: " + AVInAppUnity.PurchaseList[0].Name, shown);
			Assert.IsType<MenuMain>(NMenuManager.Manager.MenuStack.Peek());
		}
		finally
		{
			GameConstants.enableDebugButton = false;
		}
	}

	private static int CountOf(string part, string text)
	{
		// Splitting on the text and subtracting one counts the occurrences that do not overlap:
		// two occurrences give three pieces, so the result is 2, and text without any occurrence
		// gives 0.
		return text.Split(part).Length - 1;
	}
}
