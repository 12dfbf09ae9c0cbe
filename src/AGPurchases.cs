/*
 * Grants in-game rewards when the store wrapper reports a completed in-app purchase. Init assigns
 * a handler to each product's OnBought callback before it initializes the wrapper, checks handlers
 * and the purchase list, and requests prices, so the handlers are in place before the store
 * starts. Character handlers all go through CompleteCharacterPurchase, which unlocks a character
 * once and may add themed consumables. Currency, pack and double-coins handlers add to PlayerData
 * and then call OnFinishedPurchase. That method copies totals into GameData, refreshes the menu,
 * saves and logs an analytics event. The class is a lazily created singleton that is not a Unity
 * component.
 */
using UnityEngine;

public class AGPurchases
{
	#region Singleton
	
	static AGPurchases _Instance = null;
	/// <summary>
	/// Created on the first read of Instance and reused by every later read.
	/// </summary>
	public static AGPurchases Instance
	{
		get
		{
			if(_Instance == null)
			{
				_Instance = new AGPurchases();
			}
			
			return _Instance;
		}
	}
	
	#endregion

  static System.Action OnBoughtHandler;
	
	/// <summary>
	/// Handlers are assigned with =, not +=, so calling Init again replaces each product's callback
	/// instead of stacking duplicates.
	/// </summary>
	public void Init()
	{
		AddIAPHandlers();
		AVInAppUnity.Instance.Initialize();
		AVInAppUnity.CheckIAPEventHandlers();
        AVInAppUnity.CheckPurchaseList();
        AVInAppUnity.Instance.RequestPurchasePrices();
	}
	
	
	private void AddIAPHandlers()
	{
		AddIAPCharacterHandlers();
		AddIAPCoinGemHandlers();
		AddIAPMiscHandlers();
	}
	
	/// <summary>
	/// Promo products share the handler of their regular product, so the sale-day check inside the
	/// handler, not which product was bought, decides the amount granted.
	/// </summary>
	private void AddIAPCoinGemHandlers()
	{
		// Coins
        AVInAppUnity.BronzePurchase.OnBought                = IAP_CoinA_OnBought;
        AVInAppUnity.BronzePurchasePromo.OnBought           = IAP_CoinA_OnBought;
        
        AVInAppUnity.SilverPurchase.OnBought                = IAP_CoinB_OnBought;
        AVInAppUnity.SilverPurchasePromo.OnBought           = IAP_CoinB_OnBought;
        
        AVInAppUnity.GoldPurchase.OnBought                  = IAP_CoinC_OnBought;
        // The large gold product goes to the CoinE handler, which grants 1,000,000 coins.
        AVInAppUnity.GoldLargePurchase.OnBought             = IAP_CoinE_OnBought;
        
        AVInAppUnity.GoldSuperLargePurchase.OnBought        = IAP_CoinF_OnBought;
        AVInAppUnity.GoldSuperLargePurchasePromo.OnBought   = IAP_CoinF_OnBought;
        		
        // The diamond product grants the one-time Resources Pack rather than currency.
        AVInAppUnity.DiamondPurchase.OnBought               = IAP_ResourcePack_OnBought;
        AVInAppUnity.ResourceProPurchase.OnBought           = IAP_ResourcePackPro_OnBought;
        
        // Gems
        AVInAppUnity.GemPurchase1.OnBought                  = IAP_GemA_OnBought;
        AVInAppUnity.GemPurchase1Promo.OnBought             = IAP_GemA_OnBought;
        
        AVInAppUnity.GemPurchase2.OnBought                  = IAP_GemB_OnBought;
        AVInAppUnity.GemPurchase3.OnBought                  = IAP_GemC_OnBought;
        AVInAppUnity.GemPurchase4.OnBought                  = IAP_GemD_OnBought;
	}
	
