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
}
