/*
 * Tests drive the game with typed command strings (taps, waits, key presses, screen dumps). They
 * check the printed screen text and saved values for missions, achievements, the daily word streak
 * and the daily event popup. Every test begins with Game.NewSave. Most then write PlayerData or
 * PlayerPrefs values and reload the main menu so it reads them. Run plays a run and gathers every
 * screen printed along the way, and Home takes the player from the death screen back to the menu.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 11: missions, achievements, the daily word and the daily events, played from the main menu.
/// </summary>
public class MissionTests
{
	/// <summary>
	/// Plays a run as a player watching the track, looking at the screen every second. Stops
	/// steering after the given seconds and returns all that was printed once the player is dead.
	/// </summary>
	internal static string Run(float seconds)
	{
		StringBuilder shown = new StringBuilder(Game.Play("tap btn_Screen", "wait 2"));
		// look holds the game time of the next screen dump; starting it at now makes the first
		// check dump at once.
		float look = Time.time;
		Func<bool> looking = () =>
		{
			// Runs on each PlayOn check and each loop step below; adding 1 to look, rather than
			// resetting it to Time.time, keeps one dump per second even when checks arrive late.
			if (Time.time >= look)
			{
				shown.Append(Game.Play("screen"));
				look += 1;
			}
			// Never true, so PlayOn does not stop early and steers for the full given seconds.
			return false;
		};
		shown.Append(Game.PlayOn(seconds, looking));
		// Once steering stops, the player runs on until killed; 900 steps of 0.1 s cap this at
		// about 90 s of game time, so a run that never ends cannot hang the test.
		for (int i = 0; i < 900 && GameData.GameState == GameState.Playing; i++)
		{
			shown.Append(Game.Play("wait 0.1"));
			looking();
		}
		shown.Append(Game.Play("wait 3"));
		return shown.ToString();
	}

	/// <summary>
	/// From the death screen to the main menu: the first tap skips the counting up.
	/// </summary>
	internal static void Home()
	{
		// The second tap is the one that leaves for the menu, so both are needed.
		Game.Play("tap HomeButton", "wait 1", "tap HomeButton", "wait 2");
		Assert.Equal(GameState.Menu, GameData.GameState);
	}

	[Fact]
	public void FinishingTheLastMissionOfASetMovesOnToTheNextSet()
	{
		Game.NewSave();
		// 495 is five coins short of the 500 the first mission asks for, so a short run finishes
		// it.
		PlayerData.SetIntSecure("MMission 1", 495);
		PlayerData.SetIntSecure("MMission 2", 2000);
		PlayerData.SetIntSecure("MMission 3", 50000);
		PlayerPrefs.Save();
		Game.OnMainMenu();

		string run = Run(10);
		Assert.Contains("label AchievementSubTitleLabel: Collect 500  coins.", run);
		Assert.Contains("label AchievementSubTitleLabel: Set Complete", run);

		Home();
		string missions = Game.Play("tap btn_Missions", "wait 2", "screen");
		Assert.Contains("label DescriptionLabel: Hit 75  punks.", missions);
		Assert.Contains("label DescriptionLabel: Jump 20  times.", missions);
		Assert.Contains("label MissionLabel: 1", missions);

		// Reloading the main menu makes the reopened screen show the next set, index 1.
		string again = Game.OnMainMenu("tap btn_Missions", "wait 2", "screen");
		Assert.Contains("label DescriptionLabel: Collect 200  coins in one run.", again);
		Assert.Equal(1, Mission.CurrentMissionIndex);
		// The counter ends at the mission's 500, not above it.
		Assert.Equal(500, PlayerData.GetIntSecure("MMission 1"));

		// The missions' multiplier, as the missions screen shows it, is added to the next run's.
		int multiplier = int.Parse(Regex.Match(again, "label TotalMultiplierLabel: x(\\d+)").Groups[1].Value);
		Assert.True(multiplier >= 1);
		string next = Game.Play("key Escape", "wait 2", "tap btn_Screen", "wait 1", "screen");
		// The run's own base of 1 is added to the screen's value: for example, x3 on the missions
		// screen gives a 4x bar.
		Assert.Contains("label MultiplierBarLabel: " + (1 + multiplier) + "x", next);
	}

	[Fact]
	public void ARunPast500MetresEarnsBabyStepsAndTheRecordsShow()
	{
		Game.NewSave();
		Game.OnMainMenu();

		string run = Run(40);
		Assert.Contains("label AchievementTitleLabel: Achievement Unlocked", run);
		Assert.Contains("label AchievementSubTitleLabel: Baby Steps", run);
		Assert.True(PlayerData.FurthestDistance >= 500);

		Home();
		string screen = Game.OnMainMenu("tap btn_Missions", "wait 2", "tap AchievementsButton", "wait 2", "screen");
		// N0 adds group separators, so 12345 is expected as "12,345" in an English culture.
		Assert.Contains("label BestScore: " + PlayerData.BestScore.ToString("N0"), screen);
		Assert.Contains("label FarthestDistance: " + PlayerData.FurthestDistance.ToString("N0") + "m", screen);
		Assert.Contains("label TotalCoins: " + PlayerData.TotalCoins.ToString("N0"), screen);
		// Each achievement has its tab: the earned one's icon is lit, the next one's is not.
		Assert.Contains("sprite AchievementIcon: achievement-icon2\nlabel Title: Baby Steps\nlabel Desc: Ran 500 Meters\n", screen);
		Assert.Contains("sprite AchievementIcon: achievement-icon-disabled\nlabel Title: Easy Winnings\n", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("0xB16B00B50"));
	}

	[Fact]
	public void PickingUpTheLastLettersSpellsTheWordAndPaysTheStreaksDay()
	{
		Game.NewSave();
		// Day numbers count whole days from the fixed start, as the daily keys store them.
		int today = (int)(DateTime.Today - new DateTime(2000, 1, 1)).TotalDays;
		PlayerPrefs.SetInt("DailyTaskWordDay", today);
		PlayerPrefs.SetInt("DailyTaskDaysCompleted", 1);
		// Last completed yesterday, so spelling today's word extends the streak from 1 to 2.
		PlayerPrefs.SetInt("DailyTaskLastCompletedDay", today - 1);
		PlayerPrefs.Save();
		Game.OnMainMenu();
		string word = DailyTaskManager.Manager.GetCurrentWord();
		// Leaves two letters to find: a six-letter word stores 4.
		PlayerPrefs.SetInt("DailyTaskLetters", word.Length - 2);
		PlayerPrefs.Save();
		Game.OnMainMenu();

		// Letters are rare: the player runs again until the word is spelled.
		string run = Run(60);
		// At most four runs beyond the first; WordAvailable turns false once the word is spelled.
		for (int i = 0; i < 4 && DailyTaskManager.Manager.WordAvailable; i++)
		{
			Home();
			run += Run(60);
		}
		// Found letters are coloured FFBA00 and missing ones 888888; this snapshot has all letters
		// but the last found.
		Assert.Contains("label LettersLabel: [FFBA00]" + word.Substring(0, word.Length - 1) + "[888888]" + word.Substring(word.Length - 1), run);
		Assert.Contains("label AchievementTitleLabel: Daily Task Complete", run);
		Assert.Contains("label AchievementSubTitleLabel: You earned 500 coins!", run);
		Assert.Equal(2, PlayerPrefs.GetInt("DailyTaskDaysCompleted"));
		Assert.True(PlayerData.Coins >= 500);

		Home();
		string screen = Game.Play("tap btn_DailyTask", "wait 2", "screen");
		// Today's streak day paid 500; the next day offers 1,000.
		Assert.Contains("label ReturnTomorrowAmountLabel: 1,000", screen);
		Assert.Contains("label TimeRemainingLabel: Time Remaining: ", screen);
	}

	[Fact]
	public void ANewDayBringsANewWordAndKeepsTheStreak()
	{
		Game.NewSave();
		// Yesterday's word day makes today's menu load draw a new word.
		int yesterday = (int)(DateTime.Today - new DateTime(2000, 1, 1)).TotalDays - 1;
		PlayerPrefs.SetInt("DailyTaskWordDay", yesterday);
		PlayerPrefs.SetInt("DailyTaskLetters", 4);
		PlayerPrefs.SetInt("DailyTaskDaysCompleted", 1);
		PlayerPrefs.SetInt("DailyTaskLastCompletedDay", yesterday);
		PlayerData.ShowingNewDailyMissionTag = false;
		PlayerPrefs.Save();

		Game.OnMainMenu();
		// The new word brings the main menu's alert back; seeing the word clears it.
		Assert.True(PlayerData.ShowingNewDailyMissionTag);
		string screen = Game.Play("tap btn_DailyTask", "wait 2", "screen");
		Assert.False(PlayerData.ShowingNewDailyMissionTag);
		string word = DailyTaskManager.Manager.GetCurrentWord();
		// All letters in 555555 show that yesterday's 4 letters do not carry over.
		Assert.Contains("label LettersLabel: [555555]" + word, screen);
		Assert.Contains("label TabDayLabel: DAY 1", screen);
		Assert.Contains("label TabDayLabel: TODAY", screen);
		Assert.Contains("label TabCostLabel: 5,000", screen);
	}

	[Fact]
	public void TodaysEventShowsOnceADayAndReopensFromItsButton()
	{
		Game.NewSave();
		// The first start of the day opens the event popup once closeScreen is tapped.
		string shown = Game.Restart("wait 2", "tap closeScreen", "wait 1", "screen");
		string title = "label lbl_Title: " + AGDailyEvents.Instance.CurrentEvent.Name.ToUpper();
		Assert.Contains(title, shown);
		Assert.Contains("label lbl_TimeRemaining: TIME REMAINING: ", shown);
		Assert.Contains("button btn_Store", Game.Play("tap btn_Cancel", "wait 1", "screen"));

		// A second start on the same day does not show the popup again.
		string later = Game.Restart("wait 2", "tap closeScreen", "wait 1", "screen");
		Assert.DoesNotContain(title, later);
		Assert.Contains(title, Game.Play("tap btn_DailyEvents", "wait 1", "screen"));
		string closed = Game.Play("tap btn_Cancel", "wait 1", "screen");
		Assert.Contains("button btn_Store", closed);
		// Cancel closes the reopened popup and returns to the menu.
		Assert.DoesNotContain("button btn_Cancel", closed);
	}
}
