/*
 * Drives the game through scripted taps, waits and dialog answers, starting from a save seeded
 * with preference values, then checks saved player values and the text captured by each "screen"
 * command. Game.NewSave resets the save, Game.OnMainMenu runs commands from the main menu, and
 * Game.Play continues from wherever the last call left off. PlayerData, GameData and PlayerPrefs
 * carry over between these calls within a test, so the command order is the scenario. CoinPickups
 * replays a seeded run and records what each coin pickup adds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 9: the store, the mystery box and the mystery prize screen, played from the main menu.
/// </summary>
public class StoreTests
{
	[Fact]
	public void AnUpgradeTakesItsPriceAndShowsTheNewLevel()
	{
		Game.NewSave("Coins=1000", "Magnet=4");
		// Of the two taps on Time Slow, one purchase at 500 goes through: coins fall from 1000 to
		// 500 and level 1 shows the next price, 1,000. Magnet is then tapped with only 500 coins,
		// so its level stays at 4.
		string screen = Game.OnMainMenu("tap btn_Store", "wait 1", "tap SlowTimeProduct/ParentObject", "wait 1",
			"tap SlowTimeProduct/ParentObject", "answer no", "tap MagnetProduct/ParentObject", "wait 1", "screen");

		Assert.Equal(1, PlayerData.TimeSlow);
		Assert.Equal(500, PlayerData.Coins);
		Assert.Contains("Slows time for 6 seconds.", screen);
		Assert.Contains("label PriceLabel: 1,000", screen);
		Assert.Contains("NOT ENOUGH COINS!", screen);
		Assert.Equal(4, PlayerData.Magnet);
	}

	[Fact]
	public void AnUpgradeStopsAtItsMaximum()
	{
		Game.NewSave("Coins=100000", "Sprint=4");
		string screen = Game.OnMainMenu("tap btn_Store", "wait 1", "tap SprintProduct/ParentObject", "wait 1",
			"tap SprintProduct/ParentObject", "wait 1", "screen");

		Assert.Equal(GameConstants.UpgradeMaxLevel, PlayerData.Sprint);
		// Sprint starts at 4, so one purchase at SprintPrices[4] reaches the maximum, and the
		// second tap takes no coins.
		Assert.Equal(100000 - PlayerData.SprintPrices[4], PlayerData.Coins);
		Assert.Contains("Lasts for 600 meters.", screen);
	}

	[Fact]
	public void ConsumablesAddOneAndPermanentItemsSellOnce()
	{
		Game.NewSave("Coins=20500");
		string screen = Game.OnMainMenu("tap btn_Store", "wait 1", "tap DoubleJumpProduct/ParentObject", "wait 1",
			"tap PermaDoubleJumpProduct/ParentObject", "wait 1", "tap PermaDoubleJumpProduct/ParentObject", "wait 1",
			"tap DoubleJumpProduct/ParentObject", "wait 1", "tap ResurrectionProduct/ParentObject", "wait 1", "screen");

		Assert.Equal(1, PlayerData.DoubleJump);
		Assert.Equal(1, PlayerData.PermaDoubleJump);
		Assert.Equal(1, PlayerData.Resurrection);
		// The sum takes one 200 Double Jump purchase although it is tapped twice, one 10000
		// permanent purchase for two taps, and 2000 for Resurrection.
		Assert.Equal(20500 - 200 - 10000 - 2000, PlayerData.Coins);
		Assert.Contains("QUANTITY: UNLIMITED", screen);
		// The trailing newline ends the label there, so a longer price that starts with the same
		// digits does not match.
		Assert.Contains("label PriceLabel: 200\n", screen);
		Assert.Contains("label PriceLabel: 5,000\n", screen);
		Assert.Contains("QUANTITY: 1", screen);
	}

	[Fact]
	public void TheDeathMenuBadgeCountsTheUpgradesNowAffordable()
	{
		Game.NewSave("Coins=1000");
		// The wait of 60 seconds lets the run play out, so the store is opened from the death menu
		// and the badge is read after BackButton.
		string screen = Game.OnMainMenu("tap btn_Screen", "wait 60", "tap StoreButton", "wait 1",
			"tap SlowTimeProduct/ParentObject", "wait 1", "tap BackButton", "wait 3", "screen");

		// About 510 coins left: Sprint, Invincibility and Magnet (500 each) are affordable; Time
		// Slow's next level (1,000), Coin Multiplier (800) and Multi Coins (750) are not.
		Assert.InRange(PlayerData.Coins, 500, 749);
		Assert.Contains("label StoreItemsAvailableLabel: 3", screen);
	}

	[Fact]
	public void TheDeathMenuBadgeCountsTheCoinsOfABoxsPrize()
	{
		Game.NewSave("Coins=1000");
		string screen = Game.OnMainMenu("tap btn_Screen", "wait 60", "tap StoreButton", "wait 1",
			"tap MysteryBoxProduct/ParentObject", "wait 1", "tap tokenButton", "wait 8",
			"tap MysteryBoxMenu/Panel/closeScreen", "wait 1", "tap BackButton", "wait 3", "screen");

		// The box's first prize is 250 coins: about 510 left, so the four upgrades at 500 are affordable.
		Assert.InRange(PlayerData.Coins, 500, 749);
		Assert.Contains("label StoreItemsAvailableLabel: 4", screen);
	}

	[Fact]
	public void DoubleCoinsIsRefusedByBillingAndDoublesCoinsOnceDelivered()
	{
		Game.NewSave();
		string refused = Game.OnMainMenu("tap btn_Store", "wait 1", "tap DoubleCoinsProduct/ParentObject", "wait 1", "answer yes");
		// The save's first run goes its own way; the next ones take one track.
		CoinPickups();
		List<int> single = CoinPickups();

		// The billing dialog refused the purchase, so this call delivers it directly; the "answer
		// yes" that follows accepts the prompt this raises.
		Assert.True(AVAndroidInterface.InAppBilling.DeliverPurchaseForTest(AVInAppUnity.DoubleCoinsPurchase.AndroidID));
		string bought = Game.Play("wait 1", "answer yes", "tap btn_Store", "wait 1", "screen");
		List<int> doubled = CoinPickups();

		Assert.Contains("Purchase failed for: Double Coins", refused);
		Assert.Contains("label PriceLabel: Bought", bought);
		// A coin is worth 1 to 3: alone, some pickups add an odd amount; doubled, none does.
		Assert.Contains(single, coins => coins % 2 == 1);
		Assert.NotEmpty(doubled);
		Assert.All(doubled, coins => Assert.Equal(0, coins % 2));
	}

	/// <summary>Plays a run from the main menu, frame by frame, noting what each pickup adds.</summary>
	static List<int> CoinPickups()
	{
		// Seed 6 fixes the run, so the single and doubled runs pick up coins in the same way.
		Game.RestartSeeded(6, Game.ToMainMenu);
		Game.Play("tap btn_Screen", "wait 1");
		List<int> pickups = new List<int>();
		int coins = GameData.CoinsCollectedOnRun;
		// The loop is capped at 1800 frames of 0.016 seconds, about 28.8 seconds of play, and
		// stops earlier once the state leaves Playing.
		for (int frame = 0; frame < 1800 && GameData.GameState == GameState.Playing; frame++)
		{
			Game.Play("wait 0.016");
			// Only changes are recorded: a count going from 10 to 13 adds 3.
			if (GameData.CoinsCollectedOnRun != coins)
				pickups.Add(GameData.CoinsCollectedOnRun - coins);
			coins = GameData.CoinsCollectedOnRun;
		}
		// Two HomeButton taps return to the main menu, so the next call starts from there.
		Game.Play("wait 3", "tap HomeButton", "wait 1", "tap HomeButton", "wait 2");
		return pickups;
	}

	[Fact]
	public void TenTokensOpenTenBallsThenTheBoxCloses()
	{
		Game.NewSave("Coins=7000");
		string screen = Game.OnMainMenu("tap btn_Store", "wait 1", "tap MysteryBoxProductMore/ParentObject", "wait 1",
			"tap tokenButton", "wait 8");
		// Balls 2 to 10 give nine passes, each capturing the prize shown and then closing it to
		// draw the next.
		for (int ball = 2; ball <= 10; ball++)
			screen += Game.Play("screen", "tap MysteryBoxMenu/Panel/closeScreen", "wait 3");
		// The tenth ball is captured, then closed, then captured once more to show what follows
		// the box.
		screen += Game.Play("screen", "tap MysteryBoxMenu/Panel/closeScreen", "wait 1", "screen");

		// Each match takes the rest of the line after the label, so one entry is collected per
		// captured prize screen.
		string[] prizes = Regex.Matches(screen, "label rewardLabel: (.*)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(10, prizes.Length);
		// The fixed first prizes, in order; then the tiers' draws.
		Assert.Equal(new[] { "250x Coins", "1x Zapper", "1x Gem", "1x Resurrection", "1x Boost" }, prizes.Take(5));
		// After ten balls the counter reads 5, the number of fixed prizes listed above, not 10.
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentMysteryBox"));
		Assert.True(PlayerData.Gems >= 1 && PlayerData.Resurrection >= 1 && PlayerData.Boost >= 1);
		// Closed after the tenth ball: the store is back.
		Assert.Contains("button CostumesButtonHandler", screen.Substring(screen.LastIndexOf("rewardLabel")));
	}

	[Fact]
	public void TheLastTokenOfACharacterUnlocksItsCostume()
	{
		// CurrentMysteryBox=1 starts past the 250 coins prize, and 24 tokens means one more brings
		// character 1 to 25.
		Game.NewSave("Coins=1000", "CurrentMysteryBox=1", "CharacterToken1=24");
		string screen = Game.OnMainMenu("tap btn_Store", "wait 1", "tap MysteryBoxProduct/ParentObject", "wait 1",
			"tap tokenButton", "wait 8", "screen");

		Assert.Contains("Rozz Unlocked!", screen);
		Assert.Equal(25, PlayerPrefs.GetInt("CharacterToken1"));
		Assert.True(AGCharacterData.Rozz_Alien.IsUnlocked);
		Assert.Equal(AGCharacterData.Rozz_Alien.ID, PlayerData.SkinSelected);
	}

	[Fact]
	public void ThePrizeScreenSellsATokenAndClosesWithBackOrClose()
	{
		Game.NewSave("Coins=1000");
		// openPopup opens the prize screen from the main menu, and buyToken sells one token there.
		string afterBox = Game.OnMainMenu("tap openPopup", "wait 1", "tap buyToken", "wait 1", "tap tokenButton", "wait 8",
			"screen", "tap MysteryBoxMenu/Panel/closeScreen", "wait 1", "screen");
		string afterBack = Game.Play("key Escape", "wait 1", "screen");
		string afterClose = Game.Play("tap openPopup", "wait 1", "tap MysteryPrizeMenu/Panel/closeScreen", "wait 1", "screen");

		// One token opens one ball, with the first fixed prize; closed, the prize screen is back.
		Assert.Contains("label rewardLabel: 250x Coins", afterBox);
		// 1000 less the 750 token, plus the 250 coin prize, leaves 500.
		Assert.Equal(1000 - 750 + 250, PlayerData.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentMysteryBox"));
		// Looking only after the last prize text checks that the prize screen with buyToken
		// returns once the box closes.
		Assert.Contains("button buyToken", afterBox.Substring(afterBox.LastIndexOf("250x Coins")));
		Assert.DoesNotContain("button buyToken", afterBack);
		Assert.Contains("button btn_Store", afterBack);
		Assert.DoesNotContain("button buyToken", afterClose);
		Assert.Contains("button btn_Store", afterClose);
	}
}