	/// <summary>
	/// Both the India 7-day product and the Raj product unlock the Slumboy character; they differ
	/// only in the event name passed along.
	/// </summary>
	private void AddIAPCharacterHandlers()
	{
        AVInAppUnity.Football7DaysPurchase.OnBought         = IAP_Football_OnBought;
        AVInAppUnity.India7DaysPurchase.OnBought            = IAP_India_OnBought;
        AVInAppUnity.SkeletonPurchase.OnBought              = IAP_Skeleton_OnBought;
        AVInAppUnity.SantaPurchase.OnBought                 = IAP_Santa_OnBought;
        AVInAppUnity.RussianGirlPurchase.OnBought           = IAP_RussianGirl_OnBought;
        AVInAppUnity.HeartPurchase.OnBought                 = IAP_Heart_OnBought;
        AVInAppUnity.MexicanPurchase.OnBought               = IAP_Mexican_OnBought;
        AVInAppUnity.Easter7DaysPurchase.OnBought           = IAP_EasterBunny_OnBought;
        AVInAppUnity.Xmas12DaysPurchase.OnBought            = IAP_Xmas12Days_OnBought;
        AVInAppUnity.Cupid7DaysPurchase.OnBought            = IAP_Cupid_OnBought;
        AVInAppUnity.GuardPurchase.OnBought                 = IAP_Guardian_OnBought;
        AVInAppUnity.BrazilianGirlPurchase.OnBought         = IAP_BrazilianGirl_OnBought;
        AVInAppUnity.RollerBladerPurchase.OnBought          = IAP_RollerSkater_OnBought;
        AVInAppUnity.CarpetManPurchase.OnBought             = IAP_CarpetMan_OnBought;
        AVInAppUnity.KangarooPurchase.OnBought              = IAP_Kangaroo_OnBought;
        AVInAppUnity.GolemPurchase.OnBought                 = IAP_Golem_OnBought;
        AVInAppUnity.RajSlumboyPurchase.OnBought            = IAP_Slumboy_OnBought;
	}
	
	private void AddIAPMiscHandlers()
	{
        AVInAppUnity.DoubleCoinsPurchase.OnBought           = IAP_DoubleCoins_OnBought;
    	}
	
	/// <summary>
	/// The Conditional attribute makes the compiler drop calls to this method unless UNITY_EDITOR
	/// is defined.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void EditorRestore()
	{
		AVInAppUnity.Instance.RestorePurchases();
	}

	#region Characters
	
