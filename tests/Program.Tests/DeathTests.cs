using UnityEngine;
using Xunit;

/// <summary>
/// Issue 8: death, the resurrection offer, the death menu and pause, played from the main menu.
/// </summary>
public class DeathTests
{
	/// <summary>
	/// A save past the tutorial, the consent form and the gem tutorial, holding gems; the run is
	/// started from the main menu with a tap.
	/// </summary>
	static string StartRun(int gems, params string[] commands)
	{
		Game.NewSave();
		PlayerData.Gems = gems;
		PlayerPrefs.Save();
		Game.OnMainMenu("tap btn_Screen");
		return Game.Play(commands);
	}

	/// <summary>Plays on until the screen shows what is asked for (or a minute passes).</summary>
	static string WaitFor(string shown, float step = 0.5f)
	{
		string screen = null;
		for (float t = 0; t < 60; t += step)
		{
			screen = Game.Play("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture), "screen");
			if (screen.Contains(shown))
				return screen;
		}
		Assert.Fail("never shown: " + shown + " in:\n" + screen);
		return null;
	}

	[Fact]
	public void SaveMeTakesAGemAndRevives()
	{
		StartRun(3);
		string offer = WaitFor("button ButtonSaveMe");
		Assert.Contains("label GemsRequiredLabel: 1", offer);
		string screen = Game.Play("wait 0.5", "tap ButtonSaveMe", "wait 2", "screen");
		Assert.DoesNotContain("ButtonSaveMe", screen);
		Assert.Contains("button PauseButton", screen);
		Assert.Equal(2, PlayerData.Gems);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.False(Object.FindObjectOfType<GamePlayer>().IsDead);
	}

	[Fact]
	public void TheGemTutorialGivesItsGemsOnceAlsoWhenTheCostumeRevivesFree()
	{
		Game.NewSave("GemTutorial=0", "SkinSelected=" + AGCharacterData.ArabPrince.ID);
		Game.OnMainMenu("tap btn_Screen");
		Assert.Contains("label GemsRequiredLabel: FREE", WaitFor("button ButtonSaveMe"));
		Game.Play("wait 0.5", "tap ButtonSaveMe", "wait 2");
		Assert.Equal(GameState.Playing, GameData.GameState);
		// The next death offers the revive again, with no more free gems.
		Assert.Contains("label GemsRemainingLabel: 5", WaitFor("button ButtonSaveMe"));
	}

	[Fact]
	public void TooFewGemsOffersAPackWhoseRefusalClosesAnOfferTappedAsItOpens()
	{
		StartRun(0);
		WaitFor("button ButtonSaveMe", 0.1f);
		Assert.Contains("[MessageBox] NOT ENOUGH GEMS!", Game.Play("tap ButtonSaveMe"));
		string refused = Game.Play("answer yes", "wait 1", "screen");
		Assert.Contains("Purchase failed", refused);
		Assert.Contains("button PlayAgainButton", refused);
		Assert.DoesNotContain("ButtonSaveMe", refused);
		Assert.Equal(0, PlayerData.Gems);
	}

	[Fact]
	public void DeathMenuCountsUpSavesTheRunAndPlaysAgain()
	{
		StartRun(0);
		int coinsBefore = PlayerData.Coins;
		WaitFor("button ButtonSaveMe");
		// The offer runs out and the death menu counts up; a tap finishes the count.
		string counting = WaitFor("button PlayAgainButton");
		string score = "label ScoreValueLabel: " + ((int)GameData.ScoreThisRun).ToString("N0");
		Assert.DoesNotContain(score, counting);
		// The tap puts up the score, distance and coins at once. The count shows the whole
		// score, the tap the rounded one.
		string done = Game.Play("tap PlayAgainButton", "screen");
		Assert.Contains("label DistanceValueLabel: " + GameData.DistanceThisRun.ToString("N0") + "m", done);
		string shown = Game.Play("wait 1", "screen");
		// No token was picked up: no mystery box opens.
		Assert.DoesNotContain("tokenButton", shown);
		Assert.True(shown.Contains(score) || shown.Contains("label ScoreValueLabel: " + GameData.ScoreThisRun.ToString("N0")), shown);
		Assert.True(GameData.ScoreThisRun > 0);
		Assert.Equal((int)GameData.ScoreThisRun, (int)PlayerData.BestScore);
		Assert.Equal(coinsBefore + GameData.CoinsCollectedOnRun, PlayerData.Coins);
		Assert.DoesNotContain("rating prompt", done);

		// Play Again starts a run; the second death asks for a rating, once.
		Assert.Contains("button PauseButton", Game.Play("tap PlayAgainButton", "wait 1", "screen"));
		Assert.Equal(GameState.Playing, GameData.GameState);
		string second = WaitFor("button PlayAgainButton") + Game.Play("wait 3");
		Assert.Contains("rating prompt", second);
		Assert.Contains("button PauseButton", Game.Play("tap PlayAgainButton", "wait 1", "screen"));
		string third = WaitFor("button PlayAgainButton") + Game.Play("wait 3");
		Assert.DoesNotContain("rating prompt", third);
	}

	[Fact]
	public void DeathMenuButtonsOpenTheirScreensAndComeBack()
	{
		StartRun(0);
		WaitFor("button ButtonSaveMe");
		Game.Play("wait 7");
		// The resource pack bought on the death menu: the video takes its button's place, then More Coins.
		Assert.True(AVAndroidInterface.InAppBilling.DeliverPurchaseForTest(AVInAppUnity.DiamondPurchase.AndroidID));
		Assert.Contains("button watchVideoAdButton", Game.Play("answer yes", "answer yes", "wait 1", "screen"));
		// A video closed before its reward leaves the game: back from it, the sound plays again.
		GalriTraUtils.THIS.isVideoLoaded = true;
		Game.Play("tap watchVideoAdButton", "background 0.1");
		GalriTraUtils.THIS.isVideoLoaded = false;
		Assert.True(CameraManager.Instance.MainCamera.audio.isPlaying);
		string social = Game.Play("tap FacebookButton", "answer yes", "tap TwitterButton", "tap SocialTabOpenButton", "wait 1", "tap SocialTabCloseButton", "wait 1");
		Assert.Contains("No Internet", social);
		Assert.DoesNotContain("Exception", social);

		Assert.Contains("button FreeCoinsButton", Game.Play("tap StoreButton", "wait 1", "screen"));
		Assert.Contains("button PlayAgainButton", Game.Play("key Escape", "wait 1", "screen"));
		Assert.Contains("button BuyButtonHandler", Game.Play("tap CostumeButtonHandler", "wait 1", "screen"));
		Assert.Contains("button PlayAgainButton", Game.Play("key Escape", "wait 1", "screen"));
		// More Coins takes the video button's place once the video has been watched.
		GalriTraUtils.THIS.RewardVideoForTest();
		Assert.Contains("Offer_btn", Game.Play("wait 1", "tap MoreCoinsButton", "wait 1", "screen"));
		Assert.Contains("button PlayAgainButton", Game.Play("key Escape", "wait 1", "screen"));

		string home = Game.Play("tap HomeButton", "wait 1", "screen");
		Assert.Contains("button btn_Store", home);
		Assert.Equal(GameState.Menu, GameData.GameState);
	}

	[Fact]
	public void PauseShowsTheRunResumesAfterACountdownAndGoesHome()
	{
		StartRun(0, "wait 4");
		// Resume waits while the mission tabs slide in.
		Game.Play("tap PauseButton", "tap ResumeButton");
		string paused = Game.Play("wait 1", "screen");
		Assert.Contains("label ScoreLabel: " + GameData.ScoreThisRun.ToString("N0"), paused);
		Assert.Contains("button ResumeButton", paused);
		Assert.Contains("label DescriptionLabel: " + Mission.GenerateDescriptionFromMission(Mission.MissionSets[0].MissionA), paused);
		float score = GameData.ScoreThisRun;
		Game.Play("wait 1");
		Assert.Equal(score, GameData.ScoreThisRun);

		string countdown = Game.Play("tap ResumeButton", "wait 0.1", "screen", "wait 1", "screen", "wait 1", "screen");
		Assert.Contains("ResumeCountdownLabel: 3", countdown);
		Assert.Contains("ResumeCountdownLabel: 2", countdown);
		Assert.Contains("ResumeCountdownLabel: 1", countdown);
		Assert.Equal(score, GameData.ScoreThisRun);
		Game.Play("wait 1.5");
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.True(GameData.ScoreThisRun > score);

		Assert.Contains("button MainMenuButton", Game.Play("key Escape", "wait 1", "screen"));
		Assert.Contains("[MessageBox] Main Menu", Game.Play("tap MainMenuButton"));
		Assert.Contains("button btn_Store", Game.Play("answer yes", "wait 1", "screen"));
		Assert.Equal(GameState.Menu, GameData.GameState);
	}

	[Fact]
	public void ALongAbsenceEndsTheRunAndAShortOnePausesIt()
	{
		StartRun(0, "wait 4");
		// The scene's limit is 6 s; a tenth of it keeps the test quick.
		Object.FindObjectOfType<MenuPlay>().resetTimeInMin = 0.01;
		Assert.Contains("button ResumeButton", Game.Play("background 0.1", "wait 1", "screen"));
		Game.Play("tap ResumeButton", "wait 3.5");
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.Contains("button btn_Store", Game.Play("background 1", "wait 1", "screen"));
		Assert.Equal(GameState.Menu, GameData.GameState);
	}
}
