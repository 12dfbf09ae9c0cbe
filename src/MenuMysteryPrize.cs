/*
 * Gacha prize menu that sells mystery tokens and opens the mystery box screen. BuyTokenClick asks
 * the menu manager to spend 750 and shows the box only on success, logging both outcomes as
 * analytics events. Close and back both pop this menu, the back path also plays the back sound,
 * and Show grows the panel into view and hides the banner ad.
 */
using UnityEngine;
using System.Collections;

public class MenuMysteryPrize : IMenu
{
    public GameObject ScaleParent;

    public ButtonEventHandler closeScreen;
    public ButtonEventHandler openPopup;
    public ButtonEventHandler buyToken;

    void Start()
    {
        closeScreen.onTouchUpInside += CloseClick;
        openPopup.onTouchUpInside += OpenMenuClick;
        buyToken.onTouchUpInside += BuyTokenClick;
    }

    void BuyTokenClick(object sender, System.EventArgs e)
    {
        // Any result other than SUCCESS is logged as a failure and leaves the box closed.
        if (NMenuManager.Manager.CanSpendAmountAndPurchase(750) == NMenuManager.PurchaseResult.SUCCESS)
        {
            GA.Event("Gacha", "BoughtToken", "Success");
            NMenuManager.Manager.DisplayMysteryBox();
        }
        else 
        {
            GA.Event("Gacha", "BoughtToken", "Failure");
        }
    }

    void OpenMenuClick(object sender, System.EventArgs e)
    {
        GA.Event("Gacha", "OpenedFromMainMenu");
        NMenuManager.Manager.DisplayMysteryPrizeMenu();
    }

    void CloseClick(object sender, System.EventArgs e)
    {
        StartCoroutine(AnimatedHide(() =>
        {
            NMenuManager.Manager.PopMenu();
        }));
    }

    public override void Show()
    {
        base.Show();
        StartCoroutine(AnimatedShow());
        AVAdwhirlManager.Instance.HideAdvert();
    }

    /// <summary>
    /// The same quarter-to-full 0.75 s ease-out growth that the box screen uses.
    /// </summary>
    private IEnumerator AnimatedShow()
    {
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

        TweenScale tween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        tween.method = UITweener.Method.EaseOut;

        yield return new WaitForSeconds(0.75f);
    }

    /// <summary>
    /// No hide animation: the action runs immediately, so PopMenu happens during the click.
    /// </summary>
    private IEnumerator AnimatedHide(System.Action finishAction)
    {
        finishAction();
        yield break;
    }

    private void BackButtonOnClick(object sender, System.EventArgs e)
    {
        AudioManager.PlayMenuBack();

        StartCoroutine(AnimatedHide(() =>
        {
            NMenuManager.Manager.PopMenu();
        }));
    }

    /// <summary>
    /// Sends the hardware back button through the same path, with a null sender and null args.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        BackButtonOnClick(null, null);
    }

    public override string ToString()
    {
        return string.Format("Menu Prizes");
    }
}
