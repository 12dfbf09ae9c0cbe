/*
 * A serializable set of the store screen textures, with the per-level upgrade images held in an
 * array.
 */
using UnityEngine;

[System.Serializable]
public class GranRunStoreTextures
{
    public SmartTexture2D StoreTitleTexture;
    public Texture2D[] UpgradeLevelTextures;
    public SmartTexture2D UpgradeTextButtonTexture;
    public SmartTexture2D UpgradeMoneyIconTexture;
    public SmartTexture2D FullyUpgradedTexture;
    public SmartTexture2D BuyTextButtonTexture;
    public SmartTexture2D QuantityTexture;
    public SmartTexture2D StoreEquippedTexture;
    public SmartTexture2D StoreEquipTexture;
    public SmartTexture2D StoreGoToPackTexture;

    /// <summary>
    /// A plain serialized flag with no logic here; it keeps whatever value was saved or later
    /// assigned.
    /// </summary>
    public bool Constructed;
}
