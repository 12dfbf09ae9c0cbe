using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartRunsTheTutorial()
	{
		string screen = Game.Start("wait 3", "screen");
		Assert.Contains("button PauseButton", screen);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.True(GameData.IsInTutorial);
	}

	[Fact]
	public void LaterStartsShowTheMainMenu()
	{
		string screen = Game.StartOnMainMenu("wait 2", "tap closeScreen", "wait 1", "screen");
		Assert.Contains("button btn_Store", screen);
		Assert.Equal(GameState.Menu, GameData.GameState);
	}
}
