/*
 * Shows a timed promotion popup. Show marks it visible, hides the advert and scales the panel up
 * from a quarter of its size. While the menu is shown, Update rewrites a countdown to
 * csGranRun.monthlyCollectableCutOffDate every frame. Buying requests the Easter purchase and
 * closes the popup at once. Closing clears the flag and pops the menu with no hide animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MenuBunnyPromo : IMenu {
	public GameObject ScaleParent;
	public ButtonEventHandler closeScreen;
	public UILabel timeRemaining;
	public ButtonHandler buyButton;
	private bool menuShown;
	
	void Start()
	{
		closeScreen.onTouchUpInside += CloseClick;
		buyButton.buttonReleaseEventCustom += BuyButton;
	}
	
	/// <summary>
	/// Unlocks and selects the Easter Bunny skin only while it is still locked, so repeat calls
	/// change nothing.
	/// </summary>
	private void OnBuyNowPurchaseBoughtEaster()
	{
		MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
		if(costumeMenu.Characters.IsCharacterLocked(GranRunCharacters.CharacterNames.EasterBunny))
		{
			costumeMenu.Characters.UnlockSkinAndSelect(GranRunCharacters.CharacterNames.EasterBunny);
			costumeMenu.DetectCurrentSkinForCharacterSelect();
		}
		
	}
	
	private void BuyButton(int buttonID)
	{
		AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Easter7DaysPurchase);
		// The popup closes right after the request, without waiting for the purchase result.
		CloseClick(null,EventArgs.Empty);
	}

	private void CloseClick(object sender, EventArgs e)
	{
		this.StartCoroutine(this.AnimatedHide(() =>
		{
			NMenuManager.Manager.PopMenu();
		}));
	}
	
	void Update()
	{
		if (menuShown)
		{
			// For 2 days, 3 hours, 0 minutes and 5 seconds left this builds "2 Days, 3 Hours \n5
			// Seconds", because zero day, hour and minute parts are skipped.
			System.TimeSpan remainingTime = csGranRun.monthlyCollectableCutOffDate.Subtract(System.DateTime.Now);
			timeRemaining.text = string.Empty;
			if (remainingTime.Days > 0)
			{
				timeRemaining.text += remainingTime.Days+" Days, ";
			}
			
			if (remainingTime.Hours > 0)
			{
				timeRemaining.text += remainingTime.Hours+" Hours \n";
			}
			
			if (remainingTime.Minutes > 0)
			{
				timeRemaining.text += remainingTime.Minutes+" Mins, ";
			}
			
			timeRemaining.text += remainingTime.Seconds+" Seconds";
			
			// A negative seconds part means the cutoff has passed, and the whole countdown is
			// replaced.
			if (remainingTime.Seconds < 0)
			{
				timeRemaining.text = "Easter is Over Now";
			}
		}
	}

	public override void Show()
	{
		base.Show();

		menuShown = true;

		StartCoroutine(AnimatedShow());
		AVAdwhirlManager.Instance.HideAdvert();
	}

	private IEnumerator AnimatedShow()
	{
		menuShown = true;
		ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		TweenScale t = TweenScale.Begin(this.ScaleParent, 0.75f, Vector3.one);
		t.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.75f);
		yield break;
	}

	private IEnumerator AnimatedHide(Action finishAction)
	{
		// The flag is cleared first so Update stops writing. finishAction then runs in the
		// coroutine's first step, with no delay.
		menuShown = false;
		finishAction();
		yield break;
	}

	/// <summary>
	/// Unlike CloseClick, this path plays the back sound; OnBackButtonPressed reaches it.
	/// </summary>
	private void BackButtonOnClick(object sender, EventArgs e)
	{
		AudioManager.PlayMenuBack();
		this.StartCoroutine(this.AnimatedHide(() =>
			{
				NMenuManager.Manager.PopMenu();
			}));
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return string.Format("Menu Resource Promo");
	}
}
