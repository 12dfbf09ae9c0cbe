/*
 * Holds the shop prices, upgrade tables and saved player state as static members, plus a
 * weekend-sale clock in SaleManager. Most properties map one-to-one onto a PlayerPrefs key, stored
 * either plainly or through the Secure helpers, which pass the key through
 * AVUtility.ScrambleStringFlip. The upgrade getters index the level tables with GameData levels
 * and add bonuses picked by the cached skin in _SkinSelected. Only the SkinSelected property fills
 * that cache, so it must be read or set before the bonus getters see the real skin. Most setters
 * leave the write to disk to SaveAll, and a few call PlayerPrefs.Save themselves.
 */
using UnityEngine;
using System;
using TorriRo;

/// <summary>
/// Every member is static, so the class is used as a global store and is never instantiated for its
/// data.
/// </summary>
public class PlayerData
{
	//Configurations

	
	public const string FacebookLikeKey = "liktK";
	public const string TwitterLikeKey = "likfK";
	public const string TwitterFollowKey = "twtfolK";
	public const string TwitterTweetKey = "twttwtK";

	//SKIN PRICES
	public const int SkinBPrice = 15000;
	public const int SkinCPrice = 20000;
	public const int SkinDPrice = 25000;
	public const int SkinEPrice = 30000;
	public const int SkinHPrice = 50000;
	public const int SkinIPrice = 60000;
	public const int SkinJPrice = 70000;
	
	public const int SkinBarbarianPrice = 50000;
	public const int SkinSuperheroPrice = 100000;
	public const int SkinCaptainCuddlesPrice = 300000;
	public const int SkinArabPrincePrice = 900000;
	public const int SkinGingerbreadManPrice = 75000;
	public const int SkinCupidPrice = 75000;
	public const int SkinEasterBunnyPrice = 75000;
	public const int SkinFootballerPrice = 75000;
	public const int SkinIndiaPrice = 75000;
	public const int SkinAlienPrice = 75000;
	public const int SkinJudoGirlPrice = 75000;
	public const int SkinHotDogGuyPrice = 75000;
	public const int SkinGoKarterPrice = 75000;
	public const int SkinSkeletonPrice = 75000;
	public const int SkinCricketPrice = 100000;
	public const int SkinSlumboyPrice = 75000;

	public const int SkinMonthlyPrice = 75000;

	
	public const int ResurrectionGemPrice = 5;

	/// <summary>
	/// Each price table has 11 entries, the same length as the effect tables further down, so one
	/// level index can address both; entries 7 to 10 hold 0.
	/// </summary>
	public static int[] TimeSlowPrices =           new int[]{ 500, 1000, 2500, 5000, 10000, 30000, 60000, 0, 0, 0, 0};
	public static int[] SprintPrices =             new int[]{ 500, 1000, 2500, 5000, 10000, 30000, 60000, 0, 0, 0, 0};
	public static int[] InvincibilityPrices =      new int[]{ 500, 1000, 2500, 5000, 10000, 30000, 60000, 0, 0, 0, 0};

	public static int[] CoinMultiplierPrices = new int[]{ 800, 1750, 5000, 9000, 17500, 35000, 90000, 0, 0, 0, 0};
	public static int[] MagnetPrices =  new int[]{ 500, 1000, 2500, 5000, 10000, 30000, 60000, 0, 0, 0, 0};
	public static int[] TripleValuePrices = new int[]{ 750, 1500, 4000, 7500, 15000, 35000, 90000, 0, 0, 0, 0};
	
	/// <summary>
	/// Unlike the consts above, these are mutable statics, so other code can change them at
	/// runtime.
	/// </summary>
	public static int ResurrectionPrice = 2000;
	public static int SuperResurrectionPrice = 10000;
	public static int DoubleJumpPrice = 200;
	public static int BoostPrice = 2000;
	public static int SuperBoostPrice = 5000;
	/// <summary>
	/// Static initializers run in textual order, so DoubleJumpPrice is already 200 here and this
	/// becomes 200 * 50 = 10000; moved above DoubleJumpPrice it would read 0.
	/// </summary>
	public static int PermaDoubleJumpPrice = DoubleJumpPrice * 50;
	public static int PermaBoostPrice = 150000;
	public static int PermaSuperBoostPrice = 350000;

	public static int MysteryBoxPrice = 750;
	public static int MysteryBoxMorePrice = 7000;

