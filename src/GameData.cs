using UnityEngine;
using System.Collections.Generic;

public enum GameState
{
	Menu,
	Playing,
	Pause,
	Death
}

/// <summary>
/// Shared state of the game and of the current run. The mirror values copy the saved player data
/// and are filled by LoadSavedData.
/// </summary>
public static class GameData
{
	#region Game state
	public static GameState GameState = GameState.Menu;

	public static bool IsPaused
	{
		get
		{
			return GameState == GameState.Pause;
		}
	}

	public static bool HasLaunched;
	public static bool HasJustBeenInRun;
	public static bool IsInTutorial;
	public static bool IsCutscenePlaying;
	public static bool IsCameraInCutscene;
	public static bool AllowTilting;
	#endregion

	#region Track
	public static stCell PlayerCurrentCell;

	/// <summary>
	/// How far the player is through the current cell, from 0 to 1.
	/// </summary>
	public static float PlayerTimer;
	public static float PlayerRunSpeed;
	public static float CameraZRotation;
	public static float ThemeChangeTimer;
	public static enCellTheme CurrentTheme;

	/// <summary>
	/// Cell types the track must build next, taken from the front one per cell.
	/// </summary>
	public static List<enCellType> TileForceSpawnList = new List<enCellType>();
	public static readonly bool UsingDistanceCulling = false;
	#endregion

	#region Run
	public static float ScoreThisRun;
	public static int DistanceThisRun;
	public static int CoinsCollectedOnRun;
	public static int CoinsMissed;
	public static int CoinsSpawned;
	public static int ChavsSpawned;
	public static int ChavsBashedOnRun;
	public static int PowerupsCollected;
	public static int ResurrectionsThisRun;
	public static int BoughtResurrectionsThisRun;
	public static int ScoreCoinMultiplier;
	public static int mysteryTokenDistance;
	public static int collectableTokenDistance;

	/// <summary>
	/// Fill of the multiplier bar, from 0 to 1.
	/// </summary>
	public static float MultiplierHeight;
	public static float MultiplierGlowTime;

	public static string CoinHUDString = "0";
	public static string DoubleJumpHUDString = "0";
	public static string ResurrectionHUDString = "0";

	public static bool HitHighscore;
	public static bool HasPostedToFacebook;
	public static bool HasPostedToTwitter;
	public static bool HasSeenDeathScreenThisRun;
	public static bool hasGotMysteryBoxTokenThisRun;
	public static bool hasGotCollectableThisRun;

	/// <summary>
	/// Position in the current chain of punk hits; the nth hit scores n times.
	/// </summary>
	public static int ChavsHit = 1;

	/// <summary>
	/// Punks placed on cells the player has not reached yet.
	/// </summary>
	public static int ChavsAboutToSpawn;
	#endregion

	#region Power-ups
	// The pickup distances start far in the past, so no power-up is running at the first run.
	public static int SprintDistancePickup = -10000;
	public static int InvincibilityDistancePickup = -10000;
	public static int TripleValueDistancePickup = -10000;
	public static int SlowTimePickup = -10000;

	public static float ChavTimeUntilAvailable = 10.0f;
	public static int ChavTilesRemaining;

	public static float TimeSlowRemaining;
	public static float MagnetTimeRemaining;
	public static float ResurrectionTimeLeft;
	public static float ResurrectionCooldownLeft;

	public static bool IsSprinting;
	public static bool IsInvincible;
	public static bool IsBoosting;
	public static bool IsSuperBoosting;
	public static bool IsResurrectionActive;
	public static bool IsSuperResurrectionActive;
	#endregion

	#region Saved data mirrors
	public static int DoubleJumpQuantity;
	public static int ResurrectionQuantity;
	public static int SuperResurrectionQuantity;
	public static int BoostQuantity;
	public static int SuperBoostQuantity;
	public static bool HasDoubleCoinsUpgrade;

	public static int TimeSlowlevel;
	public static int SprintLevel;
	public static int InvincibilityLevel;
	public static int CoinMultiplierLevel;
	public static int MagnetLevel;
	public static int TripleValueLevel;

