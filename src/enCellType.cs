/// <summary>
/// CornerLeft and CornerRight are only queued in GameData.TileForceSpawnList; the track builds
/// them as a Corner turning that way.
/// </summary>
public enum enCellType
{
	Run,
	Corner,
	CornerLeft,
	CornerRight,
	ChavBash,
	JumpObstacle,
	JumpGap,
	DuckObstacle,
	DuckJump,
	NonJump,
	LedgeLeft,
	LedgeRight,
	TransitionStart,
	TransitionMid,
	TransitionEnd
}
