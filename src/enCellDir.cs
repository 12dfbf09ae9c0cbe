/// <summary>
/// The way a cell leads out; None marks a cell with no secondary exit.
/// </summary>
public enum enCellDir
{
	None,
	North,
	East,
	South,
	West
}