	public static int CoinsToSpend;
	public static int GemsToSpend;
	public static int BestScore;

	public static float OptionSoundVolume = 1.0f;
	public static float OptionMusicVolume = 1.0f;
	public static float OptionSensitivity = 0.5f;
	#endregion

	public static void LoadSavedData()
	{
		DoubleJumpQuantity = PlayerData.DoubleJump;
		ResurrectionQuantity = PlayerData.Resurrection;
		SuperResurrectionQuantity = PlayerData.SuperResurrection;
		BoostQuantity = PlayerData.Boost;
		SuperBoostQuantity = PlayerData.SuperBoost;
		HasDoubleCoinsUpgrade = PlayerData.GetIntSecure("dblCoins") == 1;

		TimeSlowlevel = PlayerData.TimeSlow;
		SprintLevel = PlayerData.Sprint;
		InvincibilityLevel = PlayerData.Invincibility;
		CoinMultiplierLevel = PlayerData.CoinMultiplier;
		MagnetLevel = PlayerData.Magnet;
		TripleValueLevel = PlayerData.TripleValue;

		CoinsToSpend = PlayerData.Coins;
		GemsToSpend = PlayerData.Gems;
		BestScore = (int)PlayerData.BestScore;

		OptionSoundVolume = PlayerData.Sound;
		OptionMusicVolume = PlayerData.Music;
		OptionSensitivity = PlayerData.Sensitivity;
	}

	/// <summary>
	/// The run's score multiplier: 1, plus the multiplier bar level, plus the costume's bonus, plus
	/// the missions' multiplier (completed achievements and mission sets, as the missions screen
	/// shows it), plus the daily event's offset when the event's character is worn.
	/// </summary>
	public static int GetCurrentInGameMultiplier()
	{
		int multiplier = 1 + ScoreCoinMultiplier + PlayerData.CostumeMultiplierIncrease
			+ AchievementData.CompletedAchievements() + Mission.CurrentMissionIndex;

		AGEvent currentEvent = AGDailyEvents.Instance.CurrentEvent;
		if (currentEvent != null && currentEvent.Type == AGEventType.CharacterMultiplierOffset && currentEvent.ID == PlayerData.SkinSelected)
		{
			multiplier += currentEvent.AmountOffset;
		}

		return multiplier;
	}

	public static void AddScoreToRun(float score)
	{
		ScoreThisRun += score;

		Mission.AddProgressToMissions(MissionType.GainPoints, score);

		// A single-run goal is met by this run's score alone, so its progress jumps to the goal
		// only once the run's total reaches it.
		if (Mission.HasCompletedGoal(MissionType.GainPointsInSingleRun, ScoreThisRun))
		{
			Mission.AddProgressToMissions(MissionType.GainPointsInSingleRun, ScoreThisRun);
		}
	}

	public static void AddDistanceToRun(int distance)
	{
		DistanceThisRun += distance;

		Mission.AddProgressToMissions(MissionType.RunDistance, distance);

		if (PlayerData.SkinSelected != AGCharacterData.Gran.ID)
		{
			Mission.AddProgressToMissions(MissionType.RunDistanceAsOtherCharacter, distance);
		}
	}

	/// <summary>
	/// Doubled with the Double Coins upgrade, and doubled again by chance with the costume's double
	/// coin chance.
	/// </summary>
	public static void AddCoinsToRun(int coins)
	{
		if (coins <= 0)
		{
			return;
		}

		if (HasDoubleCoinsUpgrade)
		{
			coins *= 2;
		}

		if (PlayerData.DoubleCoinChance > 0 && Random.Range(0.0f, 1.0f) < PlayerData.DoubleCoinChance)
		{
			coins *= 2;
		}

		CoinsCollectedOnRun += coins;

		Mission.AddProgressToMissions(MissionType.CollectCoins, coins);

		if (MagnetTimeRemaining > 0)
		{
			Mission.AddProgressToMissions(MissionType.PickupWithMagnet, coins);
		}
	}
}
