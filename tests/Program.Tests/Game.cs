using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a fresh save in a folder of its own, and drives it with
/// the typed commands.
/// </summary>
public static class Game
{
	/// <summary>The game's shared state as a new process begins, before any test plays.</summary>
	static readonly FieldInfo[] s_GameDataFields = typeof(GameData).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly).ToArray();
	static readonly object[] s_FreshGameData = s_GameDataFields.Select(f => f.GetValue(null)).ToArray();

	public static string Start(params string[] commands)
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
		return Restart(commands);
	}

	/// <summary>
	/// A fresh save past the tutorial, the consent form and the gem tutorial, with these saved ints
	/// ("key=value") too.
	/// </summary>
	public static void NewSave(params string[] saved)
	{
		Start();
		PlayerPrefs.SetInt("FinishedTutorial", 1);
		PlayerPrefs.SetInt("InitalPlay", 1);
		PlayerPrefs.SetInt("hasPickedConsent", 1);
		PlayerPrefs.SetInt("GemTutorial", 1);
		foreach (string pair in saved)
		{
			string[] parts = pair.Split('=');
			PlayerPrefs.SetInt(parts[0], int.Parse(parts[1]));
		}
		PlayerPrefs.Save();
	}

	/// <summary>The month's collectables screen and the day's event greet the main menu: both are closed.</summary>
	public static readonly string[] ToMainMenu = { "wait 2", "tap closeScreen", "wait 1", "tap btn_Cancel", "wait 1" };

	/// <summary>Starts the save, closes what greets the main menu, then runs the commands.</summary>
	public static string OnMainMenu(params string[] commands)
	{
		return Restart(ToMainMenu) + Play(commands);
	}

	/// <summary>Quits and starts again on the same save.</summary>
	public static string Restart(params string[] commands)
	{
		return RestartSeeded(1, commands);
	}

	/// <summary>Like Restart, with another seed for the track.</summary>
	public static string RestartSeeded(int seed, params string[] commands)
	{
		Player.Reset();
		// A new start is a new process: the game's state as it begins, with no run's state or
		// achievement progress left over...
		for (int i = 0; i < s_GameDataFields.Length; i++)
			s_GameDataFields[i].SetValue(null, s_FreshGameData[i]);
		GameData.TileForceSpawnList.Clear();
		FieldInfo progress = typeof(AchievementData.Achievement).GetField("_Progress", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (AchievementData.Achievement a in AchievementData.Achievements)
			progress.SetValue(a, 0);
		PlayerPrefs.Reload();
		// ...and reads the saved costume anew, which the game caches.
		PlayerData.SkinSelected = PlayerPrefs.GetInt("SkinSelected");
		UnityEngine.Random.InitState(seed);
		Program.RegisterScenes();
		Application.LoadLevel("Loading");
		return Player.Drive(commands);
	}

	/// <summary>Goes on with the running game.</summary>
	public static string Play(params string[] commands)
	{
		return Player.Drive(commands);
	}

	public static enCellDir LeftOf(enCellDir direction)
	{
		switch (direction)
		{
		case enCellDir.North: return enCellDir.West;
		case enCellDir.West: return enCellDir.South;
		case enCellDir.South: return enCellDir.East;
		default: return enCellDir.North;
		}
	}

	/// <summary>
	/// Plays on like a player watching the track, until the time is up, the run stops or the
	/// condition holds, and returns what was printed: swipes the way the track turns (the main way
	/// at a junction), jumps jump obstacles and pickups, slides under duck obstacles, and never tilts.
	/// </summary>
	public static string PlayOn(float seconds, Func<bool> until = null)
	{
		StringBuilder shown = new StringBuilder();
		float end = Time.time + seconds;
		stCell turned = null;
		stCell acted = null;
		while (Time.time < end && GameData.GameState == GameState.Playing && (until == null || !until()))
		{
			stCell cell = GameData.PlayerCurrentCell;
			stCell previous = cell.GetNeighbour();
			float timer = GameData.PlayerTimer;
			string command = "wait 0.1";
			if (cell != turned && previous != null && cell.CellDirection != previous.CellDirection && timer < 0.35f)
			{
				command = cell.CellDirection == LeftOf(previous.CellDirection) ? "swipe left" : "swipe right";
				turned = cell;
			}
			else if (cell != acted && timer > 0.26f && (cell.CellType == enCellType.JumpObstacle || cell.CellType == enCellType.JumpGap || cell.CellType == enCellType.DuckJump))
			{
				command = "swipe up";
				acted = cell;
			}
			else if (cell != acted && timer > 0.26f && cell.CellType == enCellType.DuckObstacle)
			{
				command = "swipe down";
				acted = cell;
			}
			else if (cell != acted && cell.PowerUp != null && timer > 0.5f - 0.4f * GameData.PlayerRunSpeed)
			{
				// Pickups float at jump height in the middle of the cell.
				command = "swipe up";
				acted = cell;
			}
			shown.Append(Play(command));
		}
		return shown.ToString();
	}

	/// <summary>Lets the run go on without steering until the condition holds (or 60 s pass).</summary>
	public static void WaitUntil(Func<bool> condition)
	{
		for (int i = 0; i < 600 && !condition(); i++)
			Play("wait 0.1");
	}
}
