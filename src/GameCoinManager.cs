using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manages coin creation and destruction.
/// </summary>
public class GameCoinManager : MonoBehaviour 
{
	/// <summary>
	/// A class representing a set of meshes for each coin value.
	/// </summary>
	[System.Serializable]
	public class CoinSkinPack
	{
		public Mesh CoinLevel1;
		public Mesh CoinLevel2;
		public Mesh CoinLevel3;
	}
	
	/// <summary>
	/// The differents skins available to the player (different from character skins).
	/// </summary>
	public CoinSkinPack[] CoinSkins;
	
	/// <summary>
	/// Reference to the current skin being used.
	/// </summary>
	private CoinSkinPack m_ActiveSkinPack;
	
	/// <summary>
	/// Prefab used to instantiate new coins.
	/// </summary>
	public GameObject CoinPrefab;
	
	/// <summary>
	/// List of coins that are currently active in game.
	/// </summary>
	public LinkedList<Coin> Coins = new LinkedList<Coin>();
	
	/// <summary>
	/// Stack of inactive coins, used in case we need to reuse one.
	/// </summary>
	public Stack<Coin> InactiveCoins = new Stack<Coin>(30);
	
	/// <summary>
	/// Also use this to track coins.
	/// </summary>
	public int CoinIndex = 0;
	
	/// <summary>
	/// How many coins have spawned this run?
	/// </summary>
	public static int CoinsSpawnedThisRun = 0;
	
	/// <summary>
	/// Update the manager. its purpose is to call a function defined in each coin that
	/// updates their position and magnetic behavior.
	/// </summary>
	public void OnUpdate()
	{
		// Iterates backwards so a coin's UpdateCoin may remove it from this cell's list without
		// skipping the next one. Only coins in the player's current cell are updated.
		for (int i = GameData.PlayerCurrentCell.m_Coins.Count - 1; i >= 0; i--)
		{
			GameData.PlayerCurrentCell.m_Coins[i].UpdateCoin();
		}
	}
	
	/// <summary>
	/// Destroy a coin without specifying a reason.
	/// </summary>
	/// <param name="c">A coin active in the game.</param>
	public void DestroyCoin(Coin c)
	{
		c.Deactivate();
		// Coins is a linked list, so Remove searches it from the front and returns false without
		// error when the coin isn't listed.
		Coins.Remove(c);
		// The coin is pushed even if it wasn't in Coins, so calling this twice for one coin puts
		// it on the stack twice and SpawnCoin could hand it out twice.
		InactiveCoins.Push(c);
	}
	
	/// Destroy a coin specifying a reason. Sample usage: this can be used
	/// as notification to achievements. 
	/// <param name="c"></param>
	/// <param name="reason"></param>
	public void DestroyCoin(Coin c, CoinDestroyReason reason)
	{
		c.Deactivate(reason);
		Coins.Remove(c);
		InactiveCoins.Push(c);
	}
	
	/// <summary>
	/// Sets the active skin pack, defined by the player data.
	/// </summary>
	public void SetActiveSkinPack()
	{
		// PlayerData.CoinSkinPack must be a valid index into CoinSkins. This must run before any
		// spawn, since SetRandomCoinValue reads m_ActiveSkinPack.
		m_ActiveSkinPack = CoinSkins[PlayerData.CoinSkinPack];
	}
	
	/// <summary>
	/// Spawns a new coin in the game. First checks if we have one in reserve, if we do,
	/// use that. If not, create a new one and toss it in the list.
	/// </summary>
	/// <param name="x">X position of the new coin.</param>
	/// <param name="y">Y position of the new coin.</param>
	/// <param name="z">Z position of the new coin.</param>
	/// <returns>A new coin.</returns>
	public Coin SpawnCoin(float x, float y, float z)
	{
		return SpawnCoin(new Vector3(x, y, z));
	}
	
	/// <summary>
	/// Spawns a new coin in the game. First checks if we have one in reserve, if we do,
	/// use that. If not, create a new one and toss it in the list.
	/// </summary>
	/// <param name="pos">Position vector of new coin.</param>
	/// <returns>A new coin.</returns>
	public Coin SpawnCoin(Vector3 pos)
	{
		//Variable used to count how many coins per run.
		CoinsSpawnedThisRun++;
		
		//There are inactive coins, we can use those.
		if(InactiveCoins.Count > 0)
		{
			// Reused coins keep their old value and mesh until SetCoinValueAndMesh runs, so it has
			// to come before Activate.
			Coin coin = InactiveCoins.Pop();
			//Update value of the coin.
			SetCoinValueAndMesh(coin);
			//Activate coin at the position.
			coin.Activate(pos);
			//Add it to our list of active coins.
			Coins.AddLast(coin);
			//Return for whatever purpose it is needed.
			return coin;
		}
		//No inactive coins are available. Create a new one, then call this function again.
		CreateCoins(1);
		
		// Recurses once after creating one coin. The inner call counts this spawn again, so this
		// call's count is taken back first.
		CoinsSpawnedThisRun--;
		return SpawnCoin(pos);
	}
	
