using UnityEngine;

/// <summary>
/// Google Play billing through the native bridge, keyed by each product's AndroidID. The bridge
/// answers with messages sent to the object named "AVInAppUnity".
/// </summary>
public class AVInAppUnityAndoid : AVInAppUnity
{
	#region Initialisation

	public void Awake()
	{
		gameObject.name = "AVInAppUnity";
	}

	/// <summary>
	/// Runs once from Initialize, after every SKU has been registered with the bridge.
	/// </summary>
	protected override void OnStart()
	{
		this.RestorePurchases();
	}

	#endregion

	public override void RequestPurchase(AVInAppID id)
	{
		AVAndroidInterface.InAppBilling.RequestPurchase(id.AndroidID);
	}

	public override void RestorePurchases()
	{
		AVAndroidInterface.InAppBilling.RestorePurchases();
	}

	public override void RequestPurchasePrices()
	{
		AVAndroidInterface.InAppBilling.RequestPurchasePrices();
	}

	/// <summary>
	/// Registers the SKU; only unmanaged products are consumable.
	/// </summary>
	public override void PostProcessPurchaseInformation(AVInAppID id)
	{
		AVAndroidInterface.InAppBilling.AddSkuKey(id.AndroidID, !id.Managed);
	}

	#region Native callbacks

	/// <summary>
	/// A managed product is delivered once per device; a restore of one already owned grants
	/// nothing again.
	/// </summary>
	public void PurchaseNotification(string message)
	{
		foreach (AVInAppID id in AVInAppUnity.PurchaseList)
		{
			if (id.AndroidID == message)
			{
				if (id.Managed)
				{
					string scrambled = AVUtility.ScrambleString(message);

					if (PlayerPrefs.GetInt(scrambled, 0) == 0)
					{
						AVDialogBox.showConfirmBox("In App Purchases", "Congratulations! Your purchase of " + id.Name + " was successful!");
						AVInAppUnity.FireOnBought(id);
						PlayerPrefs.SetInt(scrambled, 1);
						PlayerPrefs.Save();
					}
				}
				else
				{
					AVDialogBox.showConfirmBox("In App Purchases", "Congratulations! Your purchase of " + id.Name + " was successful!");
					AVInAppUnity.FireOnBought(id);
				}

				SendOnPurchaseSuccessEvent(message);
				break;
			}
		}
	}

	public override void PurchaseFailed(string message)
	{
		foreach (AVInAppID id in AVInAppUnity.PurchaseList)
		{
			if (id.AndroidID == message)
			{
				OnPurchaseFailed(id);
				return;
			}
		}
	}

	/// <summary>
	/// data is "sku#price".
	/// </summary>
	public override void OnPurchaseDataReceived(string data)
	{
		string[] parts = data.Split('#');

		if (parts.Length < 2)
		{
			return;
		}

		foreach (AVInAppID id in AVInAppUnity.PurchaseList)
		{
			if (parts[0] == id.AndroidID)
			{
				id.Price = parts[1];
				SendOnPurchaseDataUpdatedEvent();
				break;
			}
		}
	}

	#endregion
}
