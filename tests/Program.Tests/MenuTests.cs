/*
 * Each test plays the game from a fresh save through the typed commands of Game and Player, then
 * checks the printed screen text, PlayerPrefs, GameData and PlayerData. StartOnMainMenu writes the
 * save and restarts on it, so every test begins in its own data folder with a chosen consent
 * state. Escape acts as the back key, and sliders are set through their fields because no command
 * drags them.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 13: options, the consent form, the main menu's own buttons, the back button and the
/// loading screen.
/// </summary>
public class MenuTests
{
	/// <summary>A save past the tutorial, started on the main menu.</summary>
	static string StartOnMainMenu(bool consentPicked, params string[] commands)
	{
		// These pairs are written after NewSave's defaults, so they override them: the gem
		// tutorial is off, and with false the consent flag becomes 0, which lets the form come
		// back.
		Game.NewSave("GemTutorial=0", "hasPickedConsent=" + (consentPicked ? 1 : 0));
		// Restart reloads PlayerPrefs and the Loading scene on the same save; callers usually pass
		// Game.ToMainMenu to close what greets the main menu.
		return Game.Restart(commands);
	}

	[Fact]
	public void OptionsSaveTheSlidersOnBackAndOpenTheirAddresses()
	{
		StartOnMainMenu(true, Game.ToMainMenu);
		Game.Play("tap btn_Options", "wait 1");
		// Both taps run in one call, so the printed output holds both OpenURL lines.
		string links = Game.Play("tap PrivacyPolicyButton", "tap SendFeedbackButton");
		Assert.Contains("OpenURL: https://", links);
		Assert.Contains("OpenURL: mailto:", links);
		Assert.Contains("button YesButton", Game.Play("tap ConsentFormButton", "wait 1", "screen"));
		Assert.Contains("button PrivacyPolicyButton", Game.Play("tap YesButton", "wait 1", "screen"));

		// No typed command drags a slider: the values are set as a drag sets them.
		MenuOptions options = UnityEngine.Object.FindObjectOfType<MenuOptions>();
		// The music value reaches the main camera's audio at once, before Back is tapped.
		options.MusicSlider.sliderValue = 0.25f;
		Assert.Equal(0.25f, CameraManager.Instance.MainCamera.audio.volume);
		options.SoundSlider.sliderValue = 0.5f;
		options.SensitivitySlider.sliderValue = 0.75f;
		Assert.Equal(0.5f, GameData.OptionSensitivity);

		// The slider values are read back only after Back, so this tap is what stores them in
		// PlayerData.
		Assert.Contains("button btn_Store", Game.Play("tap BackButton", "wait 1", "screen"));
		Assert.Equal(0.25f, PlayerData.Music);
		Assert.Equal(0.5f, PlayerData.Sound);
		Assert.Equal(0.75f, PlayerData.Sensitivity);
		Assert.Equal(0.5f, GameData.OptionSoundVolume);
		Game.Play("tap btn_Screen", "wait 1");
		// The saved sensitivity of 0.75 reaches GameData.OptionSensitivity once a run is started
		// with btn_Screen.
		Assert.Equal(0.75f, GameData.OptionSensitivity);
	}

	[Fact]
	public void ConsentFormOpensOverTheScreenUnderItUntilAnsweredAndNotAgain()
	{
		// A fresh save: the tutorial run falls at its first obstacle, the form opens over the death menu.
		string form = Game.Start("wait 25") + Game.Play("key Escape", "wait 1", "screen");
		// A fresh save starts in the tutorial; 25 unsteered seconds end that run, and the printed
		// Debug.Break is expected here.
		Assert.Contains("Debug.Break", form);
		Assert.Contains("button YesButton", form);
		Assert.Contains("button PlayAgainButton", form);

		string answered = Game.Play("tap NoButton", "wait 3", "screen");
		Assert.DoesNotContain("button YesButton", answered);
		Assert.Contains("button PlayAgainButton", answered);
		// The death menu under the form is shown once: the run counts once.
		Assert.Single(Regex.Matches(form + answered, "show Death"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalNumberOfRuns"));
		Assert.Equal(1, PlayerPrefs.GetInt("hasPickedConsent"));
		Assert.Equal(0, PlayerPrefs.GetInt("personalisedAdsAllowed"));

		// This restarts on the same save; because hasPickedConsent is now 1, the form does not
		// open again.
		string again = Game.Restart(Game.ToMainMenu) + Game.Play("screen");
		Assert.Contains("button btn_Store", again);
		Assert.DoesNotContain("button YesButton", again);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndBackReturns()
	{
		string menu = StartOnMainMenu(true, Game.ToMainMenu) + Game.Play("screen");
		// The main menu is fetched before the loop, so its alert objects can be checked both
		// before and after every screen has been visited.
		MenuMain main = NMenuManager.Manager.GetMainMenu();
		Assert.DoesNotContain("btn_GemVideo", menu);
		Assert.Contains("label GemsLabel: 0", menu);
		// The Easter promo button must be present exactly when the current month number is 3.
		Assert.Equal(DateTime.Now.Month == 3, menu.Contains("button btn_EasterPromo"));
		Assert.True(main.MissionAlert.gameObject.activeSelf);
		Assert.True(main.DailyTaskAlert.gameObject.activeSelf);

		// Each pair holds the button to tap and a text that only the opened screen prints.
		string[][] screens =
		{
			new[] { "btn_Store", "button FreeCoinsButton" },
			new[] { "btn_Options", "button PrivacyPolicyButton" },
			new[] { "btn_Costumes", "button BuyButtonHandler" },
			new[] { "btn_Missions", "button AchievementsButton" },
			new[] { "btn_DailyTask", "label TabDayLabel: TODAY" },
			new[] { "btn_CollectableCharacter", "button buyCharacter" },
			new[] { "btn_ComingSoon", "button closeScreen" },
			new[] { "openPopup", "button buyToken" },
			new[] { "btn_DailyEvents", "button btn_Proceed" },
		};
		// Every screen must return to the main menu (btn_Store) through Escape before the next one
		// is opened.
		foreach (string[] s in screens)
		{
			string opened = Game.Play("tap " + s[0], "wait 1", "screen");
			Assert.Contains(s[1], opened);
			string back = Game.Play("key Escape", "wait 1", "screen");
			Assert.DoesNotContain(s[1], back);
			Assert.Contains("button btn_Store", back);
		}
		Assert.False(main.MissionAlert.gameObject.activeSelf);
		Assert.False(main.DailyTaskAlert.gameObject.activeSelf);
	}

	[Fact]
	public void BackOnTheMainMenuAsksToQuit()
	{
		StartOnMainMenu(true, Game.ToMainMenu);
		Assert.Contains("[MessageBox] Are You Sure?", Game.Play("key Escape"));
		Assert.Contains("button btn_Store", Game.Play("answer no", "wait 1", "screen"));
		string quit = Game.Play("key Escape", "answer yes", "wait 1", "screen");
		Assert.DoesNotContain("button btn_Store", quit);
	}

	[Fact]
	public void LoadingScreenTurnsItsSpinnersAndGivesWayToTheMainMenu()
	{
		// The save is made first; the Loading scene is then loaded by hand, without Restart's
		// state reset, so the LoadGame object can be taken after its first frame.
		StartOnMainMenu(true);
		Player.Reset();
		Program.RegisterScenes();
		Application.LoadLevel("Loading");
		Player.RunFrames(1);
		LoadGame loader = UnityEngine.Object.FindObjectOfType<LoadGame>();
		string screen = Player.Drive(Game.ToMainMenu) + Player.Drive("screen");
		Assert.Contains("button btn_Store", screen);
		Assert.Equal("Demo", Application.loadedLevelName);
		float one = loader.loadingRotationSpriteOne.transform.eulerAngles.z;
		float two = loader.loadingRotationSpriteTwo.transform.eulerAngles.z;
		// Both spinners have turned away from zero: the first angle falls between 0.01 and 180,
		// the second between 180 and 359.99.
		Assert.InRange(one, 0.01f, 180f);
		Assert.InRange(two, 180f, 359.99f);
	}
}
