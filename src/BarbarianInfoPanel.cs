/*
 * Shows a character-costume advert panel and sends the player on from its two buttons. Show
 * records a Flurry event, scales the content up from a quarter size with a tween, and stores a
 * "costumeName + Popup" flag in PlayerPrefs. The Store and Later handlers each log a "Close…Ad"
 * choice event and then run AnimatedHide, which calls the given menu action at once and stores the
 * same flag again. With the default costumeName the events are "GingerbreadAdvertShow" and
 * "CloseGingerbreadAd", and the key is "GingerbreadPopup".
 */
using UnityEngine;
using System;
using System.Collections;

public class BarbarianInfoPanel : IMenu
{
    public bool shouldShowBunnyInfo;

    public GameObject ScaleParent;
    public ButtonEventHandler ButtonStore;
    public ButtonEventHandler ButtonLater;
    
    public string costumeName = "Gingerbread";

    /// <summary>
    /// Handlers are attached here, so Start must run before the buttons can react; nothing here
    /// detaches them.
    /// </summary>
    void Start()
    {
        ButtonStore.onTouchUpInside += ButtonStoreOnClick;
        ButtonLater.onTouchUpInside += ButtonLaterOnClick;
    }

    private void ButtonStoreOnClick(System.Object sender, EventArgs e)
    {
        Flurry.TrackEvent("Close" + costumeName + "Ad", "Store", "Choice");
        
        StartCoroutine(AnimatedHide(() =>
        {
            // True leads to the Xmas menu and false to costume panel 1; both first pop this panel
            // with PopMenu(false).
            if (shouldShowBunnyInfo)
            {
                NMenuManager.Manager.PopMenu(false);
                NMenuManager.Manager.DisplayXmasMenu();
            }
            else
            {
                NMenuManager.Manager.PopMenu(false);
                NMenuManager.Manager.DisplayCostumePanel(1, true);
            }
        }));

    }

    private void ButtonLaterOnClick(System.Object sender, EventArgs e)
    {
        Flurry.TrackEvent("Close" + costumeName + "Ad", "Cancel", "Choice");
        StartCoroutine(AnimatedHide(() =>
        {
            NMenuManager.Manager.PopMenu();  
        }));
    }

    public override void Show()
    {
        base.Show();

        Flurry.TrackEvent(costumeName + "AdvertShow");

        // Scale must be reset to 0.25 before AnimatedShow starts, since the tween always ends at
        // Vector3.one.
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        StartCoroutine(AnimatedShow());

        PlayerPrefs.SetInt(costumeName + "Popup", 1);
        PlayerPrefs.Save();
    }

    private IEnumerator AnimatedShow()
    {
        var tween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        tween.method = UITweener.Method.EaseInOut;

        // The 0.75-second wait equals the tween length, so the coroutine ends when the scale
        // reaches 1.
        yield return new WaitForSeconds(0.75f);

    }

    private IEnumerator AnimatedHide(Action finishAction)
    {
        // StartCoroutine runs this body up to yield break in the same call, so the menu change
        // happens first and the PlayerPrefs write follows in that same frame, with no animation.
        finishAction();
        PlayerPrefs.SetInt(costumeName + "Popup", 1);
        PlayerPrefs.Save();
        yield break;
    }

    private void BackButtonOnClick(System.Object sender, EventArgs e)
    {
        ButtonLaterOnClick(sender, e);
    }

    public override string ToString()
    {
        return string.Format("Character Advertisement");
    }
}
