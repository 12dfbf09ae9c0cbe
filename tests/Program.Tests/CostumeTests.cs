/*
 * Plays the costume carousel, the death menu's costume button and the monthly collectables screen
 * from the main menu, using scripted taps, swipes and waits. Each test starts with Game.NewSave,
 * sometimes passing key=value entries, then plays its steps. It checks the text gathered by each
 * "screen" step, and also PlayerPrefs, PlayerData, the costume data and the positions of the
 * costume models. Two helpers, Names and Repeat, turn that text into a list of names and build
 * long command lists.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 10: the costume screen and the monthly collectables, played from the main menu.
/// </summary>
public class CostumeTests
{
	/// <summary>
	/// Takes every NameLabel value in the order it appears in the gathered text, so the order in
	/// which costumes were shown can be compared as a sequence.
	/// </summary>
	static string[] Names(string screen)
	{
		return Regex.Matches(screen, "label NameLabel: (.+)").Select(m => m.Groups[1].Value).ToArray();
	}

	/// <summary>
	/// Joins the command list end to end, the given number of times; Repeat(2, "a", "b") gives a,
	/// b, a, b.
	/// </summary>
	static string[] Repeat(int times, params string[] commands)
	{
		return Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();
	}

	/// <summary>The named costume's model stands in the middle of the carousel, a neighbour on each side.</summary>
	static void AssertCentred(string name)
	{
		// Only characters whose model exists and is active count. They are sorted left to right by
		// local x, so there must be exactly three, at -190, 0 and 190, and the middle one is the
		// named costume.
		AGCharacterData[] models = AGCharacterData.GetOrderedCharacters().Where(c => c.GameObjectData != null && c.GameObjectData.activeSelf)
			.OrderBy(c => c.GameObjectData.transform.localPosition.x).ToArray();
		Assert.Equal(new[] { -190f, 0f, 190f }, models.Select(c => c.GameObjectData.transform.localPosition.x));
		Assert.Equal(name, models[1].Name);
	}

	[Fact]
	public void TheCostumesShowInTheirOrderWithNameDescriptionAndPrice()
	{
		Game.NewSave();
		string[] ordered = AGCharacterData.GetOrderedCharacters().Select(c => c.Name).ToArray();
		// The first screen shows ordered[0], and after the right arrow the second shows
		// ordered[1].
		string screen = Game.OnMainMenu("tap btn_Costumes", "wait 1", "screen", "tap RightArrowHandler", "wait 1", "screen");
		AssertCentred(ordered[1]);
		// There are n-1 left swipes over n costumes. They show ordered[2] up to ordered[n-1] and
		// then wrap to ordered[0], so by now every name has appeared once, plus a second
		// ordered[0].
		screen += Game.Play(Repeat(ordered.Length - 1, "swipe left", "wait 1", "screen"));
		// From ordered[0], the left arrow wraps back to ordered[n-1], and the right swipe then
		// steps back to ordered[n-2]. Those are the last two expected names.
		screen += Game.Play("tap LeftArrowHandler", "wait 1", "screen", "swipe right", "wait 1", "screen");
		AssertCentred(ordered[ordered.Length - 2]);

		string[] shown = Names(screen);
		// Right arrow and a left swipe go on, left arrow and a right swipe go back, round the ends.
		Assert.Equal(ordered.Concat(new[] { ordered[0], ordered[ordered.Length - 1], ordered[ordered.Length - 2] }), shown);
		// Contains searches all of the gathered text, so it is enough for one shown costume to
		// carry this description, price and button.
		Assert.Contains("label DescLabel: Increases your score multiplier by 1.", screen);
		Assert.Contains("label CoinLabel: 15,000", screen);
		Assert.Contains("label ButtonLabel: BUY", screen);
	}

	[Fact]
	public void AnOwnedCostumeIsEquippedAndTheNextRunWearsItWithItsPerk()
	{
		Game.NewSave("SkinCUnlocked=1");
		// The second right arrow reaches the costume that the asserts below expect to be Zombie,
		// which the save marks as owned.
		string owned = Game.OnMainMenu("tap btn_Costumes", "wait 1", "tap RightArrowHandler", "wait 1",
			"tap RightArrowHandler", "wait 1", "screen");
		// On an owned costume the buy button equips it. The run started from Play then shows the
		// equipped costume's model name and multiplier.
		string screen = owned + Game.Play("tap BuyButtonHandler", "wait 1", "screen", "tap PlayGameHandle", "wait 2", "screen");

		// An owned costume shows no price.
		Assert.DoesNotContain("CoinLabel", owned);
		Assert.Contains("label ButtonLabel: EQUIP", screen);
		Assert.Contains("label ButtonLabel: EQUIPPED", screen);
		Assert.Equal(AGCharacterData.Zombie.ID, PlayerPrefs.GetInt("SkinSelected"));
		Assert.Contains("ZombieGran", screen);
		// The ZombieGran costume adds 2 to the multiplier.
		Assert.Contains("label MultiplierBarLabel: 3x", screen);
	}

	[Fact]
	public void ACoinCostumeIsBoughtWhenTheCoinsSufficeAndRefusedOtherwise()
	{
		Game.NewSave("Coins=20000");
		// The first right arrow's costume is bought and equipped. Buying the next one is then
		// tried with the coins that are left.
		string screen = Game.OnMainMenu("tap btn_Costumes", "wait 1", "tap RightArrowHandler", "wait 1",
			"tap BuyButtonHandler", "wait 1", "tap RightArrowHandler", "wait 1", "tap BuyButtonHandler", "wait 1", "screen");

		// 20,000 less the 15,000 paid for the first costume leaves 5,000. That is too few for the
		// next one, so Zombie stays locked.
		Assert.Equal(5000, PlayerData.Coins);
		Assert.True(AGCharacterData.Wonder.IsUnlocked);
		Assert.Equal(AGCharacterData.Wonder.ID, PlayerPrefs.GetInt("SkinSelected"));
		Assert.Contains("NOT ENOUGH COINS!", screen);
		Assert.False(AGCharacterData.Zombie.IsUnlocked);
	}

	[Fact]
	public void ARealMoneyCostumeGoesToBillingWhichRefuses()
	{
		Game.NewSave();
		AGCharacterData last = AGCharacterData.GetOrderedCharacters().Last();
		// A left arrow from the first costume wraps round to the last one. The test expects that
		// one to be sold for real money.
		string screen = Game.OnMainMenu("tap btn_Costumes", "wait 1", "tap LeftArrowHandler", "wait 1",
			"tap BuyButtonHandler", "wait 1", "screen");

		Assert.Contains("label NameLabel: " + last.Name, screen);
		Assert.Contains("Purchase failed for: " + last.Name, screen);
		// The refused purchase must not unlock the costume.
		Assert.False(last.IsUnlocked);
	}

	[Fact]
	public void ATokenCostumeShowsItsTokenCount()
	{
		Game.NewSave("CharacterToken1=7");
		int rozz = System.Array.IndexOf(AGCharacterData.GetOrderedCharacters(), AGCharacterData.Rozz_Alien);
		string screen = Game.OnMainMenu("tap btn_Costumes", "wait 1");
		// The carousel starts at index 0, so stepping right as many times as Rozz's index centres
		// Rozz. Assigning to screen drops the text gathered before.
		screen = Game.Play(Repeat(rozz, "tap RightArrowHandler", "wait 0.5").Concat(new[] { "screen", "tap BuyButtonHandler", "wait 1" }).ToArray());

		Assert.Contains("label NameLabel: Rozz", screen);
		// The saved token count of 7 is shown against the 25 needed, so the buy is turned down.
		Assert.Contains("7 / 25", screen);
		Assert.Contains("Not Enough Objects", screen);
	}

	[Fact]
	public void PlayFromTheCostumesOfTheDeathMenuPlaysAgain()
	{
		Game.NewSave();
		// The long wait lets the run end so the death menu shows; its costume button is then
		// tapped.
		Game.OnMainMenu("tap btn_Screen", "wait 60", "tap CostumeButtonHandler", "wait 2");
		string screen = Game.Play("tap PlayGameHandle", "wait 2", "screen");

		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.Contains("button PauseButton", screen);
	}

	[Fact]
	public void TheCollectablesScreenShowsCountTiersAndTimeLeftAndBillingRefusesTheBuy()
	{
		// The count is saved under the current theme's own key, so the collectables screen reads
		// 30 of 100.
		Game.NewSave(AGTheme.CurrentTheme.CollectableSaveDataKey + "=30");
		string screen = Game.OnMainMenu("tap btn_CollectableCharacter", "wait 1", "screen", "tap buyCharacter", "wait 1");

		Assert.Contains("label progressLabel: 30 / 100", screen);
		Assert.Matches("label dayRemaining: .*Remaining", screen);
		Assert.Contains("Purchase failed for: " + AGTheme.CurrentTheme.CollectableCharacter.Name, screen);
		// Tiers at 10 and 25 are passed (their prize buttons give way to a tick), 50 and 75 not.
		GameObject[] prizes = NMenuManager.Manager.GetCollectablesMenu().prizeButtons;
		Assert.Equal(new[] { true, true, false, false }, prizes.Select(p => p.activeSelf));
	}
}