	/// <summary>
	/// Effect tables are indexed directly by GameData levels, so a level outside 0..10 throws
	/// IndexOutOfRangeException in the getters below.
	/// </summary>
	public static float[] TimeSlowLengths = new float[]{5.0f, 6.0f,7.0f, 8.0f, 10.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 22.0f};
	public static int[] SprintDistances =    new int[]{100,    200,  300,  400,   500,   600,   700,   800,   900,   1000, 1100};
	public static int[] InvincibilityDistances =   new int[]{100,    200,  300,  400,   500,   600,   700,   800,   900,   1000, 1100};
	
	public static float[] CoinMultiplierAmounts = new float[]{1.02f, 1.04f, 1.06f, 1.08f, 1.10f, 1.12f, 1.14f, 1.16f, 1.18f, 1.20f, 1.22f};
	public static float[] MagnetLengths = new float[]{5.0f, 6.0f,7.0f, 8.0f, 10.0f, 11.0f, 12.0f, 13.0f, 14.0f, 15.0f, 16.0f};
	public static int[] TripleValueDistances =   new int[]{100,    200,  300,  400,   500,   600,   700,   800,   900,   1000, 1100};

	public static int BoostDistance = 1000;
	public static int SuperBoostDistance = 2500;
	
	/// <summary>
	/// Table value plus the skin bonus, e.g. TimeSlowlevel 0 with the Penguin skin gives 5.0 + 5 =
	/// 10.0.
	/// </summary>
	public static float SlowTime
	{
		get
		{
			return TimeSlowLengths[GameData.TimeSlowlevel] + TimeSlowIncrease;
		}
	}
	
	/// <summary>
	/// Adds a flat 250 for the Hippy skin, e.g. InvincibilityLevel 2 gives 300 + 250 = 550.
	/// </summary>
	public static int InvincibilityDistance
	{
		get
		{
			return InvincibilityDistances[GameData.InvincibilityLevel] + (_SkinSelected != AGCharacterData.Hippy.ID ? 0 : 250);
		}
	}
	
	public static float MagnetTime
	{
		get
		{
			return MagnetLengths[GameData.MagnetLevel] + MagnetTimeIncrease;
		}
	}
	/// <summary>
	/// Shared by the SkaterGirl and Penguin skins: either one adds 5 to the magnet length.
	/// </summary>
	public static float MagnetTimeIncrease
	{
		get
		{
			return _SkinSelected != AGCharacterData.SkaterGirl.ID && _SkinSelected != AGCharacterData.Penguin.ID? 0 : 5;
		}
	}

	/// <summary>
	/// Penguin is the only skin here, so it boosts both slow time and magnet time.
	/// </summary>
	public static float TimeSlowIncrease
	{
		get
		{
			return _SkinSelected != AGCharacterData.Penguin.ID ? 0 : 5;
		}
	}
	
	/// <summary>
	/// Checked in order and the first match wins: Ninja gives 1.25, Superhero 2, and any other skin
	/// the neutral 1.
	/// </summary>
	public static float PunkPointMultiplier
	{
		get
		{
			if(_SkinSelected == AGCharacterData.Ninja.ID)
			{
				return 1.25f;
			}
			else if(_SkinSelected == AGCharacterData.Superhero.ID)
			{
				return 2;
			}
			return 1;
		}
	}
	
	/// <summary>
	/// An additive chance bonus of 0.1 for CaptainCuddles; every other skin adds 0.
	/// </summary>
	public static float PowerupChanceIncrease
	{
		get
		{
			return _SkinSelected != AGCharacterData.CaptainCuddles.ID ? 0 : 0.1f;
		}
	}
	/// <summary>
	/// Barbarian doubles and Rio_Footballer triples; any other skin returns the neutral factor 1.
	/// </summary>
	public static float PunkCoinMultiplier
	{
		get
		{
			if(_SkinSelected == AGCharacterData.Barbarian.ID)
			{
				return 2;
			}
			else if(_SkinSelected == AGCharacterData.Rio_Footballer.ID)
			{
				return 3;
			}
			return 1;
		}
	}
	public static float CupidCoinMultiplier
	{
		get
		{
			return _SkinSelected != AGCharacterData.Cupid.ID ? 1 : 2;
		}
	}
	
