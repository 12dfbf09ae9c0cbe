using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 7, the run: the tutorial, the track and its steering, score and coins, pickups and
/// power-ups, and the consumables, each played with the typed commands.
/// </summary>
public class RunTests
{
	/// <summary>
	/// Starts a save that has played the tutorial, with these saved values ("Key=value"), and
	/// taps Play on the main menu.
	/// </summary>
	static string StartRun(params string[] saved)
	{
		return StartRun(1, saved);
	}

	/// <summary>As above, with the random seed set just before Play is tapped.</summary>
	static string StartRun(int seed, params string[] saved)
	{
		Game.NewSave(new[] { "GemTutorial=0" }.Concat(saved).ToArray());
		string screen = Game.Restart(Game.ToMainMenu);
		UnityEngine.Random.InitState(seed);
		return screen + Game.Play("tap btn_Screen", "wait 0.5");
	}

	/// <summary>Today's word is already spelled, so the track offers power-ups instead of letters.</summary>
	static readonly string WordDay = "DailyTaskWordDay=" + (int)(DateTime.Today - new DateTime(2000, 1, 1)).TotalDays;
	const string WordSpelled = "DailyTaskLetters=99";

	[Fact]
	public void TutorialFollowsItsCellsAndTheNextRunIsNormal()
	{
		string screen = Game.Start("wait 0.5");
		Assert.True(GameData.IsInTutorial);
		csGranRun run = UnityEngine.Object.FindObjectOfType<csGranRun>();
		Assert.Equal(GameConstants.TutorialCells[0], run.m_cells[1].CellType);
		Assert.True(run.m_cells[1].ForcedCellType);

		Game.PlayOn(90, () => !GameData.IsInTutorial);

		Assert.False(GameData.IsInTutorial);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));

		// The next start goes to the main menu, and its run builds a track of its own.
		screen = Game.Restart("wait 2", "tap closeScreen", "wait 1", "tap btn_Cancel", "tap YesButton", "wait 1", "tap btn_Screen", "wait 0.5", "screen");
		Assert.Contains("button PauseButton", screen);
		Assert.False(GameData.IsInTutorial);
		run = UnityEngine.Object.FindObjectOfType<csGranRun>();
		Assert.DoesNotContain(run.m_cells, c => c.ForcedCellType);
	}

	[Fact]
	public void TrackTurnsFrom500AndBranchesFrom1000AndTheWrongSwipeEndsTheRun()
	{
		StartRun();
		csGranRun run = UnityEngine.Object.FindObjectOfType<csGranRun>();
		int firstCorner = 0, firstJunction = 0, mostCells = 0;
		HashSet<stCell> cells = new HashSet<stCell>();
		HashSet<GameObject> models = new HashSet<GameObject>();
		Game.PlayOn(120, () =>
		{
			foreach (stCell cell in run.m_cells)
			{
				cells.Add(cell);
				models.Add(cell.CellModel);
				if (cell.IsCorner() && firstCorner == 0)
					firstCorner = GameData.DistanceThisRun;
				if (cell.CellDirectionSecondary != enCellDir.None && firstJunction == 0)
					firstJunction = GameData.DistanceThisRun;
			}
			mostCells = Math.Max(mostCells, run.m_cells.Count);
			return firstJunction > 0 && GameData.PlayerCurrentCell.CellDirectionSecondary != enCellDir.None && GameData.PlayerTimer > 0.7f;
		});

		// The player took the junction and ran on; the cells behind were recycled all along.
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.InRange(firstCorner, 500, 1000);
		Assert.InRange(firstJunction, 1000, 3000);
		Assert.InRange(mostCells, 5, 12);
		Assert.True(models.Count < cells.Count * 2 / 3, models.Count + " tile models for " + cells.Count + " cells");

		// At the next corner the player swipes the other way and the run ends.
		GamePlayer player = UnityEngine.Object.FindObjectOfType<GamePlayer>();
		Game.PlayOn(60, () => GameData.PlayerCurrentCell.IsCorner() && GameData.PlayerTimer < 0.3f);
		bool left = GameData.PlayerCurrentCell.CellDirection == Game.LeftOf(GameData.PlayerCurrentCell.GetNeighbour().CellDirection);
		Game.Play(left ? "swipe right" : "swipe left", "wait 1");
		Assert.True(player.IsDead);
	}

	[Fact]
	public void HudShowsScoreDistanceAndCoinsOfTheRun()
	{
		StartRun();
		Game.PlayOn(60, () => GameData.DistanceThisRun >= 250);
		string screen = Game.Play("wait 0.1", "screen");

		Assert.Equal(250, GameData.DistanceThisRun);
		Assert.Contains("label DistancePanelLabel: 250m", screen);
		Assert.Contains("label ScoreLabel: " + GameData.ScoreThisRun.ToString("N0"), screen);
		Assert.True(GameData.CoinsCollectedOnRun > 0);
		Assert.Contains("label CoinLabel: " + GameData.CoinsCollectedOnRun.ToString("N0"), screen);
		// Each coin fills the multiplier bar by a hundredth (punks are not met this early).
		Assert.Equal(GameData.CoinsCollectedOnRun / 100f, GameData.MultiplierHeight, 3);
		Assert.Contains("label MultiplierBarLabel: 1x", screen);
	}

	[Fact]
	public void PowerUpsComeWithTheirUpgradeAndLastTheirTimeOrDistance()
	{
		// Magnet and invincibility bought (level 1), the other power-ups not; this month's
		// collectables all found, so only power-ups come.
		Game.Start();
		string collected = AGTheme.CurrentTheme.CollectableSaveDataKey + "=" + MenuCollectables.characterAmount;
		StartRun(2, "Invincibility=1", "Magnet=1", WordDay, WordSpelled, collected);
		HashSet<PowerUpType> spawned = new HashSet<PowerUpType>();
		float magnetFrom = 0, magnetTo = 0, magnetLeft = 0;
		int shieldFrom = 0, shieldTo = 0;
		Game.PlayOn(240, () =>
		{
			foreach (stCell cell in UnityEngine.Object.FindObjectOfType<csGranRun>().m_cells)
				if (cell.PowerUp != null)
					spawned.Add(cell.PowerUp.type);
			// A magnet picked up while one runs starts its time again.
			if (GameData.MagnetTimeRemaining > magnetLeft && magnetTo == 0)
				magnetFrom = Time.time;
			magnetLeft = GameData.MagnetTimeRemaining;
			if (GameData.MagnetTimeRemaining <= 0 && magnetFrom > 0 && magnetTo == 0)
				magnetTo = Time.time;
			if (GameData.IsInvincible && shieldFrom == 0)
				shieldFrom = GameData.DistanceThisRun;
			if (!GameData.IsInvincible && shieldFrom > 0 && shieldTo == 0)
				shieldTo = GameData.DistanceThisRun;
			return shieldTo > 0 && magnetTo > 0;
		});

		Assert.InRange(magnetTo - magnetFrom, PlayerData.MagnetLengths[1] - 0.2f, PlayerData.MagnetLengths[1] + 0.2f);
		Assert.Equal(PlayerData.InvincibilityDistances[1], shieldTo - shieldFrom);
		spawned.ExceptWith(new PowerUpType[] { PowerUpType.Magnet, PowerUpType.Invincibility, PowerUpType.MysteryBoxToken });
		Assert.Empty(spawned);
	}

	[Fact]
	public void CollectableAndDailyLettersArePickedUp()
	{
		// One letter of today's word is left to find, and one of the month's collectables.
		Game.Start();
		int letters = DailyTaskManager.Manager.GetCurrentWord().Length;
		string key = AGTheme.CurrentTheme.CollectableSaveDataKey;
		StartRun(WordDay, "DailyTaskLetters=" + (letters - 1), key + "=" + (MenuCollectables.characterAmount - 1));
		int coins = PlayerData.Coins;

		// A letter taken off the track with another pickup comes again later, a collectable only
		// minutes later.
		Game.PlayOn(300, () => GameData.hasGotCollectableThisRun && !DailyTaskManager.Manager.WordAvailable);
		string screen = Game.Play("screen");

		Assert.True(GameData.hasGotCollectableThisRun);
		// The last collectable of the month is saved and unlocks its costume, as the run shows.
		Assert.Contains("label CollectPanelLabel: " + MenuCollectables.characterAmount + " / ", screen);
		Assert.Contains("label wonTierText: You Unlocked\\n", screen);
		Assert.Equal(MenuCollectables.characterAmount, PlayerPrefs.GetInt(key));
		Assert.True(AGTheme.CurrentTheme.CollectableCharacter.IsUnlocked);
		Assert.False(DailyTaskManager.Manager.WordAvailable);
		Assert.Equal(coins + DailyTaskManager.Rewards[0], PlayerData.Coins);
		// Once the costume is won, the next runs show no collect panel.
		Assert.DoesNotContain("CollectPanelLabel", Game.Restart(Game.ToMainMenu) + Game.Play("tap btn_Screen", "wait 1", "screen"));
	}

	[Fact]
	public void ConsumablesAreUsedAndTheirStockSaved()
	{
		string screen = StartRun("SuperBoost=1", "DoubleJump=1", "Resurrection=1", "SuperResurrection=1", "GemTutorial=1") + Game.Play("screen");
		Assert.Contains("button SuperBoostButton", screen);
		Assert.Contains("button SuperResurrectionButton", screen);
		Assert.Contains("label ResurrectionLabel: 1", screen);

		screen = Game.Play("tap SuperResurrectionButton", "tap SuperBoostButton", "swipe up", "swipe up", "screen");
		Assert.True(GameData.IsSuperResurrectionActive);
		Assert.Equal(0, PlayerData.SuperResurrection);
		Assert.True(GameData.IsSuperBoosting);
		Assert.Equal(0, GameData.SuperBoostQuantity);
		Assert.DoesNotContain("button SuperBoostButton", screen);
		Assert.Equal(0, GameData.DoubleJumpQuantity);

		// After the boost the player stops steering: the orange wings take the first hit.
		Game.PlayOn(60, () => !GameData.IsSuperBoosting);
		Assert.InRange(GameData.DistanceThisRun, PlayerData.SuperBoostDistance, PlayerData.SuperBoostDistance + 100);
		Game.WaitUntil(() => GameData.ResurrectionsThisRun == 1);
		Assert.False(GameData.IsSuperResurrectionActive);

		// Once the cool-down is over, a double tap puts on the wings, which take the next hit.
		Game.PlayOn(10, () => GameData.ResurrectionCooldownLeft <= 0);
		// Two quick swipes up are no double tap.
		Game.Play("swipe up", "swipe up");
		Assert.False(GameData.IsResurrectionActive);
		screen = Game.Play("touch 320 568", "touch 320 568", "screen");
		Assert.True(GameData.IsResurrectionActive);
		Assert.Equal(0, PlayerData.Resurrection);
		Assert.DoesNotContain("ResurrectionLabel", screen);
		Game.WaitUntil(() => GameData.ResurrectionsThisRun == 2);

		// The third hit ends the run; the stock left is saved.
		Game.WaitUntil(() => Game.Play("screen").Contains("button ButtonAreaCancel"));
		Game.Play("wait 1", "tap ButtonAreaCancel", "wait 1");
		Assert.Equal(GameState.Death, GameData.GameState);
		Assert.Equal(0, PlayerData.SuperBoost);
		Assert.Equal(0, PlayerData.DoubleJump);
		Assert.Equal(0, PlayerData.Resurrection);
	}

	[Fact]
	public void AMysteryBoxTokenPickedUpInARunOpensOneBallOverTheDeathMenu()
	{
		Game.Start();
		string collected = AGTheme.CurrentTheme.CollectableSaveDataKey + "=" + MenuCollectables.characterAmount;
		StartRun(WordDay, WordSpelled, collected, "GemTutorial=1");
		Game.PlayOn(300, () => GameData.hasGotMysteryBoxTokenThisRun);
		Assert.True(GameData.hasGotMysteryBoxTokenThisRun);

		// The player stops steering; the death menu counts up, then the box opens.
		string box = "";
		for (int i = 0; i < 120 && !box.Contains("button tokenButton"); i++)
			box = Game.Play("wait 0.5", "screen");
		Assert.Contains("button PlayAgainButton", box);
		string prize = Game.Play("tap tokenButton", "wait 8", "screen");
		Assert.Contains("label rewardLabel: 250x Coins", prize);
		string back = Game.Play("tap MysteryBoxMenu/Panel/closeScreen", "wait 1", "screen");
		Assert.DoesNotContain("rewardLabel", back);
		Assert.Contains("button PlayAgainButton", back);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalNumberOfRuns"));
	}
}
