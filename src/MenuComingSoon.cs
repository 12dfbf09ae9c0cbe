/*
 * Shows a pop-up announcing upcoming content, with its image taken from the current monthly art.
 * Start wires the close button and sets the material, Show scales the panel in from quarter size,
 * and the close and back paths both pop this menu from the menu manager at once.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuComingSoon : IMenu
{
    public GameObject ScaleParent;
    public ButtonEventHandler closeScreen;
    public ButtonEventHandler openPopup;
    public MeshRenderer comingSoonImage;

	void Start()
    {
        closeScreen.onTouchUpInside += CloseClick;

		// Needs a csGranRun object in the scene to supply monthlyArt.
		csGranRun gameRunner = UnityEngine.Object.FindObjectOfType(typeof(csGranRun)) as csGranRun;
	    comingSoonImage.material = gameRunner.monthlyArt.ComingSoonMaterial;
    }
	
    /// <summary>
    /// Opens this same menu through the menu manager; openPopup is not wired to it here.
    /// </summary>
    void OpenMenuClick(object sender, EventArgs e)
    {
        NMenuManager.Manager.DisplayComingSoonMenu();
    }

    void CloseClick(object sender, EventArgs e)
    {
        StartCoroutine(AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }));
    }

    public override void Show()
    {
        base.Show();

        StartCoroutine(AnimatedShow());

        AVAdwhirlManager.Instance.HideAdvert();
    }

    IEnumerator AnimatedShow()
    {
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        TweenScale popup = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        popup.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.75f);
    }

    /// <summary>
    /// Runs the finish action right away, with no hide animation.
    /// </summary>
    IEnumerator AnimatedHide(System.Action finishAction)
    {
        finishAction();
        yield break;
    }

    void BackButtonOnClick(object sender, EventArgs e)
    {
        AudioManager.PlayMenuBack();
        StartCoroutine(AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }));  
    }

    /// <summary>
    /// The hardware back button plays the back sound and then closes, the same as the back handler.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        BackButtonOnClick(null, null);
    }

    public override string ToString()
    {
        return string.Format("Menu Coming Soon");
    }
}
