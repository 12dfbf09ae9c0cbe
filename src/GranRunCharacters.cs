using UnityEngine;

/// <summary>
/// The costume menu's link to the character data: prices, locks and the selected skin.
/// </summary>
public class GranRunCharacters : MonoBehaviour
{
	/// <summary>
	/// Gran is the default (0), because her character data sets no CharacterEnum.
	/// </summary>
	public enum CharacterNames
	{
		Gran,
		Alien,
		ArabPrince,
		BrazilianGirl,
		CaptainCuddles,
		CarpetMan,
		Cricket,
		Cupid,
		EasterBunny,
		Footballer,
		Gingerbreadman,
		GoKarter,
		Golem,
		GranBanana,
		GranBarbarian,
		GranDino,
		GranGirl,
		GranHippy,
		GranNinja,
		GranPanda,
		GranPenguin,
		GranWonder,
		GranXmas,
		GranZombie,
		Guardian,
		Heart,
		HotDogGuy,
		India,
		JudoGirl,
		Kangoroo,
		Mexican,
		RollerSkater,
		RussiaGirl,
		Santa,
		Skeleton,
		Slumboy,
		Snowman,
		Superhero
	}

	public int GetPriceForPrefab(CharacterNames character)
	{
		return AGCharacterData.GetPriceForType(character);
	}

	public bool IsCharacterLocked(CharacterNames character)
	{
		return !AGCharacterData.GetDataForType(character).IsUnlocked;
	}

	public void UnlockSkinAndSelect(CharacterNames character)
	{
		AGCharacterData.GetDataForType(character).UnlockAndSelect();
	}

	/// <summary>
	/// Wears the character if it is unlocked.
	/// </summary>
	public void UpdateSkinForSelectedPrefab(CharacterNames character)
	{
		AGCharacterData.GetDataForType(character).SetAsSelected();
	}

	public static void UpdateSkinForSelectedID(int id)
	{
		AGCharacterData characterData = AGCharacterData.GetDataForID(id);
		if (characterData != null)
		{
			characterData.SetAsSelected();
		}
	}
}
