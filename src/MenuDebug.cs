/*
 * Debug menu that labels button i with the AndroidID of purchase i and requests that purchase when
 * it is tapped. The back button pops the menu unless it is animating.
 */
using System;
using UnityEngine;

public class MenuDebug : IMenu
{
	// Getters/Setters
	public ButtonEventHandler btn_Back;
	public ButtonEventHandler[] btn_IAPs;

	// Called once at the start before Update
	private void Start()
	{
		btn_Back.onTouchUpInside += BackButtonOnClick;

		for (int i = 0; i < btn_IAPs.Length; i++)
		{
			// Extra buttons are left blank and unwired. For example, 5 buttons and 3 purchases
			// wires buttons 0 to 2.
			if (AVInAppUnity.PurchaseList.Length <= i)
				break;

			UILabel label = btn_IAPs[i].GetComponentsInChildren<UILabel>(true)[0];
			if (label != null)
			{
				label.text = AVInAppUnity.PurchaseList[i].AndroidID;
			}

			// Copied into a local so each handler captures its own entry and not the shared loop
			// index.
			AVInAppID id = AVInAppUnity.PurchaseList[i];
			btn_IAPs[i].onTouchUpInside += (sender, e) =>
			{
				IAPButtonPress(id);
			};
		}
	}

	// Runs when the menu is shown
	public override void Show()
	{
		base.Show();
	}

	private void BackButtonOnClick(System.Object sender, System.EventArgs e)
	{
		if (!m_Animating)
		{
			NMenuManager.Manager.PopMenu();
		}
	}

	private void IAPButtonPress(AVInAppID id)
	{
		Debug.Log("Requesting purchase: " + id.AndroidID);
		AVInAppUnity.Instance.RequestPurchase(id);
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}
	public override string ToString()
	{
		return string.Format("Debug");
	}
}