	void IAP_Football_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Footballer, "Buy Football Success");
	}
	
	void IAP_India_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Slumboy, "Buy Slumboy Success");
	}

	void IAP_Skeleton_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Skeleton, "Buy Skeleton Success");
	}
	
	void IAP_Santa_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Santa, "Buy Santa Success");
	}
	
	void IAP_RussianGirl_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.RussiaGirl, "Buy Russian Girl Success");
	}
	
	void IAP_Heart_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Heart, "Buy Heart Success");
	}

	void IAP_Mexican_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Mexican, "Buy Mexican Success");
	}
	
	void IAP_EasterBunny_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.EasterBunny, "Buy Easter Success");
	}
	
	void IAP_Xmas12Days_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Snowman, "Buy Snowman Success");
	}
	
	void IAP_Cupid_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Cupid, "Buy Cupid Success");
	}
	
	void IAP_Guardian_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Guardian, "Buy Guardian Success");
	}

	void IAP_BrazilianGirl_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.BrazilianGirl, "Buy Brazilian Success");
	}
	
	void IAP_RollerSkater_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.RollerSkater, "Buy Roller Skater Success");
	}

	void IAP_CarpetMan_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.CarpetMan, "Buy Carpet Man Success");
	}

	void IAP_Kangaroo_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Kangoroo, "Buy Kangaroo Success");
	}

	void IAP_Golem_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Golem, "Buy Golem Success");
	}

	void IAP_Slumboy_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Slumboy, "Buy Raj Success");
	}

  void IAP_Superhero_OnBought()
	{
		CompleteCharacterPurchase(GranRunCharacters.CharacterNames.Superhero, "Buy Superhero Success");
	}

	/// <summary>
	/// The event name is only written to the trace log here; this path does not call
	/// OnFinishedPurchase, so no Flurry purchase event is sent for characters.
	/// </summary>
	void CompleteCharacterPurchase(GranRunCharacters.CharacterNames character, string analyticsEventName)
	{
		TorriRo.Debug.Trace(this, string.Format("CompleteCharacterPurchase {0}, {1}", character.ToString(), analyticsEventName));

    AGCharacterData characterData = AGCharacterData.GetDataForType(character);
    
    // An already unlocked character is skipped entirely, so a repeated or restored purchase
    // neither reselects it nor grants the bonus items again.
    if (!characterData.IsUnlocked)
    {
      characterData.UnlockAndSelect();

      AwardMonthlyCharacterItems(character);
    }
	}
	
	/// <summary>
	/// Adds consumables only when the bought character is the current theme's collectable
	/// character. Each of the four prizes is granted only if its "PrizeNUnlocked" flag for the
	/// theme's save key reads 0, and PlayerPrefs.GetInt returns 0 when the key is missing. For
	/// example, if only Prize1 is set to 1, the player gets +10 super boosts, +5 boosts and +2
	/// resurrections, but no super resurrections.
	/// </summary>
	private void AwardMonthlyCharacterItems(GranRunCharacters.CharacterNames character)
  {
    
    if(character != AGTheme.CurrentTheme.CollectableCharacterID)
    {
      return;
    }

    if(PlayerPrefs.GetInt("Prize0Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
    {
      //Super Boosts + 10
      PlayerData.SuperBoost += 10;
      // PlayerData and GameData are both incremented so the stored count and the in-game count
      // stay equal.
      GameData.SuperBoostQuantity += 10;
    }
    if(PlayerPrefs.GetInt("Prize1Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
    {
      //Super Resurrections + 2
      PlayerData.SuperResurrection += 2;
      GameData.SuperResurrectionQuantity += 2;
    }
    if(PlayerPrefs.GetInt("Prize2Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
    {
      //Boosts + 5
      PlayerData.Boost += 5;
      GameData.BoostQuantity += 5;
    }
    if(PlayerPrefs.GetInt("Prize3Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
    {
      //Resurrections + 2
      PlayerData.Resurrection += 2;
      GameData.ResurrectionQuantity += 2;
    }
    
    // Closes the collectables menu only when it is the top entry of the menu stack.
    if (NMenuManager.Manager.MenuStack.Peek() == NMenuManager.Manager.m_CollectablesMenu)
      NMenuManager.Manager.PopMenu();
  }
	#endregion
		
	#region Coins / Gems

	/// <summary>
	/// On a sale day this grants 9,999 coins, but the event name still reads 4,999 with a Promo
	/// suffix. Otherwise it grants 4,999 coins.
	/// </summary>
	void IAP_CoinA_OnBought()
	{
    if (SaleManager.IsSaleDay())
    {
      PlayerData.Coins += 9999;
      OnFinishedPurchase("4,999 Coins Promo");
    }
    else
    {
      PlayerData.Coins += 4999;
      OnFinishedPurchase("4,999 Coins");
    }

	}
	
	/// <summary>
	/// On a sale day this grants 75,000 coins under the "50,000 Coins Promo" label; otherwise it
	/// grants 50,000.
	/// </summary>
	void IAP_CoinB_OnBought()
	{
    if (SaleManager.IsSaleDay())
    {
      PlayerData.Coins += 75000;
      OnFinishedPurchase("50,000 Coins Promo");
    }
    else
    {
      PlayerData.Coins += 50000;
      OnFinishedPurchase("50,000 Coins");
    }
	}
	
	void IAP_CoinC_OnBought()
	{
    PlayerData.Coins += 300000;
    OnFinishedPurchase("300,000 Coins");
	}
	
	void IAP_CoinE_OnBought()
	{
    PlayerData.Coins += 1000000;
    OnFinishedPurchase("1,000,000 Coins");
	}
	
	void IAP_CoinF_OnBought()
	{
    PlayerData.Coins += 2200000;
    OnFinishedPurchase("2,200,000 Coins");
	}
	
	/// <summary>
	/// On a sale day this grants 50 gems under the "30 Gems Promo" label; otherwise it grants 30.
	/// </summary>
	void IAP_GemA_OnBought()
	{
    if (SaleManager.IsSaleDay())
    {
      PlayerData.Gems += 50;
      OnFinishedPurchase("30 Gems Promo");
    }
    else
    {
      PlayerData.Gems += 30;
      OnFinishedPurchase("30 Gems");
    }
	}
	
	void IAP_GemB_OnBought()
	{
		PlayerData.Gems += 150;
    OnFinishedPurchase("150 Gems");
	}
	
	void IAP_GemC_OnBought()
	{
    PlayerData.Gems += 450;
    OnFinishedPurchase("450 Gems");
	}
	
	void IAP_GemD_OnBought()
	{
    PlayerData.Gems += 1500;
    OnFinishedPurchase("1500 Gems");
	}
	
  /// <summary>
  /// Shared completion step for currency and pack purchases. First-purchase tracking runs first.
  /// The GameData spend values are then overwritten with the new PlayerData totals so the shop sees
  /// the added currency. SaveAll persists everything before the Flurry event, which is named after
  /// purchaseName and carries the bracketed run count.
  /// </summary>
  void OnFinishedPurchase(string purchaseName)
  {
		TrackPurchaseForUniqueUser();
		
    GameData.CoinsToSpend = PlayerData.Coins;
    GameData.GemsToSpend = PlayerData.Gems;
    
    AudioManager.PlayShopUpgrade();
    NMenuManager.Manager.UpdateMenuCoinDisplay();
    
    PlayerData.SaveAll();
    
    Flurry.TrackEvent("PurchaseMade (" + purchaseName + ")", PlayerData.NumTimesPlayedBracketed, "Total Runs" );
  }
  
	void TrackPurchaseForUniqueUser()
	{
		// Only the presence of the key is checked, not its value, so the "Initial Purchase" event
		// fires once per install, with the run count and app-open count at that moment.
		if(!PlayerPrefs.HasKey("UniqueSale"))
		{
			PlayerPrefs.SetInt("UniqueSale", 1);
			
			Flurry.TrackEvent("Initial Purchase", PlayerData.NumTimesPlayed.ToString(), "Runs up to that point", PlayerPrefs.GetInt("NumTimesOpenedApp", 0).ToString(), "App opens" );
		}
	}
  
	#endregion
		
	#region Resource Pack
		
	/// <summary>
	/// The "somegreatkey" flag makes this one-time: once it is 1, later callbacks return before
	/// granting anything or calling OnFinishedPurchase.
	/// </summary>
	void IAP_ResourcePack_OnBought()
	{
		if(PlayerPrefs.GetInt("somegreatkey")==1)
		return;
		
    NMenuManager.Manager.GetMainMenu().btn_ResourcePromo.gameObject.SetActive(false);
		
    // While the promo timer is running, the pack doubles: 300,000 coins and 4 of each consumable,
    // against 150,000 coins and 2 of each without it.
    if (NMenuManager.Manager.GetResourcePackPromoMenu().HasTimeLeft())
    {
        PlayerData.Coins += 300000;
        
        PlayerData.DoubleJump += 4;
        PlayerData.Resurrection += 4;
        PlayerData.Boost += 4;
        PlayerData.SuperBoost += 4;
    }
    else
    {
        PlayerData.Coins += 150000;
        
        PlayerData.DoubleJump += 2;
        PlayerData.Resurrection += 2;
        PlayerData.Boost += 2;
        PlayerData.SuperBoost += 2;
    }
		
		// Penguin is unlocked and selected, while Dino is only unlocked, which matches the message
		// box naming only the Penguin costume.
		AGCharacterData.Penguin.UnlockAndSelect();

    AGCharacterData.Dino.Unlock();
		
		PlayerPrefs.SetInt("somegreatkey", 1);
		
			NMenuManager.Manager.GetMoreCoinsMenu().ChangeResourcePack();
		
    NMenuManager.Manager.GetDeathMenu().AfterBuyingResourcePackOnDeathScreen();

    OnFinishedPurchase("Resources Pack");
		
		AVMsgBox.Show("Resources Pack", "Now you've bought the Resources Pack, you've been equipped with the Penguin Costume!");


	}
	
	/// <summary>
	/// Unlike the basic pack, this handler checks no flag before granting. It adds currency and
	/// consumables on every call and records "somegreatkey_pro" afterwards.
	/// </summary>
	void IAP_ResourcePackPro_OnBought()
	{
      PlayerData.Gems += 100;
      PlayerData.Coins += 250000;
            
      PlayerData.DoubleJump += 5;
      
      PlayerData.Resurrection += 4;
      PlayerData.SuperResurrection += 5;
      
      PlayerData.SuperBoost += 4;
    
      PlayerPrefs.SetInt("somegreatkey_pro", 1);
      
      OnFinishedPurchase("Resources Pro Pack");

      // The mystery box is shown only when no main-menu panel is open and the preloader has
      // finished. It opens in the callback after the more-coins menu has animated away, with the
      // bought amount set to 10.
      if (NMenuManager.Manager.GetMainMenu().IsPanelShowing() == false && DemoPreloader.isPreloading == false)
      {
          NMenuManager.Manager.StartCoroutine(NMenuManager.Manager.GetMoreCoinsMenu().AnimatedHide(delegate()
          {
              NMenuManager.Manager.GetMysteryMenu().boughtAmount = 10;
              NMenuManager.Manager.DisplayMysteryBox();
          }));
      }
	}
	
	#endregion
		
	#region Double Coins
		
	void IAP_DoubleCoins_OnBought()
	{
		// The secure flag makes this idempotent: once it is 1, a duplicate callback neither grants
		// anything again nor logs a second event.
		if(PlayerData.GetIntSecure("dblCoins") == 1)
			return;
			
		PlayerData.SetIntSecure("dblCoins", 1);	
    OnFinishedPurchase("Double Coins");

		NMenuManager.Manager.m_MenuStore.UpdateDoubleCoinsProduct();

		AVMsgBox.Show("Double Coins", "You'll now receive double coins when collecting them in-game!");
	}

	#endregion
}
