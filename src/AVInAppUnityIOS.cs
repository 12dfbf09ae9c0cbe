/*
 * Implements the iOS in-app purchase component. The purchase, restore, price, notification and URL
 * methods do nothing, and IsIpad, CheckIfAppInstalled and HasInternet return false. The working
 * path is promotion unlocks: OnPromotionSucceeded splits the promotion string into a package name
 * and variables, compares the package with the promo menu's package, and passes each character key
 * to UnlockChar.
 */
using UnityEngine;

public class AVInAppUnityIOS : AVInAppUnity
{
    #region Initialization

    public void Awake()
    {
        // Gives the object a fixed name on Awake, whatever name it was created with.
        gameObject.name = "AVInAppUnity";
    }

    #endregion

    public override void RequestPurchase(AVInAppID id)
    {
    }

    public override void RestorePurchases()
    {
    }

    public void PurchaseRestoreNotification(string message)
    {
    }

    public void PurchaseNotification(string message)
    {
    }

    private void PurchaseNotificationFunction(string message)
    {
    }
	
	public override void PurchaseFailed(string message)
	{
	}

    public void OpenGameURL(string gameURL)
    {
    }
    
    public static bool IsIpad()
    {
        return false;
    }
    
    public static void UnlockChar(string characterID)
    {		
		MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
		AGCharacterData character = AGCharacterData.GetDataForName(characterID);
		
		// A character that is already unlocked is left as it is, and no message shows.
		if (!character.IsUnlocked)
		{
			character.UnlockAndSelect();
			costumeMenu.DetectCurrentSkinForCharacterSelect();
			AVMsgBox.Show("Unlocked Character", "You've Unlocked " + character.Name);
		}
	}

    public void OnPromotionSucceeded(string urlString)
    {
		// E.g. "pkg!a=gran&b=rocker" gives package "pkg" and variables "a=gran&b=rocker".
		string[] urlSplit = urlString.Split('!');
		string packageName = urlSplit[0];
		string variables = urlSplit[1];
		
		if (packageName.Equals(NMenuManager.Manager.GetPromoMenu().houseAdMenu.appPromoPackage))
		{
			string[] characterList = variables.Split('&');
			foreach (string characterVarStr in characterList)
			{
				string[] characterVar = characterVarStr.Split('=');

				// Entries without '=' are skipped, and the text after the first '=' is the key,
				// e.g. "c=gran" unlocks "gran".
				if (characterVar.Length < 2)
				{
					continue;
				}

				string characterKey = characterVar[1];
				
				UnlockChar(characterKey);
			}
		}
	}
	
	public static bool CheckIfAppInstalled(string appBundleID)
	{
        return false;
    }

    public static void OpenGame(string gameURL)
    {
    }
	
	public override void OnPurchaseDataReceived(string data)
	{
	}
	
	public static bool HasInternet()
	{
		return false;
	}

    public override void RequestPurchasePrices()
    {
    }
}
