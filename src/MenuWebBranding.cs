/*
 * Puts three promotional link buttons on a menu and decides which of them to show from the menu in
 * CurrentMenu. Start wires each button's touch-up event to a handler, and each handler calls one
 * of the public static Open methods. Those methods can also be called without an instance, since
 * they use only the static UTM_MEDIUM string. Show must run after CurrentMenu has been assigned,
 * because it reads that field once to choose which buttons are visible.
 */
using System;
using UnityEngine;

public class MenuWebBranding : IMenu
{
    public ButtonEventHandler IPhoneAdButton;
    public ButtonEventHandler AndroidAdButton;
    public ButtonEventHandler PlayBox10Button;
    /// <summary>
    /// The menu this overlay sits on. It is read only in Show, so changing it later has no effect
    /// until Show is called again.
    /// </summary>
    public IMenu CurrentMenu;
    /// <summary>
    /// Appended unchanged as the value of the utm_medium query parameter in all three links.
    /// </summary>
    static private readonly string UTM_MEDIUM = "angrygranrunindia";

    /// <summary>
    /// Subscribes once per component lifetime. All three ButtonEventHandler fields must be assigned
    /// before Start runs, or the subscription throws.
    /// </summary>
    void Start()
    {
        IPhoneAdButton.onTouchUpInside += OnIPhoneAdPressed;
        AndroidAdButton.onTouchUpInside += OnAndroidAdPressed;
        PlayBox10Button.onTouchUpInside += OnBox10AdPressed;
    }

    /// <summary>
    /// Each handler ignores sender and e, so a caller may pass nulls.
    /// </summary>
    private void OnIPhoneAdPressed(object sender, EventArgs e)
    {
        MenuWebBranding.OpenIPhoneLink();
    }

    private void OnAndroidAdPressed(object sender, EventArgs e)
    {
        MenuWebBranding.OpenAndroidLink();
    }

    private void OnBox10AdPressed(object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();
    }

    /// <summary>
    /// A CurrentMenu of null matches none of the type tests and falls through to the last branch,
    /// which hides every button.
    /// </summary>
    public override void Show()
    {
        base.Show();

        // Main menu shows all three buttons, the play menu shows only the Evratro button, and any
        // menu not listed shows none.
        if (CurrentMenu is MenuMain)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, true);
            NGUITools.SetActive(AndroidAdButton.gameObject, true);
            NGUITools.SetActive(PlayBox10Button.gameObject, true);
        }
        else if (CurrentMenu is MenuStore)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, true);
            NGUITools.SetActive(AndroidAdButton.gameObject, true);
            NGUITools.SetActive(PlayBox10Button.gameObject, false);
        }
        else if (CurrentMenu is MenuDailyTask)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, true);
            NGUITools.SetActive(AndroidAdButton.gameObject, true);
            NGUITools.SetActive(PlayBox10Button.gameObject, false);
        }
        else if (CurrentMenu is MenuMissions)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, true);
            NGUITools.SetActive(AndroidAdButton.gameObject, true);
            NGUITools.SetActive(PlayBox10Button.gameObject, false);
        }
        else if (CurrentMenu is MenuCostume)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, true);
            NGUITools.SetActive(AndroidAdButton.gameObject, true);
            NGUITools.SetActive(PlayBox10Button.gameObject, false);
        }
        else if (CurrentMenu is MenuDeath)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, true);
            NGUITools.SetActive(AndroidAdButton.gameObject, true);
            NGUITools.SetActive(PlayBox10Button.gameObject, false);
        }
        else if (CurrentMenu is MenuPlay)
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, false);
            NGUITools.SetActive(AndroidAdButton.gameObject, false);
            NGUITools.SetActive(PlayBox10Button.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(IPhoneAdButton.gameObject, false);
            NGUITools.SetActive(AndroidAdButton.gameObject, false);
            NGUITools.SetActive(PlayBox10Button.gameObject, false);
        }
    }

    /// <summary>
    /// Empty on purpose. Buttons keep whatever active state the last Show gave them.
    /// </summary>
    public override void Hide()
    {
    }

    public static void OpenIPhoneLink()
    {
        Application.OpenURL("http://www.games-portal.example/iphone/angrygranrun-free-iphone.html?utm_source=brandedgames&utm_medium=" + MenuWebBranding.UTM_MEDIUM);
    }

    public static void OpenAndroidLink()
    {
        Application.OpenURL("http://www.games-portal.example/iphone/angrygranrun-free-android.html?utm_source=brandedgames&utm_medium=" + UTM_MEDIUM);
    }

    /// <summary>
    /// Unlike the other two links, this one points to a catalogue page rather than a single game
    /// page. Only the medium parameter is shared.
    /// </summary>
    public static void OpenBox10Link() 
    {
        Application.OpenURL("http://www.games-portal.example/action-adventure-games.html?utm_source=brandedgames&utm_medium=" + UTM_MEDIUM);
    }
}
