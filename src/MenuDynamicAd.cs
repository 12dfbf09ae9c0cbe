/*
 * Shows a house advert and tracks what the user does with it. SetAd must run before Show, because
 * Show reads the advert's slot, image and URL. Show sizes the texture, adds press-scale feedback,
 * puts the close button at the texture's corner, logs a show event to Flurry and Google Analytics,
 * and slides the panel in. Tapping the advert pops the menu at once and calls AdvertPressed. The
 * close button slides the panel out first and then pops it. Both paths pass
 * _shouldLoadPreviousMenu to PopMenu and then reset it to true, so setting it to false affects
 * only one close.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuDynamicAd : IMenu
{

	private bool _shouldLoadPreviousMenu = true;

	// Getters/Setters
	public GameObject TransformParent;
	public ButtonEventHandler CloseAdButton;
	public ButtonEventHandler Advert;

	private UITexture AdvertTexture;
	private AVHouseAd m_CurrentAdvert;

	public bool ShouldLoadPreviousMenu
	{
		set
		{
			this._shouldLoadPreviousMenu = value;
		}
	}
	
	// Called once at the start before Update
	void Start()
	{
		AdvertTexture = Advert.GetComponent<UITexture>();
		CloseAdButton.onTouchUpInside += BackButtonOnClick;
		Advert.onTouchUpInside += AdvertOnClick;
	}

	public void SetAd(AVHouseAd advert)
	{
		m_CurrentAdvert = advert;
	}

	// Runs when the menu is shown
	public override void Show()
	{
		base.Show();

		Advert.name = "Advert Texture: " + m_CurrentAdvert.slotId;
		AdvertTexture.transform.localPosition = new Vector3(0, 0, -1);
		AdvertTexture.material.mainTexture = m_CurrentAdvert.image;
		// Sizes the widget to the image, so the scale read below for the close button follows the
		// advert's size.
		AdvertTexture.MakePixelPerfect();
		AdvertTexture.depth = 2;
		// The UIButtonScale added on the first Show is reused by later ones.
		UIButtonScale buttonScale = AdvertTexture.gameObject.GetComponent<UIButtonScale>();
		if (buttonScale == null)
			buttonScale = AdvertTexture.gameObject.AddComponent<UIButtonScale>();
		buttonScale.hover = new Vector3(1f, 1f, 1f);
		buttonScale.pressed = new Vector3(0.975f, 0.975f, 0.975f);
		buttonScale.duration = 0.2f;

		float xScale = AdvertTexture.transform.localScale.x;
		float yScale = AdvertTexture.transform.localScale.y;
		// Half of each scale puts the close button at the top-right corner of the centred advert.
		// For example, a 400x300 advert places it at (200, 150), with z -2 in front of the
		// advert's -1.
		CloseAdButton.transform.localPosition = new Vector3((xScale / 2), (yScale / 2), -2);

		Flurry.TrackEvent("HouseAdShow", m_CurrentAdvert.slotId, "Slot", m_CurrentAdvert.adURL, "URL");
		AVAndroidInterface.GoogleAnalytics.SendEvent("House Advert", "Show", m_CurrentAdvert.slotId, 0);

		StartCoroutine(AnimatedShow());
	}

	IEnumerator AnimatedShow()
	{
		m_Animating = true;

		// Starts offscreen by the tab offset plus the advert's width, so wider adverts start
		// further out. It then tweens to the origin over 0.4 s.
		TransformParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset + AdvertTexture.transform.localScale.x, 0, 0);
		AVUtility.TweenPositionEaseInOut(TransformParent, 0.4f, Vector3.zero);

		// The wait equals the tween time, so m_Animating clears only after the slide ends.
		yield return new WaitForSeconds(0.4f);

		m_Animating = false;
	}

	IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;

		// Slides out to the opposite side by the same distance it entered from.
		AVUtility.TweenPositionEaseInOut(TransformParent, 0.4f, new Vector3(-NMenuManager.TabXOffscreenOffset - AdvertTexture.transform.localScale.x, 0, 0));
		
		yield return new WaitForSeconds(0.4f);
		
		finishAction();
		m_Animating = false;
	}

	private void AdvertOnClick(System.Object sender, System.EventArgs e)
	{
		// Unlike the close path, there is no m_Animating check or slide-out here.
		NMenuManager.Manager.PopMenu(_shouldLoadPreviousMenu);
		_shouldLoadPreviousMenu = true;
		Flurry.TrackEvent("HouseAdClick", m_CurrentAdvert.slotId, "Slot", m_CurrentAdvert.adURL, "URL");
		AVAndroidInterface.GoogleAnalytics.SendEvent("House Advert", "Click", m_CurrentAdvert.slotId, 0);
		m_CurrentAdvert.AdvertPressed();
	}

	private void BackButtonOnClick(System.Object sender, System.EventArgs e)
	{
		if (!m_Animating)
		{
			AudioManager.PlayMenuBack();
			base.StartCoroutine(AnimatedHide(() =>
			                                 {
				NMenuManager.Manager.PopMenu(_shouldLoadPreviousMenu);
				_shouldLoadPreviousMenu = true;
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
