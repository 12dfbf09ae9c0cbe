/*
 * A serializable set of the text styles, textures and GUI controls for the more-coins screen.
 */
using UnityEngine;

[System.Serializable]
public class GranRunGUIMoreCoins
{    
    public GUIStyle StyleCoinAmountText;
    public GUIStyle StyleCoinAmountShadowText;
    public GUIStyle StyleCoinPriceText;

    /// <summary>
    /// The letters A–D line up the four coin icons with the four price labels, yet only a purchase
    /// button A is declared.
    /// </summary>
    public Texture2D CoinIconA;
    public Texture2D CoinIconB;
    public Texture2D CoinIconC;
    public Texture2D CoinIconD;
    
    public Texture2D FacebookLike;
    public Texture2D FacebookIcon;

    public Texture2D TextureBuyIcon;

    public GUIScrollViewControl MahPhatScrollView;

    public GUIButtonControl ButtonCoinPurchaseA;
    public GUIButtonControl ButtonFacebookLike;
    public GUIButtonControl ButtonTwitterLike;
    public GUIButtonControl ButtonRestore;

    public GUILabelControl LabelCoinPriceA;
    public GUILabelControl LabelCoinPriceB;
    public GUILabelControl LabelCoinPriceC;
    public GUILabelControl LabelCoinPriceD;
}
