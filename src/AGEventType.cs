/// <summary>
/// Kinds of daily event; for CharacterMultiplierOffset, GameData adds AmountOffset while that
/// character is worn.
/// </summary>
public enum AGEventType
{
	IAPSale,
	IncreaseGachaTokenChance,
	DoubleGachaCharacterTokens,
	CharacterMultiplierOffset,
	JackpotChanceIncrease,
	PastCharacterPurchase
}
