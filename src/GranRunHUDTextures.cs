/*
 * A serializable set of in-game HUD assets: coin and score textures, multiplier fill and glow,
 * boost button styles with their rects, and GUITexture panel backs.
 */
using UnityEngine;

[System.Serializable]
public class GranRunHUDTextures
{
    public Texture2D HUDCoinBack;

    public Texture2D HUDMultiplierTexture;
    public Texture2D HUDMultiplierFill;
    public Texture2D HUDMultiplierGlow;    

    public Texture2D HUDScoreTexture;     

    public SmartTexture2D stChavsBashed;
    public SmartTexture2D stChavsBashedBack;      
    public SmartTexture2D stDoubleJumpBack;
    public SmartTexture2D stResurrectionBack;             
    
    public GUIStyle ButtonBoost;    
    public GUIStyle ButtonSuperBoost;   
    public GUIStyle ButtonSuperResurrection;  

    /// <summary>
    /// Each rect shares its name with the button style just above it.
    /// </summary>
    public Rect RectBoost;
    public Rect RectSuperBoost;
    public Rect RectSuperResurrection;

    public GUITexture ScorePanelBack;
    public GUITexture CoinPanelBack;
    /// <summary>
    /// SmartTexture2D forms of the score and coin panel backs, kept beside the GUITexture fields
    /// above.
    /// </summary>
    public SmartTexture2D s_TexScorePanelBack;
    public SmartTexture2D s_TexCoinPanelBack;

}
