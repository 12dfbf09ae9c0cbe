/*
 * A serializable list of store icon textures: consumable power-ups, permanent upgrades and one
 * texture for each costume skin.
 */
using UnityEngine;

[System.Serializable]
public class GranRunStoreIcons
{
    public Texture2D SlowTimeIcon;
    public Texture2D SprintIcon;
    public Texture2D InvincibleIcon;
    public Texture2D CoinMultiplierIcon;
    public Texture2D MagnetIcon;
    public Texture2D TripleValueIcon;
    public Texture2D DoubleJumpIcon;
    public Texture2D ResurrectionIcon;
    public Texture2D OrangeResurrectionIcon;
    public Texture2D BoostIcon;
    public Texture2D DoubleBoostIcon;
    public Texture2D PermaDoubleJump;
    public Texture2D PermaBoost;
    public Texture2D PermaSuperBoost;
    /// <summary>
    /// There are ten GranSkin textures; any code that maps them to characters is not in this class.
    /// </summary>
    public Texture2D GranSkinNormal;
    public Texture2D GranSkinZombie;
    public Texture2D GranSkinBanana;
    public Texture2D GranSkinHippy;
    public Texture2D GranSkinWonder;
    public Texture2D GranSkinDino;
    public Texture2D GranSkinPenguin;
    public Texture2D GranSkinPanda;
    public Texture2D GranSkinGirl;
    public Texture2D GranSkinNinja;
}
