/*
 * A serializable holder for the GUIStyles used by the game's immediate-mode buttons. Unity saves
 * its values with the component that holds it and shows them in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class GranRunGUIButtonStyles
{
    public GUIStyle FreeCoins;
    public GUIStyle FacebookIcon;
    public GUIStyle Facebook250Icon;
    public GUIStyle TwitterIcon;
    public GUIStyle Twitter250Icon;
    public GUIStyle Restore;
    public GUIStyle GameCenterIcon;
    public GUIStyle RunAgain;
    public GUIStyle UnlockCostume;
    public GUIStyle Store;
    public GUIStyle Home;
    public GUIStyle Play;    
    public GUIStyle MoreCoins;
    public GUIStyle Settings;
    public GUIStyle Achievements;
    public GUIStyle MoreCoinsBack;
    public GUIStyle MoreGames;
    public GUIStyle AndroidOne;
    public GUIStyle AndroidTwo;
    public GUIStyle IOSOne;
    public GUIStyle IOSTwo;
    public GUIStyle MoreCoinsBronze;
    public GUIStyle MoreCoinsSilver;
    public GUIStyle MoreCoinsGold;
    public GUIStyle MoreCoinsGoldLarge;
    public GUIStyle MoreCoinsDiamond;
    /// <summary>
    /// The three Android styles sit beside Store, RunAgain and UnlockCostume, but nothing here
    /// chooses between the two sets.
    /// </summary>
    public GUIStyle StyleStoreAndroid;
    public GUIStyle StylePlayAgainAndroid;
    public GUIStyle StyleUnlockCostumeAndroid;
}
