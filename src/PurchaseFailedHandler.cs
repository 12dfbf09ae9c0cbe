/// <summary>
/// Handler signature that takes the AVInAppID of the item whose purchase failed.
/// </summary>
public delegate void PurchaseFailedHandler(AVInAppID id);
