/*
 * Shows a time-limited resource pack offer. Its deadline is set one day after the first Show and
 * persisted in PlayerPrefs as a DateTime binary string. Start reloads the flags and the deadline,
 * so HasShown, HasTimeLeft and HasCompleted give answers before the menu is opened. Show fills in
 * the price, and Update redraws the countdown each frame while the menu is up. Yes hands off to
 * the coins menu's resource purchase and closes. Close and back pop the menu using a one-shot
 * ShouldLoadPreviousMenu flag.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuResourcePackPromo : IMenu
{
	public GameObject ScaleParent;	
	public ButtonEventHandler closeScreen;

	public UILabel storeResourcePrice;
	public UILabel resourcePrice;
	public UILabel timeRemaining;	
	public ButtonHandler yesButton;

	/// <summary>
	/// This holds default(DateTime) until a date is loaded, and that value is in the past, so
	/// HasCompleted returns true and persists completion if no offer date exists.
	/// </summary>
	private DateTime resourcePackDate;
	private bool menuShown;
	private bool hasCompleted;
	private bool hasShownYet;

	/// <summary>
	/// A caller can set this to false for the next close only; both close paths reset it to true
	/// after popping.
	/// </summary>
	private bool _shouldLoadPreviousMenu = true;
	public bool ShouldLoadPreviousMenu
	{
		set{ _shouldLoadPreviousMenu = value; }
	}

	void Start()
	{
		closeScreen.onTouchUpInside += CloseClick;
		yesButton.buttonReleaseEventCustom += YesButton;
		
		// GetInt returns 0 for a missing key, so a fresh install reads both flags as false.
		hasCompleted = UnityEngine.PlayerPrefs.GetInt("ResourcePromoComplete") != 0;
		hasShownYet = UnityEngine.PlayerPrefs.GetInt("ResourcePromoShown") != 0;
		
		// The deadline is stored as the string of DateTime.ToBinary because PlayerPrefs has no
		// 64-bit integer type.
		if(UnityEngine.PlayerPrefs.GetString("ResourceOfferDate", string.Empty) != string.Empty)
		{
			Int64 temp = Convert.ToInt64(UnityEngine.PlayerPrefs.GetString("ResourceOfferDate"));
			DateTime date = DateTime.FromBinary(temp);
			resourcePackDate = date;
		}
	}

	public bool HasShown()
	{
		return hasShownYet;
	}
	
	/// <summary>
	/// True only after the first Show, before completion, and while the deadline is still ahead.
	/// </summary>
	public bool HasTimeLeft()
	{
		if(hasShownYet && !hasCompleted)
		{
			int result = resourcePackDate.Subtract(DateTime.Now).TotalSeconds > 0 ? 1 : 0;
			
			if(result == 1) {
				return true;
			}
		}
		
		return false;
	}

	public bool HasCompleted()
	{
		// Completion is persisted when the deadline has passed or the somegreatkey int is 1;
		// otherwise only the in-memory flag is cleared.
		if(resourcePackDate.Subtract(DateTime.Now).TotalSeconds <= 0 || UnityEngine.PlayerPrefs.GetInt("somegreatkey", 0) == 1)
		{
			hasCompleted = true;
			UnityEngine.PlayerPrefs.SetInt("ResourcePromoComplete", 1);
			UnityEngine.PlayerPrefs.Save();
			return true;
		}

		hasCompleted = false;
		return false;
	}

	private void YesButton (int buttonID) 
	{
		NMenuManager.Manager.GetMoreCoinsMenu().ResourcesButtonOnClick(null, EventArgs.Empty);
		CloseClick(null, EventArgs.Empty);
	}
	
	private void CloseClick(object sender, EventArgs e)
	{
		StartCoroutine(AnimatedHide (delegate {
			NMenuManager.Manager.PopMenu (_shouldLoadPreviousMenu);
			_shouldLoadPreviousMenu = true;
		}));
	}

	public override void Show ()
	{
		AVInAppUnity.Instance.RequestPurchasePrices();
		base.Show ();
		this.menuShown = true;
		
		int newPromo = UnityEngine.PlayerPrefs.GetInt("ResourceOfferDate");
		
		// Only the first Show starts the 24-hour window; later shows reload the stored deadline,
		// so reopening never extends it.
		if(UnityEngine.PlayerPrefs.GetString("ResourceOfferDate", string.Empty) == string.Empty)
		{
			resourcePackDate = DateTime.Now.AddDays(1);
			UnityEngine.PlayerPrefs.SetString("ResourceOfferDate", resourcePackDate.ToBinary().ToString ());
		}
		else
		{
			Int64 temp = Convert.ToInt64(UnityEngine.PlayerPrefs.GetString("ResourceOfferDate"));
			DateTime date = DateTime.FromBinary(temp);
			resourcePackDate = date;
		}

		UnityEngine.PlayerPrefs.SetInt("ResourcePromoShown", 1);
		hasShownYet = true;
		UnityEngine.PlayerPrefs.Save();
		
		
		// The coins menu refreshes the store price label first, and its text is copied here; the
		// text "BUY" means no price was available.
		NMenuManager.Manager.GetMoreCoinsMenu().SetUpResourcePrice();
		resourcePrice.text = storeResourcePrice.text;
		
		if(storeResourcePrice.text == "BUY")
			resourcePrice.text = "No Price";
		
		StartCoroutine(AnimatedShow());
		AVAdwhirlManager.Instance.HideAdvert();
	}

	private IEnumerator AnimatedShow()
	{
		this.menuShown = true;
		ScaleParent.transform.localScale = new UnityEngine.Vector3(0.25f, 0.25f, 0.25f);
		TweenScale tween = TweenScale.Begin(ScaleParent, 0.75f, UnityEngine.Vector3.one);
		tween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.75f);
	}
	
	/// <summary>
	/// Runs finishAction right away on the first step, with no hide animation.
	/// </summary>
	private IEnumerator AnimatedHide(Action finishAction)
	{
		this.menuShown = false;
		finishAction();
		yield break;
	}
	
	private void BackButtonOnClick(object sender, EventArgs e)
	{
		AudioManager.PlayMenuBack();
		StartCoroutine(AnimatedHide(delegate {
			NMenuManager.Manager.PopMenu(_shouldLoadPreviousMenu);
			_shouldLoadPreviousMenu = true;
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
	
	/// <summary>
	/// Example: with 2h 5m 9s left the label reads "2 Hours, 5 Mins, 9 Seconds", and a zero hour or
	/// minute part is left out.
	/// </summary>
	void Update()
	{
		if(menuShown)
		{
			TimeSpan span = resourcePackDate.Subtract(DateTime.Now);
			
			timeRemaining.text = string.Empty;
			
			if(span.Hours > 0)
			{
				timeRemaining.text += span.Hours + " Hours, ";
			}
			
			if(span.Minutes > 0)
			{
				timeRemaining.text += span.Minutes + " Mins, ";
			}
			
			timeRemaining.text += span.Seconds + " Seconds";
			
			// The Seconds part is negative only once the deadline has passed, and then the text is
			// replaced.
			if(span.Seconds < 0)
			{
				timeRemaining.text = "Event is Over";
			}
		}
	}
}
