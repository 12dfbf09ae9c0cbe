/// <summary>
/// Why a coin left the track, as passed to Coin.Deactivate(CoinDestroyReason).
/// </summary>
public enum CoinDestroyReason
{
	DELETE_ALL,
	PLAYER_PICKUP,
	RECYCLING_TILE
}
