/*
 * Menu that shows the player's coin and gem totals. On each Show, its top and bottom bars slide in
 * from 100 units above and below while the background fades in over 0.4 s. Back, from the button
 * or the device, reverses the tweens and pops the menu only after they finish. Hide restores the
 * offscreen positions and the transparent background, the same values AnimatedShow starts from.
 * m_AnimatingMenu is set only during the hide, so repeated back taps cannot start a second pop,
 * while taps during the show are not blocked.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuGetJar : IMenu
{
	private const float TWEEN_COLOR_TIME = 0.4f;
	private const float OfferSpacing = 150.0f;
	
	/// <summary>
	/// Separate from the base m_Animating; only AnimatedHide sets and clears it.
	/// </summary>
	private bool m_AnimatingMenu;

	// Getters/Setters
	public ButtonEventHandler BackButton;
	public ButtonEventHandler OfferAButton;
	public ButtonEventHandler OfferBButton;
	public ButtonEventHandler OfferCButton;
	public ButtonEventHandler OfferDButton;
	public ButtonEventHandler OfferEButton;
	public ButtonEventHandler OfferFButton;
	public ButtonEventHandler OfferGButton;
	public ButtonEventHandler OfferHButton;

	public UILabel CurrentCoinsLabel;
	public UILabel CurrentGemsLabel;
	public UITiledSprite BackgroundSprite;

	public GameObject TopAnchorOffsetObject;
	public GameObject BottomAnchorOffsetObject;
	public GameObject OfferAOffsetObject;
	public GameObject OfferBOffsetObject;
	public GameObject OfferCOffsetObject;
	public GameObject OfferDOffsetObject;

	// Called once at the start before Update
	private void Start()
	{
		BackButton.onTouchUpInside += BackButtonOnClick;
		OfferAButton.onTouchUpInside += OfferAButtonOnClick;
		OfferBButton.onTouchUpInside += OfferBButtonOnClick;
		OfferCButton.onTouchUpInside += OfferCButtonOnClick;
		OfferDButton.onTouchUpInside += OfferDButtonOnClick;
		OfferEButton.onTouchUpInside += OfferEButtonOnClick;
		OfferFButton.onTouchUpInside += OfferFButtonOnClick;
		OfferGButton.onTouchUpInside += OfferGButtonOnClick;
		OfferHButton.onTouchUpInside += OfferHButtonOnClick;
	}

	// Runs when the menu is shown
	public override void Show()
	{
		base.Show();

		StartCoroutine(AnimatedShow());
		
		UpdateCoins();
	}

	public void UpdateCoins()
	{
		// N0 adds group separators and no decimals. For example, 12345 shows as 12,345 under an
		// en-US culture.
		CurrentCoinsLabel.text = PlayerData.Coins.ToString( "N0" );
		CurrentGemsLabel.text = PlayerData.Gems.ToString( "N0" );
	}
	
	IEnumerator AnimatedShow()
	{
		// Start values are set directly, so the tweens always run from offscreen, whatever state a
		// previous tween left.
		TopAnchorOffsetObject.transform.localPosition = new Vector3(0, 100, 0);
		BottomAnchorOffsetObject.transform.localPosition = new Vector3(0, -100, 0);
		BackgroundSprite.color = new Color(255, 255, 255, 0);
		
		TweenPosition posTop =  TweenPosition.Begin(TopAnchorOffsetObject, TWEEN_COLOR_TIME, Vector3.zero);
		posTop.method = UITweener.Method.EaseInOut;
		TweenPosition posBottom =  TweenPosition.Begin(BottomAnchorOffsetObject, TWEEN_COLOR_TIME, Vector3.zero);
		posBottom.method = UITweener.Method.EaseInOut;
		
		TweenColor tween = TweenColor.Begin(BackgroundSprite.gameObject, TWEEN_COLOR_TIME, Color.white);
		tween.method = UITweener.Method.EaseInOut;
		// Ends at once; the tweens run on their own components and nothing waits for them.
		yield break;
	}
	
	public override void Hide()
	{
		base.Hide();

		TopAnchorOffsetObject.transform.localPosition = new Vector3(0, 100, 0);
		BottomAnchorOffsetObject.transform.localPosition = new Vector3(0, -100, 0);
		BackgroundSprite.color = new Color(255, 255, 255, 0);
	}

	IEnumerator AnimatedHide()
	{
		m_AnimatingMenu = true;

		TweenPosition posTop =  TweenPosition.Begin(TopAnchorOffsetObject, TWEEN_COLOR_TIME, new Vector3(0, 100, 0));
		posTop.method = UITweener.Method.EaseInOut;
		TweenPosition posBottom =  TweenPosition.Begin(BottomAnchorOffsetObject, TWEEN_COLOR_TIME, new Vector3(0, -100, 0));
		posBottom.method = UITweener.Method.EaseInOut;

		TweenColor tween = TweenColor.Begin(BackgroundSprite.gameObject, TWEEN_COLOR_TIME, new Color(255, 255, 255, 0));
		tween.method = UITweener.Method.EaseInOut;

		// Waits the full tween time, so the menu stays on the stack until the slide-out is done.
		yield return new WaitForSeconds(TWEEN_COLOR_TIME);

		NMenuManager.Manager.PopMenu();
		// Cleared only after the pop, so back taps stay ignored until the menu is gone.
		m_AnimatingMenu = false;
	}

	private void BackButtonOnClick(System.Object sender, System.EventArgs e)
	{
		if (!m_AnimatingMenu)
		{
			// The coroutine sets m_AnimatingMenu before its first yield, so a second tap in the
			// same frame is already blocked.
			StartCoroutine(AnimatedHide());
			AudioManager.PlayMenuBack();
		}
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	private void OfferAButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferBButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferCButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferDButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferEButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferFButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferGButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}
	
	private void OfferHButtonOnClick(System.Object sender, System.EventArgs e)
	{
	}

	public override string ToString()
	{
		return string.Format("GetJar");
	}
}
