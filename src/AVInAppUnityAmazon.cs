using UnityEngine;

/// <summary>
/// Store front end that matches every purchase, failure and price callback by AmazonID.
/// </summary>
public class AVInAppUnityAmazon : AVInAppUnity
{
	#region Initialisation

	public void Awake()
	{
		// Any lookup of this object by name, such as messages sent from native code to a named
		// GameObject, depends on this exact name.
		gameObject.name = "AVInAppUnity";

		// Initialise the purchase info (allow inherited classes to fix-up the purchase data)
		for (int i = 0; i < AVInAppUnity.PurchaseList.Length; ++i)
		{
			// This runs separately from Initialize and does not set its flag. If Initialize is
			// also called, each key is passed to AddSkuKey again.
			this.PostProcessPurchaseInformation(AVInAppUnity.PurchaseList[i]);
		}
		
		// Begin pricing request
		this.RequestPurchasePrices();

		// Restore any existing purchases
		this.RestorePurchases();
	}


	#endregion

	/// <summary>
	/// Purchases a specified IAP Id.
	/// </summary>
	/// <param name="id">
	/// A <see cref="AVInAppID"/>
	/// </param>
	public override void RequestPurchase(AVInAppID id)
	{
		AVAndroidInterface.InAppBilling.RequestPurchase(id.AmazonID);
	}

	/// <summary>
	/// Restores purchases for the user.
	/// </summary>
	public override void RestorePurchases()
	{
		AVAndroidInterface.InAppBilling.RestorePurchases();
	}
	
	public override void PostProcessPurchaseInformation(AVInAppID id)
	{
		// The second argument is true exactly for entries not marked Managed.
		AVAndroidInterface.InAppBilling.AddSkuKey(id.AmazonID, !id.Managed);
	}

	/// <summary>
	/// message is the Amazon product ID; IDs not in PurchaseList are ignored.
	/// </summary>
	public void PurchaseNotification(string message)
	{
		foreach (AVInAppID id in AVInAppUnity.PurchaseList)
		{
			if (id.AmazonID == message)
			{
				// is it managed
				if (id.Managed)
				{
					// check if already owned
					string scrambled = AVUtility.ScrambleString(message);

					// Delivery happens only while the flag under the scrambled key is 0. OnBought
					// fires before the flag is set, so if it throws, the flag stays 0 and the next
					// notification delivers again.
					if (PlayerPrefs.GetInt(scrambled, 0) == 0)
					{
						// Not owned yet!
						AVDialogBox.showConfirmBox("In App Purchases", "Congratulations! Your purchase of " + id.Name + " was successful!");
						AVInAppUnity.FireOnBought(id);
						PlayerPrefs.SetInt(scrambled, 1);
					}
				}
				else
				{
					// unmanaged, always deliver
					AVDialogBox.showConfirmBox("In App Purchases", "Congratulations! Your purchase of " + id.Name + " was successful!");
					AVInAppUnity.FireOnBought(id);
				}

				// Stops at the first entry with this ID, so a later entry that shares it is never
				// delivered.
				break;
			}
		}
	}



	/// <summary>
	/// Function called when IAP fails for whatever reason
	/// </summary>
	/// <param name="message">Message received from Android</param>
	public override void PurchaseFailed(string message)
	{
		// Unknown IDs produce no message box and no event.
		foreach (AVInAppID id in AVInAppUnity.PurchaseList)
		{
			if (id.AmazonID == message)
			{
				OnPurchaseFailed(id);
				return;
			}
		}
	}

	public override void OnPurchaseDataReceived(string data)
	{
		// data is "productID#price", so "abc#0.99" gives "abc" and "0.99". Without a '#', index 1
		// throws IndexOutOfRangeException, and any text after a second '#' is dropped from the
		// price.
		string returnedProductID = data.Split('#')[0];
		string price = data.Split('#')[1];
		
		foreach (AVInAppID id in AVInAppUnity.PurchaseList)
		{
			if (returnedProductID == id.AmazonID)
			{
				// A field of a foreach variable can be assigned only on a reference type, so this
				// Price lands on the shared static entry.
				id.Price = price;
				// Fires once per price message, and only when the ID matched an entry.
				SendOnPurchaseDataUpdatedEvent();
				break;
			}
		}
	}


	public override void RequestPurchasePrices()
	{
		AVAndroidInterface.InAppBilling.RequestPurchasePrices();
	}
}
