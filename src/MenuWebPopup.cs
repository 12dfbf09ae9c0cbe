/*
 * Shows a popup of store links that scales in when shown and is popped off the menu stack when
 * closed. Start wires the close button and four store buttons to handlers, and each link handler
 * opens a fixed URL. Show calls the base Show, starts the scale-in coroutine and hides the advert.
 * Closing goes through AnimatedHide, which runs its callback at once, so the pop happens in the
 * same frame as the tap.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuWebPopup : IMenu
{
	/// <summary>
	/// The object that is scaled during the show animation. The whole popup body should be parented
	/// under it.
	/// </summary>
	public GameObject ScaleParent;

	public ButtonEventHandler closeScreen;
	public ButtonEventHandler iosButton;
	public ButtonEventHandler androidButton;
	public ButtonEventHandler windowsButton;
	public ButtonEventHandler windowsPhoneButton;

	void Start()
	{
		closeScreen.onTouchUpInside += CloseClick;
		iosButton.onTouchUpInside += IosOpenLink;
		androidButton.onTouchUpInside += AndroidOpenLink;
		windowsButton.onTouchUpInside += WindowsOpenLink;
		windowsPhoneButton.onTouchUpInside += WindowsPhoneOpenLink;
	}

	private void IosOpenLink(object sender, EventArgs e)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}
	
	private void AndroidOpenLink(object sender, EventArgs e)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}

	private void WindowsOpenLink(object sender, EventArgs e)
	{
		Application.OpenURL("http://apps.microsoft.com/windows/en-gb/app/angry-gran-run/YOUR_WINDOWS_APP_ID");
	}

	private void WindowsPhoneOpenLink(object sender, EventArgs e)
	{
		Application.OpenURL("http://www.windowsphone.com/en-us/store/app/angry-gran-run/YOUR_WINDOWS_PHONE_APP_ID");
	}

	/// <summary>
	/// Pops the menu without playing the back sound, unlike BackButtonOnClick.
	/// </summary>
	private void CloseClick(object sender, EventArgs e)
	{
		StartCoroutine(AnimatedHide(() =>
				{
					NMenuManager.Manager.PopMenu();
				}));
	}

	public override void Show()
	{
		base.Show();
		this.StartCoroutine(this.AnimatedShow());
		AVAdwhirlManager.Instance.HideAdvert();
	}

	/// <summary>
	/// Starts at quarter size and tweens up to full scale over 0.75 s with ease-in-out. The wait
	/// matches the tween length, and nothing follows it.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		TweenScale ts = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
		ts.method = UITweener.Method.EaseInOut;

		yield return new WaitForSeconds(0.75f);
	}

	/// <summary>
	/// Does no animation. It invokes finishAction immediately, then the coroutine ends.
	/// </summary>
	private IEnumerator AnimatedHide(System.Action finishAction)
	{
		finishAction();
		yield break;
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		AudioManager.PlayMenuBack();
		StartCoroutine(AnimatedHide(() =>
				{
					NMenuManager.Manager.PopMenu();
				}));
	}

	/// <summary>
	/// Device back is routed through the same path as a button tap. The null arguments are never
	/// read.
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
