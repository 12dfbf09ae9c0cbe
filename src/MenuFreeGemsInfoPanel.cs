/*
 * Panel that grants free gems once per device. It scales in from a quarter of its size over 0.75
 * s, and its main button closes it. A second dialog with yes and no buttons is hidden on every
 * Show. Its yes button pops the menu and then opens PromoScreenWindows8.URL. AnimatedHide has no
 * animation: it runs the finish action at once, so every close pops the menu immediately.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuFreeGemsInfoPanel : IMenu
{
	// Getters/Setters
	public GameObject ScaleParent;
	public ButtonEventHandler ButtonGetFreeGems;
	public ButtonEventHandler ButtonWebWindows8No;
	public ButtonEventHandler ButtonWebWindows8Yes;

	public GameObject WebWindows8DialogParent;
	public GameObject FreeGemsParent;

	// Called once at the start before Update
	private void Start()
	{
		ButtonGetFreeGems.onTouchUpInside += ButtonGetFreeGemsOnClick;
		ButtonWebWindows8Yes.onTouchUpInside += OnWebWindows8YesPressed;
		ButtonWebWindows8No.onTouchUpInside += OnWebWindows8NoPressed;
	}

	private void ButtonGetFreeGemsOnClick(System.Object sender, System.EventArgs e)
	{
		// The flag is stored per device in PlayerPrefs, so the five gems are granted once; later
		// taps only close the panel.
		if (!m_Animating)
		{
			if (PlayerPrefs.GetInt("AwardedSaveMe", 0) == 0)
			{
				PlayerPrefs.SetInt ("AwardedSaveMe", 1);
				PlayerData.Gems += 5;
				// Keeps the spendable gem count equal to the new total before everything is saved.
				GameData.GemsToSpend = PlayerData.Gems;
				PlayerData.SaveAll();
			}

			AudioManager.PlayMenuBack();
			base.StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.PopMenu();
			}));
		}
	}
	
	// Runs when the menu is shown
	public override void Show()
	{
		base.Show();

		// Each show starts with only the free-gems content visible.
		WebWindows8DialogParent.SetActive( false );

		base.StartCoroutine( AnimatedShow() );
	}

	private void OnWebWindows8YesPressed(System.Object sender, System.EventArgs e)
	{
		AudioManager.PlayMenuBack();
		
		base.StartCoroutine(AnimatedHide(() =>
		                                 {
			NMenuManager.Manager.PopMenu();
			
			Application.OpenURL( PromoScreenWindows8.URL );
		}));
	}
	
	private void OnWebWindows8NoPressed(System.Object sender, System.EventArgs e)
	{
		AudioManager.PlayMenuBack();
		
		base.StartCoroutine(AnimatedHide(() =>
		                                 {
			NMenuManager.Manager.PopMenu();
		}));
	}

	IEnumerator AnimatedShow()
	{
		m_Animating = true;

		// The panel starts at quarter size and the tween grows it to full size.
		ScaleParent.transform.localScale = new Vector3( 0.25f, 0.25f, 0.25f );
		
		TweenScale scale = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one );
		scale.method = UITweener.Method.EaseInOut;

		// The wait matches the tween time, so taps are ignored until the panel reaches full size.
		yield return new WaitForSeconds(0.75f);

		m_Animating = false;
	}
	
	IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;
		
		// The finish action runs synchronously, so PopMenu happens before the coroutine yields.
		finishAction();
		m_Animating = false;
		yield break;
	}

	private void BackButtonOnClick(System.Object sender, System.EventArgs e)
	{
		ButtonGetFreeGemsOnClick(null, null);
	}
}
