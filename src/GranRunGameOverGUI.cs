/*
 * A serializable set of the textures, text styles, layout rects and GUI controls for the game-over
 * screen, including score stats, high-score marks, social share buttons and character-selection
 * arrows.
 */
using UnityEngine;

[System.Serializable]
public class GranRunGameOverGUI
{
    public Texture2D TexturePanel;

    public Texture2D TextureScore;
    public Texture2D TextureDistance;
    public Texture2D TextureCoins;
    public Texture2D TextureMultiplier;
    public Texture2D TextureStoreCount;

    public Texture2D TextureHighScoreStar;
    public Texture2D TextureHighScoreText;

    public GUIStyle StyleDeathReasonText;
    public GUIStyle StyleScoreText;
    public GUIStyle StyleStatsText;
    public GUIStyle StyleStoreCounterText;  

    public GUILabelControl LabelDeathReason;
    public GUILabelControl LabelScoreText;
    public GUILabelControl LabelDistanceText;
    public GUILabelControl LabelCoinsText;
    public GUILabelControl LabelMultiplierText;
    public GUILabelControl LabelStoreCount;

    public GUITextureControl ControlBackPanel;
    public GUITextureControl ControlScoreTitle;
    public GUITextureControl ControlStoreCount;

    public GUIButtonControl ButtonStore;

    /// <summary>
    /// Plain rects that place the high-score star and text; nothing here draws them.
    /// </summary>
    public Rect RectHighScoreStar;
    public Rect RectHighScoreText;    

    public GUIButtonControl ControlTwitterNormal;
    public GUIButtonControl ControlFacebookNormal;

    public GUIButtonControl ControlTwitterCoins;
    public GUIButtonControl ControlFacebookCoins;    

    public Texture2D TextureLeftArrow;
    public Texture2D TextureRightArrow;
    public Texture2D TextureCharacterDot;
    public Texture2D TextureCharacterDotSelect;
    /// <summary>
    /// The dot textures come in normal and selected forms; how they are used with SelectionDots is
    /// decided elsewhere.
    /// </summary>
    public Texture2D TexturePadlock;

    public GUITextureControl ControlTexLeft;
    public GUITextureControl ControlTexRight;

    public GUITextureControl ControlPadlock;

    /// <summary>
    /// The array length comes from the serialized data, so nothing here fixes how many dots exist.
    /// </summary>
    public GUITextureControl[] SelectionDots;

    public GUIButtonControl ControlRunAgainButton;
    public GUIButtonControl ControlUnlockCostumeButton;    
}
