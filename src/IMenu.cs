/*
 * A MonoBehaviour base for menus with inspector flags and coin-display offsets for several
 * devices. Show and Hide turn the Panel object on and off through NGUITools.
 * BetterBannerAdjustment lifts a bottom button group above the banner advert, using a guarded
 * coroutine so that only one move tween runs at a time.
 */
using System.Collections;
using UnityEngine;
using TorriRo.WindowsPlugin;

public class IMenu : MonoBehaviour
{
    public bool RequiresShadowBackground;

    public bool RequiresCoinsShown;
    public bool RequiresCoinsGemsShown;
    public int CurrentCoinsOffset;
    public int IPadCurrentCoinsOffset;
    public int AmazonCurrentCoinsOffset;
    public int IOSCurrentCoinsOffset = -25;
    public int IPhone5CurrentCoinsOffset = 50;

    public bool RequiresMissionPanel;

    public GameObject Panel;
    public float InAppPurchaseCheckDelay = -1f;

    protected const float TWEEN_POSITION_TIME = .4f;
    protected const float TWEEN_SCALE_TIME = .35f;

    protected bool m_Animating;
    public bool IsAnimating { get { return m_Animating; } }

    /// <summary>
    /// Show this GUI until Hide is called.
    /// </summary>
    public virtual void Show()
    {
        NGUITools.SetActive(Panel, true);
    }

    /// <summary>
    /// Hide this GUI
    /// </summary>
    public virtual void Hide()
    {
        NGUITools.SetActive(Panel, false);
    }

    public virtual void OnBackButtonPressed()
    {
        // This default logs a warning and calls Debug.Break, which pauses the editor, so each menu
        // reached by the back button needs its own override.
        TorriRo.Debug.Trace("IMenu", "OnBackButtonPressed Not Implemented!!!", LogType.Warning);
        Debug.Break();
    }

    /// <summary>
    /// Returns true if the Panel is active
    /// </summary>
    public bool IsPanelShowing()
    {
        // activeSelf reflects only the Panel's own flag, so this stays true even when a parent
        // object is inactive.
        return Panel.activeSelf;
    }

    public override string ToString()
    {
        return this.GetType().ToString();
    }

    /// <summary>
    /// Guard for MoveBottomButtons: true while a move is running.
    /// </summary>
    private bool movingButtons;

    public virtual void OnUpdate()
    {

    }

    public virtual void OnDebugUpdate()
    {

    }

    public void BetterBannerAdjustment(float uiRatio, GameObject bottomBtnsParent)
    {
        // Scales the advert height into UI units, so for example an advert height of 50 with
        // uiRatio 0.5 gives 25; a result of 0 becomes 20.
        float h = AVAdwhirlManager.Instance.GetAdvertHeight() * uiRatio;

        if (h == 0) h = 20;
        TorriRo.WindowsPlugin.Utility.DebugLog("Ad height: ", h + string.Empty);

        // No tween starts when the group is already at the target height.
        if (bottomBtnsParent.transform.localPosition.y != h)
        {
            StartCoroutine(MoveBottomButtons(new Vector3(0, h, 0), bottomBtnsParent));
        }
    }

    private IEnumerator MoveBottomButtons(Vector3 pos, GameObject bottomBtnsParent)
    {
        // A call made while a move is running is dropped, not queued, so a new height can be
        // missed until the next adjustment.
        if (!movingButtons)
        {
            movingButtons = true;
            AVUtility.TweenPositionEaseInOut(bottomBtnsParent, 0.2f, pos);
            // Waits 0.2 seconds, the same length as the tween, before the next move is allowed.
            yield return new WaitForSeconds(0.2f);
            movingButtons = false;
        }
    }
}