	/// <summary>
	/// An additive bonus of 0.3 for GingerbreadMan, and 0 otherwise.
	/// </summary>
	public static float SprintChanceIncrease
	{
		get
		{
			return _SkinSelected != AGCharacterData.GingerbreadMan.ID ? 0 : 0.3f;
		}
	}
	
	
	public static float DoubleCoinChance
	{
		//Snowman
		get
		{
			return _SkinSelected != AGCharacterData.Snowman.ID ? 0 : 0.25f;
		}
	}
	
	/// <summary>
	/// Two separate speed factors, 1.2 for EasterBunny and 1.4 for Micky_Gokart; each is 1 for any
	/// other skin.
	/// </summary>
	public static float FasterSpeed
	{
		get
		{
			return _SkinSelected != AGCharacterData.EasterBunny.ID ? 1 : 1.2f;
		}
	}

	public static float FasterSpeed2
	{
		get
		{
			return _SkinSelected != AGCharacterData.Micky_Gokart.ID ? 1 : 1.4f;
		}
	}
	
	/// <summary>
	/// An integer added to a multiplier rather than a factor, so the neutral case is 0: Wonder 1,
	/// Zombie 2, Panda 5, Cricket 6.
	/// </summary>
	public static int CostumeMultiplierIncrease
	{
		get
		{
			if(_SkinSelected == AGCharacterData.Wonder.ID)
			{
				return 1;
			}
			else if(_SkinSelected == AGCharacterData.Zombie.ID)
			{
				return 2;
			}
			else if(_SkinSelected == AGCharacterData.Panda.ID)
			{
				return 5;
			}
			else if(_SkinSelected == AGCharacterData.Cricket.ID)
			{
				return 6;
			}
			else
			{
				return 0;
			}
		}
	}
	//PLAYER STUFF
	
	private static int _SkinSelected = -1;
	
	/// <summary>
	/// Pet state lives only in these statics; nothing in this class saves or loads it, so it starts
	/// false and 0 on each run unless other code sets it.
	/// </summary>
	public static bool PetSiameseCatUnlocked = false;
	public static int PetSiameseCatDistance = 0;
	public static bool PetChihuahuaDogUnlocked = false;
	public static int PetChihuahuaDogDistance = 0;
	public static bool PetClaudeTheCrabUnlocked = false;
	public static int PetClaudeTheCrabDistance = 0;
	public static bool PetToySoldierUnlocked = false;
	public static int PetToySoldierDistance = 0;
	public static bool PetAngryGrandadUnlocked = false;
	public static int PetAngryGrandadDistance = 0;
	
