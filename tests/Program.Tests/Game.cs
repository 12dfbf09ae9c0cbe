using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a fresh save in a folder of its own, and drives it with
/// the typed commands.
/// </summary>
public static class Game
{
	public static string Start(params string[] commands)
	{
		string folder = Path.Combine(Path.GetTempPath(), "granrun-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
		return Restart(commands);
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
		// A new start is a new process: out of the tutorial, at the menu.
		GameData.IsInTutorial = false;
		GameData.GameState = GameState.Menu;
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
}
