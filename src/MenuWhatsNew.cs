/*
 * Shows an update notice that slides in from the right and slides out to the left before it is
 * popped off the menu stack. The version label is filled once in Start. The description label is
 * refreshed on each Show from whatsNew, which must be assigned beforehand. m_Animating is set for
 * the whole of both slides, and BackButtonOnClick checks it, so a close request during either
 * slide is ignored.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuWhatsNew : IMenu
{
	public WhatsNewServerData whatsNew;
	public GameObject TransformParent;
	public GameObject backdrop;

	public ButtonEventHandler CloseAdButton;
	public ButtonEventHandler OpenStore;

	public UILabel versionNumber;
	public UILabel updateText;

	void Start()
	{
		CloseAdButton.onTouchUpInside += BackButtonOnClick;
		OpenStore.onTouchUpInside += OpenStoreButtonOnClick;

		versionNumber.text = "Current Version "+ GameConstants.VersionBase();
	}
	
	/// <summary>
	/// An empty or null updateDescription leaves whatever text the label already has.
	/// </summary>
	public override void Show()
	{
		base.Show();		

		if(!string.IsNullOrEmpty(whatsNew.updateDescription))
		{
			updateText.text = whatsNew.updateDescription;
		}

		this.StartCoroutine(this.AnimatedShow());
	}

	private IEnumerator AnimatedShow()
	{
		m_Animating = true;

		// Starts off-screen to the right by the tab offset plus the backdrop's x scale, so the
		// panel clears the screen even with a wide backdrop.
		TransformParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset + this.backdrop.transform.localScale.x, 0f, 0.0f);
		AVUtility.TweenPositionEaseInOut(TransformParent, TWEEN_POSITION_TIME, Vector3.zero);
		
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		m_Animating = false;
	}

	private IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;

		// Exits to the mirror position on the left. finishAction runs only after the full tween
		// time.
		AVUtility.TweenPositionEaseInOut(TransformParent, TWEEN_POSITION_TIME, new Vector3(-NMenuManager.TabXOffscreenOffset - this.backdrop.transform.localScale.x, 0f, 0.0f));
		
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		finishAction();
		m_Animating = false;
	}

	private void OpenStoreButtonOnClick(object sender, EventArgs e)
	{
		Application.OpenURL("market://details?id=YOUR_APP_ID");
	}

	/// <summary>
	/// The m_Animating guard stops a second tap from starting another hide and popping the menu
	/// twice.
	/// </summary>
	private void BackButtonOnClick(object sender, EventArgs e)
	{
		if(!m_Animating)
		{
			AudioManager.PlayMenuBack();

			StartCoroutine(AnimatedHide(() =>
					{
						NMenuManager.Manager.PopMenu();
					}));
		}
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return string.Format("Dynamic Advert");
	}
}