	/// <summary>
	/// Writes every pending PlayerPrefs change to disk, including those from setters that do not
	/// call Save themselves.
	/// </summary>
	public static void SaveAll()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Looks up the scrambled form of the key, and only a stored 1 counts as true, so any other
	/// number or a missing key reads false.
	/// </summary>
	public static bool GetBoolSecure(string val)
	{
		return PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val)) == 1;
	}
	/// <summary>
	/// Same as above, but a missing key falls back to defaultVal, which is encoded as 1 or 0 before
	/// the comparison.
	/// </summary>
	public static bool GetBoolSecure(string val, bool defaultVal)
	{
		return PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val), defaultVal == true ? 1 : 0) == 1;
	}
	/// <summary>
	/// Stores true as 1 and false as 0 under the scrambled key, the same encoding both
	/// GetBoolSecure overloads compare against.
	/// </summary>
	public static void SetBoolSecure(string val, bool flag)
	{
		PlayerPrefs.SetInt(AVUtility.ScrambleStringFlip(val), flag == true ? 1 : 0);
	}
	
	/// <summary>
	/// Reads the int stored under the scrambled key, then scrambles its text form and compares it
	/// with the copy stored under the plain key. If SetIntSecure("GemValue", 40) wrote both
	/// entries, the check passes and 40 is returned, as long as ScrambleStringFlip gives the same
	/// output for the same input. If either entry was changed on its own, the result is 0.
	/// </summary>
	public static int GetIntSecure(string val)
	{
		int value = PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val));
		if(AVUtility.ScrambleStringFlip(value + "") == PlayerPrefs.GetString(val))
			return value;
		
		return 0;
	}
	/// <summary>
	/// Writes the two entries GetIntSecure checks against each other: the number under the
	/// scrambled key and the scrambled text of the number under the plain key. Both must be written
	/// together, or reads return 0.
	/// </summary>
	public static void SetIntSecure(string val, int num)
	{
		PlayerPrefs.SetInt(AVUtility.ScrambleStringFlip(val), num);
		PlayerPrefs.SetString(val, AVUtility.ScrambleStringFlip(num + ""));
	}
	
	/// <summary>
	/// These social flags use the plain keys above with a default of 0, so they skip the scrambled
	/// pair check used for gems and special skins.
	/// </summary>
	public static int FacebookLiked  
	{
	   get
	   {
	        return PlayerPrefs.GetInt(FacebookLikeKey, 0);
	   }
	    set
	    {
	        PlayerPrefs.SetInt(FacebookLikeKey, value);
		}
	}

	public static int TwitterLiked  
	{
	   get
	   {
	        return PlayerPrefs.GetInt(TwitterLikeKey, 0);
	   }
	    set
	    {
	        PlayerPrefs.SetInt(TwitterLikeKey, value);
		}
	}
	
	public static int TwitterFollowed  
	{
	   get
	   {
	        return PlayerPrefs.GetInt(TwitterFollowKey, 0);
	   }
	    set
	    {
	        PlayerPrefs.SetInt(TwitterFollowKey, value);
		}
	}

	/// <summary>
	/// Kept as a string, so its format is whatever the caller writes.
	/// </summary>
	public static string TwitterTweetTime  
	{
	   get
	   {
	        return PlayerPrefs.GetString(TwitterTweetKey, string.Empty);
	   }
	    set
	    {
	        PlayerPrefs.SetString(TwitterTweetKey, value);
		}
	}
	
	/// <summary>
	/// The setter flushes to disk at once, so the count is kept even if the game closes before
	/// SaveAll.
	/// </summary>
	public static int NumTimesPlayed
	{
		get
		{
			return PlayerPrefs.GetInt("TimesPlayed", 0);
		}
		set
		{
			PlayerPrefs.SetInt("TimesPlayed", value);
			
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Text of NumTimesPlayed passed through AVUtility.RoundToNumber with 100.
	/// </summary>
	public static string NumTimesPlayedBracketed
	{
		get
		{
			return AVUtility.RoundToNumber(NumTimesPlayed,100).ToString();
		}
	}
	public static int AskedToRate
	{
		get
		{
			return PlayerPrefs.GetInt("Rated", 0);
		}
		set
		{
			PlayerPrefs.SetInt("Rated", value);
		}
	}
	
	/// <summary>
	/// Returned by the getters when the key has never been written.
	/// </summary>
	private const float DefaultSensitivity = 0.5f;
	public static float Sensitivity
	{
		get
		{
			return PlayerPrefs.GetFloat("Sensitivity", DefaultSensitivity);
		}
		set
		{
			PlayerPrefs.SetFloat("Sensitivity", value);
		}
	}
	
	private const float DefaultMusicLevel = 1.0f;
	public static float Music
	{
		get
		{
			return PlayerPrefs.GetFloat("Music", DefaultMusicLevel);
		}
		set
		{
			PlayerPrefs.SetFloat("Music", value);
		}
	}
	
	private const float DefaultSoundLevel = 1.0f;
	public static float Sound
	{
		get
		{
			return PlayerPrefs.GetFloat("Sound", DefaultSoundLevel);
		}
		set
		{
			PlayerPrefs.SetFloat("Sound", value);
		}
	}
	
	/// <summary>
	/// GetInt without a default returns 0 for a missing key, and the same holds for the plain
	/// counters below.
	/// </summary>
	public static int Tutorial
	{
		get
		{
			return PlayerPrefs.GetInt("Tutorial");
		}
		set
		{
			PlayerPrefs.SetInt("Tutorial", value);
		}
	}

	/// <summary>
	/// Coins is a plain int that anything can overwrite, while Gems below uses the paired entries
	/// and reads 0 if they disagree.
	/// </summary>
	public static int Coins
	{
		get
		{
			return PlayerPrefs.GetInt("Coins");
		}
		set
		{
			PlayerPrefs.SetInt("Coins", value);
		}
	}
	
	public static int Gems
	{
		get
		{
			return GetIntSecure("GemValue");
		}
		set
		{
			SetIntSecure("GemValue", value);
		}
	}
	
	public static int FurthestDistance
	{
		get
		{
			return PlayerPrefs.GetInt("FurthestDistance");
		}
		set
		{
			PlayerPrefs.SetInt("FurthestDistance", value);
		}
	}
	
	public static int MostCoins
	{
		get
		{
			return PlayerPrefs.GetInt("MostCoins");
		}
		set
		{
			PlayerPrefs.SetInt("MostCoins", value);
		}
	}
	
	public static int TotalDistance
	{
		get
		{
			return PlayerPrefs.GetInt("TotalDistance");
		}
		set
		{
			PlayerPrefs.SetInt("TotalDistance", value);
		}
	}

	/// <summary>
	/// Exposed as a float but stored as an int, so the cast drops the fraction toward zero: setting
	/// 1234.9 then reading gives 1234.
	/// </summary>
	public static float BestScore
	{
		get
		{
			return PlayerPrefs.GetInt("BestScore");
		}
		set
		{
			PlayerPrefs.SetInt("BestScore", (int)value);
		}
	}
	
	public static int TotalCoins
	{
		get
		{
			return PlayerPrefs.GetInt("TotalCoins");
		}
		set
		{
			PlayerPrefs.SetInt("TotalCoins", value);
		}
	}
	
	/// <summary>
	/// From here to PermaResurrection, each property is one plain int under a key equal to its own
	/// name.
	/// </summary>
	public static int TimeSlow
	{
		get
		{
			return PlayerPrefs.GetInt("TimeSlow");
		}
		set
		{
			PlayerPrefs.SetInt("TimeSlow", value);
		}
	}
	
	public static int Sprint
	{
		get
		{
			return PlayerPrefs.GetInt("Sprint");
		}
		set
		{
			PlayerPrefs.SetInt("Sprint", value);
		}
	}
	
	public static int Invincibility
	{
		get
		{
			return PlayerPrefs.GetInt("Invincibility");
		}
		set
		{
			PlayerPrefs.SetInt("Invincibility", value);
		}
	}
	
	public static int CoinMultiplier
	{
		get
		{
			return PlayerPrefs.GetInt("CoinMultiplier");
		}
		set
		{
			PlayerPrefs.SetInt("CoinMultiplier", value);
		}
	}
	
	public static int Magnet
	{
		get
		{
			return PlayerPrefs.GetInt("Magnet");
		}
		set
		{
			PlayerPrefs.SetInt("Magnet", value);
		}
	}
	
	public static int TripleValue
	{
		get
		{
			return PlayerPrefs.GetInt("TripleValue");
		}
		set
		{
			PlayerPrefs.SetInt("TripleValue", value);
		}
	}
	
	public static int DoubleJump
	{
		get
		{
			return PlayerPrefs.GetInt("DoubleJump");
		}
		set
		{
			PlayerPrefs.SetInt("DoubleJump", value);
		}
	}
	
	public static int Resurrection
	{
		get
		{
			return PlayerPrefs.GetInt("Resurrection");
		}
		set
		{
			PlayerPrefs.SetInt("Resurrection", value);
		}
	}
	
	public static int SuperResurrection
	{
		get
		{
			return PlayerPrefs.GetInt("SuperResurrection");
		}
		set
		{
			PlayerPrefs.SetInt("SuperResurrection", value);
		}
	}
	
	public static int Boost
	{
		get
		{
			return PlayerPrefs.GetInt("Boost");
		}
		set
		{
			PlayerPrefs.SetInt("Boost", value);
		}
	}
	
	public static int SuperBoost
	{
		get
		{
			return PlayerPrefs.GetInt("SuperBoost");
		}
		set
		{
			PlayerPrefs.SetInt("SuperBoost", value);
		}
	}
	
	public static int PermaDoubleJump
	{
		get
		{
			return PlayerPrefs.GetInt("PermaDoubleJump");
		}
		set
		{
			PlayerPrefs.SetInt("PermaDoubleJump", value);
		}
	}
	
	public static int PermaBoost
	{
		get
		{
			return PlayerPrefs.GetInt("PermaBoost");
		}
		set
		{
			PlayerPrefs.SetInt("PermaBoost", value);
		}
	}
	
	public static int PermaSuperBoost
	{
		get
		{
			return PlayerPrefs.GetInt("PermaSuperBoost");
		}
		set
		{
			PlayerPrefs.SetInt("PermaSuperBoost", value);
		}
	}
	
	public static int PermaResurrection
	{
		get
		{
			return PlayerPrefs.GetInt("PermaResurrection");
		}
		set
		{
			PlayerPrefs.SetInt("PermaResurrection", value);
		}
	}
	
	/// <summary>
	/// Lazily loads and caches the skin ID in _SkinSelected, the same field the bonus getters above
	/// read directly.
	/// </summary>
	public static int SkinSelected
	{
		get
		{
			// -1 marks "not loaded yet". A missing key loads as 0, and a stored -1 would simply be
			// re-read on every call.
			if(_SkinSelected == -1)
				_SkinSelected =  PlayerPrefs.GetInt("SkinSelected");
			
			return _SkinSelected;
		}
		set
		{
			// Writes the key and the cache together, so the bonus getters use the new skin at once
			// without another read.
			PlayerPrefs.SetInt("SkinSelected", value);
			_SkinSelected = value;
		}
	}
	
	
	
	/// <summary>
	/// The skins from A through Ninja are plain ints; from SkinBarbarianUnlocked on, skins go
	/// through the scrambled pair and read 0 if the two copies disagree.
	/// </summary>
	public static int SkinAUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinAUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinAUnlocked", value);
		}
	}
	
	public static int SkinBUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinBUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinBUnlocked", value);
		}
	}
	
	public static int SkinCUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinCUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinCUnlocked", value);
		}
	}
	
	public static int SkinDUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinDUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinDUnlocked", value);
		}
	}
	
	public static int SkinEUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinEUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinEUnlocked", value);
		}
	}
	
	public static int SkinFUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinFUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinFUnlocked", value);
		}
	}
	
	public static int SkinGUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinGUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinGUnlocked", value);
		}
	}
	
	public static int SkinHUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinHUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinHUnlocked", value);
		}
	}
	
	public static int SkinGirlUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinGirlUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinGirlUnlocked", value);
		}
	}
	
	public static int SkinNinjaUnlocked
	{
		get
		{
			return PlayerPrefs.GetInt("SkinNinjaUnlocked");
		}
		set
		{
			PlayerPrefs.SetInt("SkinNinjaUnlocked", value);
		}
	}
	
	public static int SkinBarbarianUnlocked
	{
		get
		{
			return GetIntSecure("SkinBarbarianUnlocked");
		}
		set
		{
			SetIntSecure("SkinBarbarianUnlocked", value);
		}
	}
	
	public static int SkinCaptainCuddlesUnlocked
	{
		get
		{
			return GetIntSecure("SkinCaptainCuddlesUnlocked");
		}
		set
		{
			SetIntSecure("SkinCaptainCuddlesUnlocked", value);
		}
	}
	
	public static int SkinArabPrinceUnlocked
	{
		get
		{
			return GetIntSecure("SkinArabPrinceUnlocked");
		}
		set
		{
			SetIntSecure("SkinArabPrinceUnlocked", value);
		}
	}
	
	public static int SkinSnowmanUnlocked
	{
		get
		{
			return GetIntSecure("SkinSnowmanUnlocked");
		}
		set
		{
			SetIntSecure("SkinSnowmanUnlocked", value);
		}
	}
	
	public static int SkinGingerbreadManUnlocked
	{
		get
		{
			return GetIntSecure("SkinGingerbreadManUnlocked");
		}
		set
		{
			SetIntSecure("SkinGingerbreadManUnlocked", value);
		}
	}
	
	public static int SkinCupidUnlocked
	{
		get
		{
			return GetIntSecure("SkinCupidUnlocked");
		}
		set
		{
			SetIntSecure("SkinCupidUnlocked", value);
		}
	}
	
	public static int SkinEasterBunnyUnlocked
	{
		get
		{
			return GetIntSecure("SkinEasterBunnyUnlocked");
		}
		set
		{
			SetIntSecure("SkinEasterBunnyUnlocked", value);
		}
	}
	
	public static int SkinFootballerUnlocked
	{
		get
		{
			return GetIntSecure("SkinFootballerUnlocked");
		}
		set
		{
			SetIntSecure("SkinFootballerUnlocked", value);
		}
	}
	
	public static int SkinIndiaUnlocked
	{
		get
		{
			return GetIntSecure("SkinIndiaUnlocked");
		}
		set
		{
			SetIntSecure("SkinIndiaUnlocked", value);
		}
	}
	
	public static int SkinAlienUnlocked
	{
		get
		{
			return GetIntSecure("SkinAlienUnlocked");
		}
		set
		{
			SetIntSecure("SkinAlienUnlocked", value);
		}
	}
	
	public static int SkinJudoUnlocked
	{
		get
		{
			return GetIntSecure("SkinJudoUnlocked");
		}
		set
		{
			SetIntSecure("SkinJudoUnlocked", value);
		}
	}
	
	public static int SkinHotDogUnlocked
	{
		get
		{
			return GetIntSecure("SkinHotDogUnlocked");
		}
		set
		{
			SetIntSecure("SkinHotDogUnlocked", value);
		}
	}
	
	public static int SkinGoKarterUnlocked
	{
		get
		{
			return GetIntSecure("SkinGoKarterUnlocked");
		}
		set
		{
			SetIntSecure("SkinGoKarterUnlocked", value);
		}
	}
	
	public static int SkinSkeletonUnlocked
	{
		get
		{
			return GetIntSecure("SkinSkeletonUnlocked");
		}
		set
		{
			SetIntSecure("SkinSkeletonUnlocked", value);
		}
	}
	
	public static int SkinSantaUnlocked
	{
		get
		{
			return GetIntSecure("SkinSantaUnlocked");
		}
		set
		{
			SetIntSecure("SkinSantaUnlocked", value);
		}
	}
	
	public static int SkinRussianGirlUnlocked
	{
		get
		{
			return GetIntSecure("SkinRussianGirlUnlocked");
		}
		set
		{
			SetIntSecure("SkinRussianGirlUnlocked", value);
		}
	}
	
	public static int SkinHeartUnlocked
	{
		get
		{
			return GetIntSecure("SkinHeartUnlocked");
		}
		set
		{
			SetIntSecure("SkinHeartUnlocked", value);
		}
	}
	
	public static int SkinMexicanUnlocked
	{
		get
		{
			return GetIntSecure("SkinMexicanUnlocked");
		}
		set
		{
			SetIntSecure("SkinMexicanUnlocked", value);
		}
	}
	
	public static int SkinGuardUnlocked
	{
		get
		{
			return GetIntSecure("SkinGuardUnlocked");
		}
		set
		{
			SetIntSecure("SkinGuardUnlocked", value);
		}
	}
	public static int SkinCricketUnlocked
	{
		get
		{
			return GetIntSecure("SkinCricketUnlocked");
		}
		set
		{
			SetIntSecure("SkinCricketUnlocked", value);
		}
	}
	
	public static int SkinSlumboyUnlocked
	{
		get
		{
			return GetIntSecure("SkinSlumboyUnlocked");
		}
		set
		{
			SetIntSecure("SkinSlumboyUnlocked", value);
		}
	}

	/// <summary>
	/// A bool stored as 1 or 0 in the paired entries, so any value other than 1, including a failed
	/// pair check, reads false.
	/// </summary>
	public static bool SkinBrazilianGirlUnlocked
	{
		get
		{
			return GetIntSecure("SkinBrazilianGirlUnlocked") == 1;
		}
		set
		{
			SetIntSecure("SkinBrazilianGirlUnlocked", value == true ? 1 : 0);
		}
	}
	/// <summary>
	/// The caller's token string is used as the key as given, unscrambled, so a token that was
	/// never set reads 0.
	/// </summary>
	public static int GetCharacterTokenUnlocked(string characterNameToken)
	{
		return PlayerPrefs.GetInt(characterNameToken);
	}
	public static void SetCharacterTokenUnlocked(string characterNameToken, int characterToken)
	{
		PlayerPrefs.SetInt(characterNameToken, characterToken);
	}
	
	/// <summary>
	/// Uses the paired entries and flushes at once, so a purchase is on disk even if the game exits
	/// before SaveAll.
	/// </summary>
	public static int CoinSkinPack
	{
		get
		{
			return GetIntSecure("CoinSkinPack");
		}
		set
		{
			SetIntSecure("CoinSkinPack", value);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Defaults to true, so the new-mission tag shows until something stores false; each change is
	/// flushed at once.
	/// </summary>
	public static bool ShowingNewMissionTag
	{
		get
		{
			return GetBoolSecure("ShowingNewMissionTag", true);
		}
		set
		{
			SetBoolSecure("ShowingNewMissionTag", value);
			PlayerPrefs.Save();
		}
	}
	public static bool ShowingNewDailyMissionTag
	{
		get
		{
			return GetBoolSecure("ShowingNewDailyMissionTag", true);
		}
		set
		{
			SetBoolSecure("ShowingNewDailyMissionTag", value);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Runs its body once per install: the flag is set first, then a selected Xmas skin is switched
	/// to Gran through SkinSelected, which updates both the saved key and the cache. The flag is
	/// not flushed here.
	/// </summary>
	public static void NewYearUpdate()
	{
		if(PlayerPrefs.GetInt("AwardedNewYear", 0) == 0)
		{
			PlayerPrefs.SetInt("AwardedNewYear", 1);
			if(SkinSelected == AGCharacterData.Xmas.ID)
				SkinSelected = AGCharacterData.Gran.ID;
		}
	}
	
	/// <summary>
	/// Calls NewYearUpdate first, so the one-time skin swap happens whenever this runs.
	/// </summary>
	public static void SaveMeUpdate()
	{
		NewYearUpdate();
		if(GameConstants.UsingGems() && PlayerPrefs.GetInt("AwardedSaveMe", 0) == 0)
		{
		}
	}
}

/// <summary>
/// Works from the local clock: the sale runs Saturday and Sunday and ends at local midnight going
/// into Monday.
/// </summary>
public class SaleManager
{
	public SaleManager ()
	{
	}

	/// <summary>
	/// True only on Saturday and Sunday by DateTime.Now, the device's local time.
	/// </summary>
	public static bool IsSaleDay()
	{
		DateTime now = DateTime.Now;
		switch(now.DayOfWeek)
		{
			case(DayOfWeek.Saturday):
				return true;
    		case(DayOfWeek.Sunday):
				return true;
			default:
				return false;
		}
	}
	
	/// <summary>
	/// Counts down to next Monday at 00:00. For example, Saturday 09:30:00 gives 1 day 14:30:00,
	/// shown as "1 DAY 14:30:00".
	/// </summary>
	public static string TimeUntilSaleEnd()
	{
		DateTime nextMonday = Next(DateTime.Now.Date, DayOfWeek.Monday);
		
		TimeSpan timeUntilSaleEnd = nextMonday - DateTime.Now;
		
		// Hours, Minutes and Seconds are the components left over after whole days, so each is
		// padded to two digits, e.g. 7 becomes "07".
		string hours = timeUntilSaleEnd.Hours >= 10 ? timeUntilSaleEnd.Hours + "" : "0" + timeUntilSaleEnd.Hours;
		string minutes = timeUntilSaleEnd.Minutes >= 10 ? timeUntilSaleEnd.Minutes + "" : "0" + timeUntilSaleEnd.Minutes;
		string seconds = timeUntilSaleEnd.Seconds >= 10 ? timeUntilSaleEnd.Seconds + "" : "0" + timeUntilSaleEnd.Seconds;
		// TotalDays is truncated to whole days, and exactly 1 takes the singular "DAY".
		if((int)timeUntilSaleEnd.TotalDays == 1)
			return (int)timeUntilSaleEnd.TotalDays + " DAY " + hours + ":" + minutes + ":" + seconds;
		else
			return (int)timeUntilSaleEnd.TotalDays + " DAYS " + hours + ":" + minutes + ":" + seconds;
	}
	
	/// <summary>
	/// Next always moves strictly forward, so on a Saturday this counts to the following Saturday:
	/// Saturday 10:00 gives "6 DAYS 14:00:00".
	/// </summary>
	public static string TimeUntilNextSale()
	{
		DateTime nextSaleDay = Next(DateTime.Now.Date, DayOfWeek.Saturday);
		
		TimeSpan timeUntilSale = nextSaleDay - DateTime.Now;
		
		string hours = timeUntilSale.Hours >= 10 ? timeUntilSale.Hours + "" : "0" + timeUntilSale.Hours;
		string minutes = timeUntilSale.Minutes >= 10 ? timeUntilSale.Minutes + "" : "0" + timeUntilSale.Minutes;
		string seconds = timeUntilSale.Seconds >= 10 ? timeUntilSale.Seconds + "" : "0" + timeUntilSale.Seconds;
		
		return (int)timeUntilSale.TotalDays + " DAYS " + hours + ":" + minutes + ":" + seconds;
	}
	
	/// <summary>
	/// Returns the next date with the given weekday, always 1 to 7 days ahead. From a Wednesday (3)
	/// to Monday (1), target becomes 8 and 5 days are added; the same weekday adds 7.
	/// </summary>
	public static DateTime Next(DateTime curr, DayOfWeek dayOfWeek)
	{
	    int start = (int)curr.DayOfWeek;
	    int target = (int)dayOfWeek;
	    if (target <= start)
	        target += 7;
	    return curr.AddDays(target - start);
	}
}