	/// <summary>
	/// Sets the value and mesh of a coin depending on the active skin pack, game progress.
	/// </summary>
	/// <param name="c">A coin.</param>
	public void SetCoinValueAndMesh(Coin c)
	{
		// Levels above 10 fall through to the level 10 table; negative levels do too.
		switch (GameData.TripleValueLevel)
		{
			case 0:
				SetRandomCoinValue(c, 0);
				break;
			
			case 1:
				SetCoinValueForLevel1(c);
				break;
				
			case 2:
				SetCoinValueForLevel2(c);
				break;
				
			case 3:
				SetCoinValueForLevel3(c);
				break;
				
			case 4:
				SetCoinValueForLevel4(c);
				break;
			
			case 5:
				SetCoinValueForLevel5(c);
				break;
				
			case 6:
				SetCoinValueForLevel6(c);
				break;
				
			case 7:
				SetCoinValueForLevel7(c);
				break;
			case 8:
				SetCoinValueForLevel8(c);
				break;
			case 9:
				SetCoinValueForLevel9(c);
				break;
			case 10:
				SetCoinValueForLevel10(c);
				break;
			default:
				SetCoinValueForLevel10(c);
				break;
				
		}
	}
	
	/// <summary>
	/// Sets the coin value for player level 1. This probably could be combined with below functions.
	/// </summary>
	/// <param name="c">The coin to set.</param>
	public void SetCoinValueForLevel1(Coin c)
	{
		// Thresholds are in the same units as DistanceThisRun and are strict, so exactly 2000
		// still gives max value 1.
		if (GameData.DistanceThisRun > 2000)
		{
			SetRandomCoinValue(c, 2);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel2(Coin c)
	{
		if (GameData.DistanceThisRun > 1500)
		{
			SetRandomCoinValue(c, 2);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel3(Coin c)
	{
		// Higher levels lower the distance needed: at level 3, distance 1800 allows value 2 and
		// 2100 allows value 3.
		if (GameData.DistanceThisRun > 2000)
		{
			SetRandomCoinValue(c, 3);
		}
		else if (GameData.DistanceThisRun > 1500)
		{
			SetRandomCoinValue(c, 2);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel4(Coin c)
	{
		if (GameData.DistanceThisRun > 1500)
		{
			SetRandomCoinValue(c, 3);
		}
		else if (GameData.DistanceThisRun > 1000)
		{
			SetRandomCoinValue(c, 2);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel5(Coin c)
	{
		if (GameData.DistanceThisRun > 750)
		{
			SetRandomCoinValue(c, 3);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel6(Coin c)
	{
		if (GameData.DistanceThisRun > 500)
		{
			SetRandomCoinValue(c, 3);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel7(Coin c)
	{
		if (GameData.DistanceThisRun > 250)
		{
			SetRandomCoinValue(c, 3);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel8(Coin c)
	{
		if (GameData.DistanceThisRun > 150)
		{
			SetRandomCoinValue(c, 3);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel9(Coin c)
	{
		if (GameData.DistanceThisRun > 100)
		{
			SetRandomCoinValue(c, 3);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	public void SetCoinValueForLevel10(Coin c)
	{
		// At level 10 any distance above zero allows value 3 coins.
		if (GameData.DistanceThisRun > 0)
		{
			SetRandomCoinValue(c, 3);
		}
		else
		{
			SetRandomCoinValue(c, 0);
		}
	}
	
	/// <summary>
	/// Set the coin value and mesh, depending on the max value
	/// </summary>
	/// <param name="c">The coin to set the value.</param>
	/// <param name="maxValue">The maximum value this coin will have.</param>
	public void SetRandomCoinValue(Coin c, int maxValue)
	{
		//Probability for value two coins.
		if(maxValue >= 2)
		{
			// Value 2 is rolled first: 15 in 100, or 25 in 100 for the Banana skin.
			if (Random.Range(0, 100) < 15 + ((PlayerData.SkinSelected != AGCharacterData.Banana.ID) ? 0 : 10))
			{
				c.MonetaryValue = 2;
				c.meshFilter.mesh = m_ActiveSkinPack.CoinLevel2;
				return;
			}
		}
		// Value 3 is only tried if the value 2 roll failed. With maxValue 3 the chances are 15%,
		// then 85% × 15% ≈ 12.75% for value 3 and about 72% for value 1 (Banana: 25%, 18.75%,
		// 56.25%).
		if(maxValue >= 3)
		{
			//Probability for value three coins.
			if (Random.Range(0, 100) < 15 + ((PlayerData.SkinSelected != AGCharacterData.Banana.ID) ? 0 : 10))
			{
				c.MonetaryValue = 3;
				c.meshFilter.mesh = m_ActiveSkinPack.CoinLevel3;
				return;
			}
		}
		//Default value of one.
		c.MonetaryValue = 1;
		// Also reached for any maxValue below 2, so level 0 and short distances always give value
		// 1.
		c.meshFilter.mesh = m_ActiveSkinPack.CoinLevel1;
	}
	
	/// <summary>
	///  This function destroys all coins for some reason.
	/// </summary>
	public void DestroyAllCoins()
	{
		CoinsSpawnedThisRun = 0;
		
		//this could be a while loop too.
		for (int i = Coins.Count - 1; i >= 0; i--)
		{
			// Each call removes the first node, so Coins.First stays valid. The counter only fixes
			// how many times this loops.
			DestroyCoin(Coins.First.Value, CoinDestroyReason.DELETE_ALL);
		}
	}
	
	/// <summary>
	/// Presumably used to create more inactive coins.
	/// </summary>
	/// <param name="maxCoins">Max number of coins to create.</param>
	public void CreateCoins(int maxCoins)
	{
		for (int i = 0; i < maxCoins; i++)
		{
			// The prefab must not already have a Coin component, or AddComponent adds a second
			// one.
			GameObject coin = Instantiate(CoinPrefab) as GameObject;
			Coin c = coin.AddComponent<Coin>();
			InactiveCoins.Push(c);
			// Parenting to the manager keeps pooled coins under one object in the hierarchy.
			c.transform.parent = transform;
		}
	}
}
