/// <summary>
/// Names the power-up kinds, numbered from 0 in the order declared.
/// </summary>
public enum PowerUpType
{
	SlowTime,
	Sprint,
	Invincibility,
	CoinMultiplier,
	Magnet,
	TripleValue,
	DailyTaskLetter,
	MysteryBoxToken,
	CollectablesCharacter
}
