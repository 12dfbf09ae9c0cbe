/*
 * Offers a revive after death, paid in gems, with the cost doubling for each revive already bought
 * this run. The first revive is free with the ArabPrince skin. Show sets up the labels and
 * tutorial state and starts the scale-in, which then starts a three-second countdown that ends at
 * the death menu. Save Me either revives at once, or offers a gem pack and runs
 * WaitOnGemsPurchased to revive when the gems arrive. A failed purchase, cancel, back and timeout
 * all go through BackButtonOnClick. m_Showing is shared by every path, so a late path does nothing
 * once another has closed the menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuResurrection : IMenu
{
	/// <summary>
	/// Length of the countdown in seconds.
	/// </summary>
	private const float TIME_ALLOWED = 3f;
    public UILabel GemsRequiredLabel;
    public UILabel GemsRemainingLabel;
    public UIFilledSprite CountdownTimerSprite;
	public GameObject ScaleParent;

    public ButtonEventHandler ButtonSaveMe;
	public ButtonEventHandler ButtonAreaCancel;
	
    private bool m_Showing;
    private bool m_Paused;
    /// <summary>
    /// The GamePlayer found at Start; every revive and death-menu call goes to it.
    /// </summary>
    private GamePlayer yourMother;
	
    public GameObject TutorialParent;
	bool m_ShowingTutorial;

    /// <summary>
    /// Recomputed on every Show from the number of revives bought this run.
    /// </summary>
    private int resurrectionCost = 1;

    void Start()
    {
        this.ButtonSaveMe.onTouchUpInside += ButtonSaveMeOnClick;
        this.yourMother = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
        AVInAppUnity.Instance.PurchaseFailedHandle += OnPurchaseFailed;
		this.ButtonAreaCancel.onTouchUpInside += ButtonAreaCancelOnClick;
	}

    /// <summary>
    /// If any of the four gem pack purchases fails while the menu is up, it closes to the death
    /// menu, which also stops WaitOnGemsPurchased.
    /// </summary>
    private void OnPurchaseFailed(AVInAppID id)
    {
        if ( id == AVInAppUnity.GemPurchase1 || id == AVInAppUnity.GemPurchase2 || 
             id == AVInAppUnity.GemPurchase3 || id == AVInAppUnity.GemPurchase4)
        {
            if (this.m_Showing)
            {
                BackButtonOnClick(null, null);
            }
        }
    }

    private void ButtonSaveMeOnClick(object sender, EventArgs e)
    {
        // A tap during the show stops AnimatedShow before it clears the flag.
        this.StopAllCoroutines();
        this.m_Animating = false;

		// The free revive applies only at cost 1, which means no revive has been bought this run.
		if(resurrectionCost == 1 && PlayerData.SkinSelected == AGCharacterData.ArabPrince.ID)
		{
			this.m_Showing = false;
			// Raising this count doubles the cost at the next Show.
			GameData.BoughtResurrectionsThisRun++;
			this.yourMother.OnMenuResurrect();
			AVAdwhirlManager.Instance.HideAdvert();
			NMenuManager.Manager.PopMenu();
			Flurry.TrackEvent("Resurrected","Arabian Prince Ability (1)","Cost");

			if (this.m_ShowingTutorial)
			{
				UnityEngine.PlayerPrefs.SetInt("GemTutorial", 1);
				UnityEngine.PlayerPrefs.Save();
				this.m_ShowingTutorial = false;
			}
		}
        else if (NMenuManager.Manager.CanSpendGemAmountAndPurchase(this.resurrectionCost) == NMenuManager.PurchaseResult.SUCCESS)
        {
            this.m_Showing = false;
            GameData.BoughtResurrectionsThisRun++;
            this.yourMother.OnMenuResurrect();
			AVAdwhirlManager.Instance.HideAdvert();
            NMenuManager.Manager.PopMenu();
            Flurry.TrackEvent("Resurrected",this.resurrectionCost.ToString(),"Cost");

            if (this.m_ShowingTutorial)
            {
                UnityEngine.PlayerPrefs.SetInt("GemTutorial", 1);
                UnityEngine.PlayerPrefs.Save();
                this.m_ShowingTutorial = false;
            }
        }
        else
        {
			// In the tutorial, a failed charge only ends the tutorial and returns; the menu stays
			// open with no countdown, and back and cancel now work.
			if(m_ShowingTutorial)
			{
                UnityEngine.PlayerPrefs.SetInt("GemTutorial", 1);
                UnityEngine.PlayerPrefs.Save();
                m_ShowingTutorial = false;
				return;
			}

            // Started before the dialog so that gems bought through it lead to a revive.
            this.StartCoroutine(this.WaitOnGemsPurchased());

            // Picks the smallest pack above the shortfall; the thresholds are tested largest first
            // and each smaller match overwrites. With cost 4 and 0 gems the need is 4, so 30 gems;
            // a need of 200 gives 450; a need of 1500 or more gives no pack and the menu closes.
            int gemsNeeded = this.resurrectionCost - PlayerData.Gems;
			
            AVInAppID purchaseID = null;
            int amount = 0;
            if (gemsNeeded < 1500)
            {
                amount = 1500;
                purchaseID = AVInAppUnity.GemPurchase4;
            }
            if (gemsNeeded < 450)
            {
                amount = 450;
                purchaseID = AVInAppUnity.GemPurchase3;
            }
            if (gemsNeeded < 150)
            {
                amount = 150;
                purchaseID = AVInAppUnity.GemPurchase2;
            }
            if (gemsNeeded < 30)
            {
                amount = 30;
                purchaseID = AVInAppUnity.GemPurchase1;
            }

            if (purchaseID != null && amount != 0)
            {
                AVMsgBox.Show("NOT ENOUGH GEMS!",
 "You need an extra " + gemsNeeded.ToString("N0") + " gems to afford this. Do you want to buy " + amount.ToString("N0") + " gems to cover the cost?",
 AVMsgBoxType.YES_NO,
 delegate(AVMsgBoxResponse response)
 { 
     if (response == AVMsgBoxResponse.YES)
     {
         Flurry.TrackEvent("ResBuyGems", gemsNeeded.ToString(), "Cost");
         // The purchase finishes asynchronously; WaitOnGemsPurchased revives the player once
         // GemsToSpend reaches the cost.
         AVInAppUnity.Instance.RequestPurchase(purchaseID); 
     }
     else
     {
         Flurry.TrackEvent("ResBuyGemsCancel", gemsNeeded.ToString(), "Cost");
         this.BackButtonOnClick(null, null);
     }
 });
            }
            else
            {
                this.BackButtonOnClick(null, null);
            }
        }
    }
	
    private IEnumerator WaitOnGemsPurchased()
    {
        // Starts from the current balance; the first loop ends when GemsToSpend reaches the cost
        // or the menu has closed.
        GameData.GemsToSpend = PlayerData.Gems;

        while (this.resurrectionCost > GameData.GemsToSpend && this.m_Showing)
        {
            yield return new WaitForEndOfFrame();
        }
        
        // Holds the revive until no message box is showing.
        while (AVMsgBox.IsShowingDialog())
        {
            yield return new WaitForEndOfFrame();
        }

        if (this.m_Showing)
        {
            // The gems are subtracted here directly, not through CanSpendGemAmountAndPurchase.
            PlayerData.Gems -= this.resurrectionCost;
            GameData.GemsToSpend = PlayerData.Gems;
            this.m_Showing = false;
            GameData.BoughtResurrectionsThisRun++;
            this.yourMother.OnMenuResurrect();
			AVAdwhirlManager.Instance.HideAdvert();
            NMenuManager.Manager.PopMenu();
        }
    }

    public override void Show()
    {
		base.Show();

        // First show only: 5 gems are granted to cover the tutorial revive, and CountdownMenu
        // skips its timer.
        if (UnityEngine.PlayerPrefs.GetInt("GemTutorial", 0) == 0)
        {
            this.m_ShowingTutorial = true;
            this.TutorialParent.SetActive(true);
            PlayerData.Gems += 5;
			GameData.GemsToSpend = PlayerData.Gems;
        }
        else
        {
            this.m_ShowingTutorial = false;
            this.TutorialParent.SetActive(false);
        }

        this.resurrectionCost = 1;

        // The cost is 2 to the power of the revives bought: 0 gives 1, 1 gives 2, 3 gives 8.
        for (int resurrect = 0; resurrect < GameData.BoughtResurrectionsThisRun; ++resurrect)
        {
            this.resurrectionCost *= 2;
        }
		if(resurrectionCost == 1 && PlayerData.SkinSelected == AGCharacterData.ArabPrince.ID)
		{
			this.GemsRequiredLabel.text = "FREE";
		}
		else
		{
			this.GemsRequiredLabel.text = resurrectionCost.ToString("N0");
		}
        this.GemsRemainingLabel.text = PlayerData.Gems.ToString("N0");

        this.m_Paused = false;
        this.m_Showing = true;
        this.StartCoroutine(this.AnimatedShow());
    }

    private IEnumerator AnimatedShow()
    {
        this.m_Animating = true;
        this.ScaleParent.transform.localScale = new UnityEngine.Vector3(0.25f, 0.25f, 0.25f);
        TweenScale tween = TweenScale.Begin(this.ScaleParent, 0.3f, UnityEngine.Vector3.one);
        tween.method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(0.3f);
        // The countdown starts only after the scale-in, and back is ignored until then.
        this.StartCoroutine(this.CountdownMenu());
        this.m_Animating = false;
    }
	
	private IEnumerator CountdownMenu()
	{
		float timer = 0;
		
		// In the tutorial there is no timeout; the menu waits for Save Me.
		if(!m_ShowingTutorial)
		{	
			while (timer < MenuResurrection.TIME_ALLOWED)
			{
			    if (!this.m_Paused)
			    {
			        timer += UnityEngine.Time.deltaTime;
			        // The fill drops from 1 to 0, for example to 0.5 after 1.5 unpaused seconds.
			        this.CountdownTimerSprite.fillAmount = 1 - (timer / MenuResurrection.TIME_ALLOWED);
			    }
			    yield return new WaitForEndOfFrame();
			}
			
			// If another path has already cleared m_Showing, the timeout does not close the menu a
			// second time.
			if (this.m_Showing)
			{
			    this.BackButtonOnClick(null, null);
			}
		}
	}

    /// <summary>
    /// Runs finishAction at once; only the flag brackets it.
    /// </summary>
    private IEnumerator AnimatedHide(Action finishAction)
    {
        this.m_Animating = true;
        finishAction();
        this.m_Animating = false;
        yield break;
    }

    private void BackButtonOnClick(object sender, EventArgs e)
    {
		// Ignored during the scale-in and the tutorial, so the tutorial can be left only through
		// Save Me.
		if(!m_Animating && !m_ShowingTutorial)
		{
	        // Stops the countdown and any pending WaitOnGemsPurchased, so neither can revive or
	        // close the menu after this.
	        this.StopAllCoroutines();
	        this.m_Showing = false;
			AudioManager.PlayMenuBack();
	        this.StartCoroutine(this.AnimatedHide(delegate
	                                          {
	            NMenuManager.Manager.PopMenu();
	            this.yourMother.SendToDeathMenu();
	        }));
		}
    }

    public override void OnBackButtonPressed()
    {
        this.BackButtonOnClick(null, null);
    }

	public void ButtonAreaCancelOnClick(object sender, EventArgs e)
	{
		this.BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return string.Format("Resurrection");
	}
}
