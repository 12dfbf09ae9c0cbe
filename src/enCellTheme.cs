/// <summary>
/// Theme of a track cell; CurrentPack is its only value, so every cell shares it.
/// </summary>
public enum enCellTheme
{
	CurrentPack
}
