public static class GameConstants
{
	public const int UpgradeMaxLevel = 5;

	public static readonly string VersionNumber = CurrentBundleVersion.version;

	public static bool screenshotMode = false;
	public static bool enableDebugButton = false;
	public static bool ShouldSkipTutorialInEditor = false;

	/// <summary>
	/// Set once a run's distance has been shown on the death screen.
	/// </summary>
	public static bool hasCompletedMeters = false;

	/// <summary>
	/// Speed of the slide clip; the player sets it for the worn character.
	/// </summary>
	public static float AnimationSpeedSlide = 0.7f;

	/// <summary>
	/// The first run's track, one cell per 25 m, matching the tutorial prompts of MenuPlay: punks
	/// at 75 m, jumps at 225, 275 and 325 m, slides at 400, 450 and 500 m, turns left, right and
	/// left at 600, 650 and 700 m, ledges after 725 m, and plain running past the multiplier hint
	/// at 1000 m.
	/// </summary>
	public static readonly enCellType[] TutorialCells = new enCellType[]
	{
		enCellType.Run, enCellType.Run, enCellType.Run,
		enCellType.ChavBash, enCellType.ChavBash, enCellType.ChavBash,
		enCellType.Run, enCellType.Run,
		enCellType.JumpObstacle, enCellType.Run,
		enCellType.JumpObstacle, enCellType.Run,
		enCellType.JumpObstacle, enCellType.Run, enCellType.Run,
		enCellType.DuckObstacle, enCellType.Run,
		enCellType.DuckObstacle, enCellType.Run,
		enCellType.DuckObstacle, enCellType.Run, enCellType.Run, enCellType.Run,
		enCellType.CornerLeft, enCellType.Run,
		enCellType.CornerRight, enCellType.Run,
		enCellType.CornerLeft, enCellType.Run, enCellType.Run,
		enCellType.LedgeLeft, enCellType.Run,
		enCellType.LedgeRight, enCellType.Run, enCellType.Run, enCellType.Run,
		enCellType.Run, enCellType.Run, enCellType.Run, enCellType.Run,
		enCellType.Run, enCellType.Run
	};

	/// <summary>
	/// Resurrections are bought with gems.
	/// </summary>
	public static bool UsingGems()
	{
		return true;
	}

	public static string VersionBase()
	{
		return AGTheme.GetStandardVersion();
	}
}
