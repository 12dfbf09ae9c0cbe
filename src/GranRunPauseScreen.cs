/*
 * A serializable set of the back panel, title and score, distance, coins and multiplier labels for
 * the pause screen.
 */
using UnityEngine;

[System.Serializable]
public class GranRunPauseScreen
{   
    public GUITextureControl ControlBackPanel;
    public GUITextureControl ControlScoreTitle;    
    public GUILabelControl LabelScoreText;
    public GUILabelControl LabelDistanceText;
    public GUILabelControl LabelCoinsText;
    public GUILabelControl LabelMultiplierText;    
}
