/*
 * Static helpers that add an amount of coins or gems to the player's total and copy the new total
 * into GameData. Each then shows a congratulation box, using singular wording only when the amount
 * is exactly 1, saves preferences, refreshes the menu display and traces the amount.
 */
using UnityEngine;

public class AGRewards
{

	
	public static void AwardCoins(int amount)
	{
		PlayerData.Coins += amount;
		GameData.CoinsToSpend = PlayerData.Coins;
		
		if (amount == 1)
		{
			AVMsgBox.Show("Congratulations", "You earned 1 Coin!");
		}
		else
		{
			AVMsgBox.Show("Congratulations", "You earned " + amount + " Coins!");
		}
		
		AVPrefs.Save();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
				
    TorriRo.Debug.Trace("AwardCoins", amount.ToString());
	}
	
	public static void AwardGems(int amount)
	{
		PlayerData.Gems += amount;
		GameData.GemsToSpend = PlayerData.Gems;
		
		if (amount == 1)
		{
			AVMsgBox.Show("Congratulations", "You earned 1 Gem!");
		}
		else
		{
			AVMsgBox.Show("Congratulations", "You earned " + amount + " Gems!");
		}
		
		AVPrefs.Save();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
    
    TorriRo.Debug.Trace("AwardGems", amount.ToString());
	}
}
