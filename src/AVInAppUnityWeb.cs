/*
 * Supplies the web in-app purchase component, whose purchase, restore, failure, data and price
 * overrides all do nothing.
 */
using UnityEngine;

public class AVInAppUnityWeb : AVInAppUnity
{

    public override void RequestPurchase(AVInAppID id)
    {

    }

    public override void RestorePurchases()
    {
    }

    public override void PurchaseFailed(string message)
    {
    }

    public override void OnPurchaseDataReceived(string data)
    {
    }

    public override void RequestPurchasePrices()
    {
    }
}
