/*
 * Loads mystery-box reward tables from CSV text assets into parallel integer lists, one set per
 * rarity tier plus an initial set. Start reads five resources and fills every list. LoadNewCommon
 * later swaps the common tier for an unlocked variant. In each tier, entries at the same index
 * across the type, value, chance and character-ID lists describe one reward, so the lists stay
 * aligned only while every row parses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MysterySpreadsheet : MonoBehaviour 
{
	/// <summary>
	/// Parallel lists from the initial sheet. Row n supplies index n of each list.
	/// </summary>
	public List<int> initalObjectType = new List<int>();
	public List<int> initalObjectValue = new List<int>();
	public List<int> initalCharacterIDs = new List<int>();

	/// <summary>
	/// Gets an entry only for initial rows that have a non-empty fourth column. Its indices
	/// therefore need not line up with the other initial lists.
	/// </summary>
	public List<int> boxChances = new List<int>();

	public List<int> commonObjectType = new List<int>();
	public List<int> commonObjectValue = new List<int>();
	public List<int> commonObjectChance = new List<int>();
	public List<int> commonCharacterIDs = new List<int>();

	public List<int> uncommonObjectType = new List<int>();
	public List<int> uncommonObjectValue = new List<int>();
	public List<int> uncommonObjectChance = new List<int>();
	public List<int> uncommonCharacterIDs = new List<int>();
	
	public List<int> rareObjectType = new List<int>();
	public List<int> rareObjectValue = new List<int>();
	public List<int> rareObjectChance = new List<int>();
	public List<int> rareCharacterIDs = new List<int>();
	
	public List<int> jackPotObjectType = new List<int>();
	public List<int> jackPotObjectValue = new List<int>();
	public List<int> jackPotObjectChance = new List<int>();
	public List<int> jackPotCharacterIDs = new List<int>();
	
	void Start () 
	{
		TextAsset textAssetInital = Resources.Load("MysteryBoxes/InitalBoxes",
				typeof(TextAsset)) as TextAsset;
		LoadSpreadsheetInital(textAssetInital.text); 
		TextAsset textAssetCommon = Resources.Load("MysteryBoxes/Common",
				typeof(TextAsset)) as TextAsset;
		LoadSpreadsheetRandom(textAssetCommon.text,commonObjectType,commonObjectValue,commonObjectChance,commonCharacterIDs);
		TextAsset textAssetUnCommon = Resources.Load("MysteryBoxes/UnCommon",
				typeof(TextAsset)) as TextAsset;
		LoadSpreadsheetRandom(textAssetUnCommon.text,uncommonObjectType,uncommonObjectValue,uncommonObjectChance,uncommonCharacterIDs);
		TextAsset texttAssetRare = Resources.Load("MysteryBoxes/Rare",
				typeof(TextAsset)) as TextAsset;
		LoadSpreadsheetRandom(texttAssetRare.text,rareObjectType,rareObjectValue,rareObjectChance,rareCharacterIDs);
		TextAsset textAssetJackpot = Resources.Load("MysteryBoxes/Jackpot",
				typeof(TextAsset)) as TextAsset;
		LoadSpreadsheetRandom(textAssetJackpot.text,jackPotObjectType,jackPotObjectValue,jackPotObjectChance,jackPotCharacterIDs);

	}

	/// <summary>
	/// The loader only appends, so the four common lists are cleared first. Otherwise the unlocked
	/// rows would be added after the ones Start loaded. Call this only after Start, or Start will
	/// append the original common rows on top.
	/// </summary>
	public void LoadNewCommon()
	{
		commonObjectType.Clear();
		commonObjectValue.Clear();
		commonObjectChance.Clear();
		commonCharacterIDs.Clear();

		TextAsset textAssetCommon = Resources.Load("MysteryBoxes/CommonUnlocked",
				typeof(TextAsset)) as TextAsset;
		LoadSpreadsheetRandom(textAssetCommon.text,commonObjectType,commonObjectValue,commonObjectChance,commonCharacterIDs);
	}
	
	private void LoadSpreadsheetInital(string spreadsheetData)
	{
		// Splits on newline. The loop starts at 1 to skip the header row.
		string[] lineSep = spreadsheetData.Split("\n"[0]);
		// The try covers the whole loop, so the first row that fails to parse stops loading and is
		// only traced. Rows before it stay loaded, and rows after it are never read.
		try
		{
			for (int i = 1; i < lineSep.Length; i++)
			{
				string[] rowValues = lineSep[i].Split(","[0]);

				initalObjectType.Add(int.Parse(rowValues[0]));
				initalObjectValue.Add(int.Parse(rowValues[1]));
				initalCharacterIDs.Add(int.Parse(rowValues[2]));
				
				// optional values
				if (rowValues.Length > 3 && !rowValues[3].Equals(String.Empty) && rowValues[3] != null)
				{
					int boxChance = int.Parse(rowValues[3]);
					boxChances.Add(boxChance);
				}
			}
		}
		catch
		{
			TorriRo.Debug.Trace(this,"Can't Parse Inital Spreadsheet" );
		}
		
	}
	
	/// <summary>
	/// Column order in the sheet is type, chance, value, character ID, which differs from the
	/// parameter order. For example, the row "3,10,500,0" gives type 3, chance 10, value 500 and
	/// character 0.
	/// </summary>
	private void LoadSpreadsheetRandom(string spreadsheetData,List<int> objectTypes,List<int> objectValues,List<int> objectChance,List<int> characterIDs)
	{
		string[] lineSep = spreadsheetData.Split("\n"[0]);
		try
		{
			for (int i = 1; i < lineSep.Length; i++)
			{
				string[] rowValues = lineSep[i].Split(","[0]);
				objectTypes.Add(int.Parse(rowValues[0]));
				objectChance.Add(int.Parse(rowValues[1]));
				objectValues.Add(int.Parse(rowValues[2]));
				characterIDs.Add(int.Parse(rowValues[3]));
				
			}  
		}
		catch
		{
			TorriRo.Debug.Trace(this,"Can't Parse Random Spreadsheet");
		}

	}
	
	void Update () 
	{
	}
}
