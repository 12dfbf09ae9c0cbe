/*
 * Presents a costume that the player can buy with coins or get by installing a promoted app. Show
 * picks the coin or equip button from the costume's unlock state and scales the panel in. Each
 * button handler acts only after AnimatedHide's half-second delay. The app install is checked on
 * tap, by polling after the store page opens, and on every application pause or resume. All of
 * these checks lead to GiveCostume, which unlocks the costume only if it is still locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AVAndroidInterface;

public class MenuPromotion : IMenu
{
	public GameObject ScaleParent;
	public DynamicAds houseAdMenu;
	public GameObject coinButton;
	public GameObject equipButton;
	public UILabel characterPrice;
	
	/// <summary>
	/// Every path (price label, buying, equipping and the app reward) looks up this ID in
	/// AGCharacterData.
	/// </summary>
	public int costumeID;
	public bool isSpecialEnabled = false;
	public MenuCostume menuCostume;
	
	public ButtonEventHandler ButtonBuyCharacter;
	public ButtonEventHandler ButtonLater;
	public ButtonEventHandler ButtonPromotionButton;
	
	/// <summary>
	/// Polls once a second for up to five tries after the store page opens, grants the costume on
	/// the first hit and stops; an install found later is still caught by OnApplicationPause.
	/// </summary>
	private IEnumerator CheckIfInstalled()
	{
		for(int i = 0; i < 5; i++)
		{
			yield return new WaitForSeconds(1f);
			
			if(AppUtility.CheckIfAppInstalled(houseAdMenu.appPromoPackage))
			{
				GiveCostume ();
				break;
			}
		}
	}
	
	void Start()
	{
		ButtonBuyCharacter.onTouchUpInside += ButtonBuyOnClick;
		ButtonLater.onTouchUpInside += ButtonLaterOnClick;
		ButtonPromotionButton.onTouchUpInside += ButtonPromotionOnClick;
		
		characterPrice.text = AGCharacterData.GetDataForID(costumeID).Price.ToString("n0");
	}
	
	/// <summary>
	/// Unity calls this both on pause and on resume, so coming back from the store re-checks the
	/// install; GiveCostume skips an unlocked costume, so repeated calls grant it once.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(AppUtility.CheckIfAppInstalled(houseAdMenu.appPromoPackage))
		{
			GiveCostume();
		}
	}
	
	void OnEnable()
	{
		houseAdMenu.Start ();
	}
	
	/// <summary>
	/// A locked costume is charged for and, on success, the coin button is swapped for the equip
	/// button while the menu stays open; an already unlocked costume is equipped and the menu
	/// closes.
	/// </summary>
	private void ButtonBuyOnClick(object sender, EventArgs e)
	{
		StartCoroutine(AnimatedHide(delegate
		{
			AGCharacterData data = AGCharacterData.GetDataForID(costumeID);
			if(!data.IsUnlocked)
			{
				if(NMenuManager.Manager.CanSpendAmountAndPurchase(data.Price) == NMenuManager.PurchaseResult.SUCCESS)
				{
					Flurry.TrackEvent("PromotionBuyCoinPressed");
					data.UnlockAndSelect();
					
					menuCostume.DetectCurrentSkinForCharacterSelect();
					
					coinButton.SetActive(false);
					equipButton.SetActive(false);
					
					// The unlock state is read again after UnlockAndSelect, so the button shown
					// matches the actual result.
					if(!data.IsUnlocked)
						coinButton.SetActive(true);
					else
						equipButton.SetActive(true);
				}
			}
			else
			{
				Flurry.TrackEvent("CharacterEquip", data.Name, "Costume");
				menuCostume.DetectCurrentSkinForCharacterSelect();
				NMenuManager.Manager.PopMenu();
			}
		}));
	}

	private void ButtonLaterOnClick(object sender, EventArgs e)
	{
		StartCoroutine(AnimatedHide(delegate
		{
			NMenuManager.Manager.PopMenu();
		}));
	}
	
	private void GiveCostume()
	{
		// This refreshes the costume menu that the manager returns, not the menuCostume field.
		MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
		AGCharacterData data = AGCharacterData.GetDataForID(costumeID);
		
		if(!data.IsUnlocked)
		{
			data.UnlockAndSelect();
			costumeMenu.DetectCurrentSkinForCharacterSelect();
		}
	}
	
	public void ButtonPromotionOnClick(object sender, EventArgs e)
	{
		StartCoroutine(AnimatedHide(delegate
		{
			if(AppUtility.CheckIfAppInstalled(houseAdMenu.appPromoPackage))
			{
				GiveCostume();
			}
			else
			{
				Application.OpenURL ("market://details?id=" + houseAdMenu.url);
				// The menu is popped right after this, so the install is caught either by this
				// poll or by the pause callback.
				StartCoroutine(CheckIfInstalled());
			}
			NMenuManager.Manager.PopMenu();
		}));
	}

	public override void Show ()
	{
		base.Show ();
		AGCharacterData data = AGCharacterData.GetDataForID(costumeID);
		coinButton.SetActive(false);
		equipButton.SetActive(false);
		if(!data.IsUnlocked)
			coinButton.SetActive(true);
		else
			equipButton.SetActive(true);
		
		StartCoroutine(AnimatedShow());
		AVAdwhirlManager.Instance.HideAdvert();
	}
	
	private IEnumerator AnimatedShow()
	{
		ScaleParent.transform.localScale = new Vector3(0.25f,0.25f,0.25f);
		// The tween lasts 1.35 seconds but the coroutine waits only 0.75, so it ends before the
		// scale-up finishes.
		TweenScale tween = TweenScale.Begin(ScaleParent, 1.35f, Vector3.one);
		tween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.75f);
	}

	private IEnumerator AnimatedHide(Action finishAction)
	{
		// m_Animating stays true for the half-second delay before finishAction runs.
		m_Animating = true;
		yield return new WaitForSeconds(0.5f);
		finishAction();
		m_Animating = false;
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		ButtonLaterOnClick(sender, e);
	}

	/// <summary>
	/// The back button takes the same route as Later.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}
	
	public override string ToString()
	{
		return string.Format("Character Advertisement");
	}
}
