/* Popup menu accessed from main menu for buying coins */

using UnityEngine;
using System;
using System.Collections;
using TorriRo;

/// <summary>
/// Drives a popup that sells coin, gem and resource packs through AVInAppUnity and grants the
/// rewards once a purchase completes. Awake binds each IAPButton's PriceLabel to its store
/// products, and the "somegreatkey" preference decides whether the resource row uses the normal or
/// the pro product, artwork and click handler. Awake also starts the sale countdown and subscribes
/// to price updates, and Start wires the click handlers and the scroll arrows. Show asks the store
/// for prices, slides the panels in and lays out each row for sale or normal state; coroutines then
/// swap a "BUY" placeholder for the store price once it arrives. Purchase, restore and back clicks
/// are ignored while AnimatingMenu is set, and the reward methods update PlayerData, refresh the
/// coin display and save.
/// </summary>
public class MenuMoreCoins : IMenu
{
	#region Variables

	public UILabel TitleLabel;
	
	public ButtonEventHandler BackButton;
	public ButtonEventHandler RestoreButton;
	public ButtonEventHandler OfferWallButton;
	/// <summary>
	/// Wired in Start, but Show hides it every time the menu opens.
	/// </summary>
	public ButtonEventHandler Free5000Button;
	public ButtonEventHandler BronzeButton;
	public ButtonEventHandler SilverButton;
	public ButtonEventHandler GoldButton;
	public ButtonEventHandler GoldTwoButton;
	/// <summary>
	/// Used only for its UIImageButton, whose target and sprites SetUpResourcePack swaps; resource
	/// purchases are triggered through ResourceButton.ButtonHandler instead.
	/// </summary>
	public ButtonEventHandler ResourcesButton;
	
	/// <summary>
	/// Slides between y = -240 (hidden) and the origin during AnimatedShow and AnimatedHide.
	/// </summary>
	public GameObject ButtonParentObject;
	/// <summary>
	/// Slides horizontally between NMenuManager.TabXOffscreenOffset (hidden) and the origin.
	/// </summary>
	public GameObject ScrollAnimatorParent;
	
	/// <summary>
	/// True while AnimatedShow or AnimatedHide is running. Purchase, restore, back and free-coins
	/// handlers return early while it is set, and InitBuyResourcesPack waits for it to clear.
	/// </summary>
	private bool AnimatingMenu;
	
	/// <summary>
	/// Its world y position decides arrow visibility in the onChange handler, and SpringPanel moves
	/// it in InitBuyResourcesPack.
	/// </summary>
	public UIPanel ScrollPanel;
	
	public UITable ScrollTable;
	
	const float HeightFreeCoins = -180;
	const float HeightBronzeCoins = -285;
	const float HeightSilverCoins = -390;
	const float HeightGoldCoins = -495;
	const float HeightGoldTwoCoins = -600;
	const float HeightResourcesCoins = -775;
	/// <summary>
	/// World-space y thresholds for ScrollPanel: the top arrow shows from 0.84 upward and the
	/// bottom arrow shows up to 1.8, so between them both arrows are visible.
	/// </summary>
	const float BottomArrowTransformCutoff = 1.8f;
	const float TopArrowTransformCutoff = 0.84f;
	
	/// <summary>
	/// Alternate artwork for the resource row; SetUpResourcePack activates one of this pair and
	/// deactivates the other.
	/// </summary>
	public GameObject resourcePro;
	public GameObject resourceNormal;
	
	public GameObject TopArrow;
	public GameObject BottomArrow;
	
	/// <summary>
	/// Groups the scene objects of one product row and switches them between the sale and normal
	/// layouts. Serializable so Unity can fill its references in the inspector. Because it is a
	/// plain class, not a MonoBehaviour, its coroutines run on NMenuManager.Manager.
	/// </summary>
	[Serializable]
	public class IAPButton
	{
		public ButtonEventHandler ButtonHandler;							//The reference to the button in the scene
		public UILabel ProductRewardAmountLabel;							//Label that says "400 Coins" or whatnot
		public UILabel ProductOriginalAwardLabel;							//Label that shows the original price
		public UITexture ProductOriginalStrikethrough;						//The strikethrough texture object for the original price
		public GameObject OfferBadgeParent;									//The badge that appears when you are on sale
		public UILabel OfferBadgeAmount;									//The amount it is discounted by
		public UISprite OfferBadgeBackground;								//The background of the badge
		public PriceLabel priceLabel;										//This refers to the PriceLabel below that holds the normal and promoIAPIDs
		public UILabel CountdownLabel;										//The label that shows the time remaining to purchase
		public UILabel LimitedOfferLabel;									//The button object with the "Limited Time Offer" on it
		/// <summary>
		/// On a sale day with a promo ID, makes WaitForIncomingPrice show "OWN" instead of "BUY"
		/// while the "somegreatkey_pro" preference is nonzero; Show sets it only on ResourceButton.
		/// </summary>
		public bool BuyOnlyOnce;											
		public bool AdjustPriceLabelPosition = true;						//Used to shift the position to ensure the price label doesn't overlap the new adjusted AwardLabel
		
		//Sets the appearance of the button for the sale, if happening.
		public void SetAsSale()
		{
			// A missing reward label only logs a warning; the rest of the sale layout is still
			// applied.
			if(ProductRewardAmountLabel != null)
			{
				// Raises the reward text to y = 10 to make room for the original-award label and
				// strikethrough, which are shown below.
				ProductRewardAmountLabel.transform.localPosition = new Vector3(-170, 10, -1);		
				// Rows without a promo ID, such as GoldPack3, keep the normal product's display
				// text while still getting the sale extras.
				if(priceLabel.PromoIAPID != null)
					ProductRewardAmountLabel.text = priceLabel.PromoIAPID.Display;
				else
					ProductRewardAmountLabel.text = priceLabel.IAPID.Display;
			}
			else
				TorriRo.Debug.Trace("IAPButton", "ProductRewardAmountLabel is null for: " + ButtonHandler.gameObject.name, LogType.Warning);
				
			// Raises the price to y = 14.5 so it lines up with the raised reward text; Show turns
			// this off for ResourceButton.
			if(AdjustPriceLabelPosition)
				priceLabel.label.transform.localPosition = new Vector3(180, 14.5f, -1);
				
			// Each sale extra is optional per row and is switched on only if it is assigned.
			if(LimitedOfferLabel != null)		NGUITools.SetActive(LimitedOfferLabel.gameObject, true);
			
			if(CountdownLabel != null)			NGUITools.SetActive(CountdownLabel.gameObject, true);
			
			if(OfferBadgeParent != null)		NGUITools.SetActive(OfferBadgeParent, true);
				
			if (ProductOriginalAwardLabel != null)		NGUITools.SetActive (ProductOriginalAwardLabel.gameObject, true);
				
			if (ProductOriginalStrikethrough != null)	NGUITools.SetActive (ProductOriginalStrikethrough.gameObject, true);
			
			// The coroutine is started on NMenuManager's object because this class cannot run
			// coroutines itself.
			if( priceLabel.label != null)				NMenuManager.Manager.StartCoroutine(WaitForIncomingPrice());
		}
		
		//Sets the appearance of the button for the normal, non-sale state.
		public void SetAsNormal()
		{
			// Without a product ID, only the price text is set to "BUY"; the other labels keep
			// their state and no price coroutine starts.
			if(priceLabel.IAPID == null)
			{
				priceLabel.label.text = "BUY";
				TorriRo.Debug.Trace("IAPButton", "IAPID was null??????", LogType.Warning);
			}
			else
			{
				if(ProductRewardAmountLabel != null)
				{
					// Moves the reward text back to y = -5, the position used when the
					// original-award label is hidden.
					ProductRewardAmountLabel.transform.localPosition = new Vector3(-170, -5, -1);			
					ProductRewardAmountLabel.text = priceLabel.IAPID.Display;			
				}
				if(priceLabel.label != null && AdjustPriceLabelPosition)
					priceLabel.label.transform.localPosition = new Vector3(180, -5.5f, -1);	
					
				// Any exception while hiding the limited-offer label is swallowed so that the
				// remaining hides still run.
				try
				{
				if(LimitedOfferLabel != null)		NGUITools.SetActive(LimitedOfferLabel.gameObject, false);
				}
				catch
				{
					
				}
				if(CountdownLabel != null)			NGUITools.SetActive(CountdownLabel.gameObject, false);

				if(OfferBadgeParent != null)		NGUITools.SetActive(OfferBadgeParent, false);
			
				if (ProductOriginalAwardLabel != null)		NGUITools.SetActive (ProductOriginalAwardLabel.gameObject, false);
				
				if (ProductOriginalStrikethrough != null)	NGUITools.SetActive (ProductOriginalStrikethrough.gameObject, false);
				
				// Same price coroutine as in the sale layout; it picks the product from the sale
				// state on its own.
				if( priceLabel.label != null)				NMenuManager.Manager.StartCoroutine(WaitForIncomingPrice());
			}
		}
		
		
		/// <summary>
		/// Shows a placeholder, then polls once per frame until the chosen product's Price string
		/// is non-empty and copies it into the label. On a sale day the promo product is watched if
		/// one is assigned; otherwise the normal one is. Polling continues for as long as the price
		/// stays empty.
		/// </summary>
		IEnumerator WaitForIncomingPrice()
		{
			//Time for it to sellect the right IAPID
			if(SaleManager.IsSaleDay())
			{
				if(priceLabel.PromoIAPID != null)
				{
					// The "OWN" or "BUY" placeholder lasts only until the promo price loads and
					// replaces it below.
					if(BuyOnlyOnce && PlayerPrefs.GetInt("somegreatkey_pro",0) != 0)
						priceLabel.label.text = "OWN";	// Stop it from showing OWN for every other button
					else
						priceLabel.label.text = "BUY";
					while(priceLabel.PromoIAPID.Price == string.Empty)
					{
						yield return new WaitForEndOfFrame();
					}
					priceLabel.label.text = priceLabel.PromoIAPID.Price.ToString();
				}
				else {
					priceLabel.label.text = "BUY";
					while(priceLabel.IAPID.Price == string.Empty)
					{
						yield return new WaitForEndOfFrame();
					}
					priceLabel.label.text = priceLabel.IAPID.Price.ToString();
				}
			}
			else
			{
				priceLabel.label.text = "BUY";
				while(priceLabel.IAPID.Price == string.Empty)
				{
					yield return new WaitForEndOfFrame();
				}
				priceLabel.label.text = priceLabel.IAPID.Price.ToString();
			}
		}
	}
	
	/// <summary>
	/// Holds one row's price label together with its normal product and optional promo product.
	/// Unlike WaitForIncomingPrice, SetPrice writes whatever price is available at that moment.
	/// </summary>
	[Serializable]
	public class PriceLabel
	{
		public UILabel label;
		public AVInAppID IAPID;
		public AVInAppID PromoIAPID;
		
		/// <summary>
		/// Uses the promo price only on a sale day with a promo ID assigned, and the normal price
		/// in every other case. An empty price falls back to "BUY", and nothing happens when no
		/// label is assigned.
		/// </summary>
		public void SetPrice()
		{
			if(label != null)
			{
				if(SaleManager.IsSaleDay() && PromoIAPID != null)
				{
					label.text = PromoIAPID.Price;
				}
				else
				{
					label.text = IAPID.Price;
				}
				if(label.text == string.Empty)
				{
					label.text = "BUY";
				}
			}
		}
	}
	
	/// <summary>
	/// Field initializers give each row its product IDs at construction; SetIAPIDs assigns the same
	/// IDs again in Awake.
	/// </summary>
	public IAPButton GoldPack1Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.BronzePurchase,
			PromoIAPID = AVInAppUnity.BronzePurchasePromo
		}
	};
	public IAPButton GoldPack2Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.SilverPurchase,
			PromoIAPID = AVInAppUnity.SilverPurchasePromo
		}
	};
	/// <summary>
	/// GoldPack3, GoldPack4, ResourceButton and GemPack2 to GemPack4 have no promo product, so on a
	/// sale day they still show and sell the normal product.
	/// </summary>
	public IAPButton GoldPack3Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GoldPurchase
		}
	};
	public IAPButton GoldPack4Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GoldLargePurchase
		}
	};
	public IAPButton GoldPack5Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GoldSuperLargePurchase,
			PromoIAPID = AVInAppUnity.GoldSuperLargePurchasePromo
		}
	};
	/// <summary>
	/// Starts on DiamondPurchase; SetUpResourcePrice switches it to ResourceProPurchase once the
	/// "somegreatkey" preference is 1.
	/// </summary>
	public IAPButton ResourceButton = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.DiamondPurchase
		}
	};

	
	public IAPButton GemPack1Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GemPurchase1,
			PromoIAPID = AVInAppUnity.GemPurchase1Promo
		}
	};
	public IAPButton GemPack2Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GemPurchase2
		}
	};
	public IAPButton GemPack3Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GemPurchase3
		}
	};
	public IAPButton GemPack4Button = new IAPButton()
	{
		priceLabel = new PriceLabel()
		{
			IAPID = AVInAppUnity.GemPurchase4
		}
	};
	
	#endregion
	
	#region General
	
	/// <summary>
	/// A stored value of 1 selects ResourceProPurchase. Any other value, or a missing key (read as
	/// 0), selects DiamondPurchase. The chosen price is then written at once.
	/// </summary>
	public void SetUpResourcePrice() 
	{
		if(PlayerPrefs.GetInt("somegreatkey",0) == 1)
		{
			ResourceButton.priceLabel.IAPID = AVInAppUnity.ResourceProPurchase;
			ResourceButton.priceLabel.SetPrice();
		}
		else 
		{
			ResourceButton.priceLabel.IAPID = AVInAppUnity.DiamondPurchase;
			ResourceButton.priceLabel.SetPrice();
		}
	}
	
	/// <summary>
	/// Rebinds every row to its products. The resource row is delegated to SetUpResourcePrice so it
	/// follows the preference, and rows without a promo product keep whatever PromoIAPID they
	/// already hold.
	/// </summary>
	public void SetIAPIDs()
	{
		GoldPack1Button.priceLabel.IAPID 			= AVInAppUnity.BronzePurchase;
		GoldPack1Button.priceLabel.PromoIAPID 		= AVInAppUnity.BronzePurchasePromo;
		
		GoldPack2Button.priceLabel.IAPID 			= AVInAppUnity.SilverPurchase;
		GoldPack2Button.priceLabel.PromoIAPID 		= AVInAppUnity.SilverPurchasePromo;
		
		GoldPack3Button.priceLabel.IAPID 			= AVInAppUnity.GoldPurchase;
		GoldPack4Button.priceLabel.IAPID 			= AVInAppUnity.GoldLargePurchase;
		
		GoldPack5Button.priceLabel.IAPID 			= AVInAppUnity.GoldSuperLargePurchase;
		GoldPack5Button.priceLabel.PromoIAPID 		= AVInAppUnity.GoldSuperLargePurchasePromo;
		SetUpResourcePrice();
		
		GemPack1Button.priceLabel.IAPID 			= AVInAppUnity.GemPurchase1;
		GemPack1Button.priceLabel.PromoIAPID 		= AVInAppUnity.GemPurchase1Promo;
		
		GemPack2Button.priceLabel.IAPID 			= AVInAppUnity.GemPurchase2;
		GemPack3Button.priceLabel.IAPID 			= AVInAppUnity.GemPurchase3;
		GemPack4Button.priceLabel.IAPID 			= AVInAppUnity.GemPurchase4;
	}
	
	/// <summary>
	/// Rebuilds the resource button after the "somegreatkey" flag changes. The normal handler is
	/// removed first so the button never fires both handlers, and so is the Pro handler, so that
	/// it is subscribed once however often this runs.
	/// </summary>
	public void ChangeResourcePack()
	{
		// IDs and artwork are refreshed before the handler is swapped, so the row's label, look
		// and click all point at the same product.
		SetIAPIDs();
		SetUpResourcePack();
		ResourceButton.ButtonHandler.onTouchUpInside -= ResourcesButtonOnClick;
		ResourceButton.ButtonHandler.onTouchUpInside -= ResourcesProButtonOnClick;
		if(PlayerPrefs.GetInt("somegreatkey", 0) == 1)
			ResourceButton.ButtonHandler.onTouchUpInside += ResourcesProButtonOnClick;
		else
			ResourceButton.ButtonHandler.onTouchUpInside += ResourcesButtonOnClick;
	}
	
	/// <summary>
	/// Activates one of the two resource artworks and points ResourcesButton's UIImageButton at
	/// that sprite; the pro branch also sets the hover, normal and pressed sprite names.
	/// </summary>
	void SetUpResourcePack()
	{
		if(PlayerPrefs.GetInt("somegreatkey",0) == 1)
		{
			resourceNormal.SetActive(false);
			resourcePro.SetActive(true);
			this.ResourcesButton.GetComponent<UIImageButton>().target = resourcePro.GetComponent<UISprite>();
			this.ResourcesButton.GetComponent<UIImageButton>().hoverSprite = "proResource2";
			this.ResourcesButton.GetComponent<UIImageButton>().normalSprite = "proResource2";
			this.ResourcesButton.GetComponent<UIImageButton>().pressedSprite = "proResource";
		}
		else 
		{
			resourceNormal.SetActive(true);
			resourcePro.SetActive(false);
			this.ResourcesButton.GetComponent<UIImageButton>().target = resourceNormal.GetComponent<UISprite>();
		}
	}

	/// <summary>
	/// Runs the artwork and ID setup before Start attaches handlers. UpdateTimers is started only
	/// here, so the countdown runs only if a sale is on when the menu wakes. The purchase-data
	/// subscription refreshes all price labels whenever the store reports new data.
	/// </summary>
	void Awake()
	{
		SetUpResourcePack();
		SetIAPIDs();
		StartCoroutine(UpdateTimers());
		AVInAppUnity.Instance.OnPurchaseDataUpdated += OnPurchaseDataUpdated;
	}
	
	bool lol()
	{
		return false;
	}
	
	/// <summary>
	/// Attaches every click handler. The resource row gets the pro or normal handler from the same
	/// preference that SetUpResourcePack read in Awake.
	/// </summary>
	void Start()
	{
		BackButton.onTouchUpInside 				+= BackButtonOnClick;
		RestoreButton.onTouchUpInside 			+= RestoreButtonOnClick;
		OfferWallButton.onTouchUpInside 		+= OfferWallButtonOnClick;
		Free5000Button.onTouchUpInside 			+= Free5000ButtonOnClick;
		
		GoldPack1Button.ButtonHandler.onTouchUpInside 		+= BronzeButtonOnClick;
		GoldPack2Button.ButtonHandler.onTouchUpInside 		+= SilverButtonOnClick;
		GoldPack3Button.ButtonHandler.onTouchUpInside 		+= GoldButtonOnClick;
		GoldPack4Button.ButtonHandler.onTouchUpInside 		+= GoldTwoButtonOnClick;
		GoldPack5Button.ButtonHandler.onTouchUpInside 		+= GoldPack5OnClick;
		
		if(PlayerPrefs.GetInt("somegreatkey",0) == 1)
			ResourceButton.ButtonHandler.onTouchUpInside 		+= ResourcesProButtonOnClick;
		else
			ResourceButton.ButtonHandler.onTouchUpInside 		+= ResourcesButtonOnClick;
		
		GemPack1Button.ButtonHandler.onTouchUpInside 		+= GemPack1ButtonOnClick;
		GemPack2Button.ButtonHandler.onTouchUpInside 		+= GemPack2ButtonOnClick;
		GemPack3Button.ButtonHandler.onTouchUpInside 		+= GemPack3ButtonOnClick;
		GemPack4Button.ButtonHandler.onTouchUpInside 		+= GemPack4ButtonOnClick;
		
		//Hide/Show the arrows at the top and bottom of the table when dragging to indicate movement
		ScrollPanel.onChange += delegate{
			
			// Compares the panel's world y position with the cutoffs. For example, y = 1.2 shows
			// both arrows, y = 0.5 hides the top arrow, and y = 2.0 hides the bottom arrow.
			Vector3 ArrowPositionComparitor = ScrollPanel.transform.position;
			
			if(ArrowPositionComparitor.y < TopArrowTransformCutoff)
			{
				TopArrow.SetActive(false);
			}
			else
			{
				TopArrow.SetActive(true);
			}
				
			if(ScrollPanel.transform.position.y > BottomArrowTransformCutoff)
			{
				BottomArrow.SetActive(false);
			}
			else
			{
				BottomArrow.SetActive(true);
			}
		};
	}
	
	/// <summary>
	/// Each opening requests fresh prices and a restore, starts the slide-in and lays out every
	/// row. The sale check happens once, at this point.
	/// </summary>
	public override void Show ()
	{		
		base.Show ();
		
		// During the tutorial the advert is hidden while this menu is shown.
		if(GameData.IsInTutorial)
			AVAdwhirlManager.Instance.HideAdvert();
		
		AVInAppUnity.Instance.RequestPurchasePrices();
		
		AVInAppUnity.Instance.RestorePurchases();
		
		StartCoroutine(AnimatedShow());
		
		NGUITools.SetActive(Free5000Button.gameObject, false);
		
		
		ScrollTable.Reposition();
		//Show animator
		NGUITools.SetActive(ScrollAnimatorParent, true);
		NGUITools.SetActive(ScrollPanel.gameObject, true);
		
		// The resource row keeps its scene-placed price label position in both layouts.
		ResourceButton.AdjustPriceLabelPosition = false;
		if(SaleManager.IsSaleDay())
		{
			GoldPack1Button.SetAsSale();
			GoldPack2Button.SetAsSale();
			GoldPack3Button.SetAsSale();
			GoldPack4Button.SetAsSale();
			GoldPack5Button.SetAsSale();
			// Set in both branches; it only affects the placeholder that WaitForIncomingPrice
			// shows on a sale day.
			ResourceButton.BuyOnlyOnce = true;
			ResourceButton.SetAsSale();
			
			GemPack1Button.SetAsSale();
			GemPack2Button.SetAsSale();
			GemPack3Button.SetAsSale();
			GemPack4Button.SetAsSale();
		}
		else
		{
			GoldPack1Button.SetAsNormal();
			GoldPack2Button.SetAsNormal();
			GoldPack3Button.SetAsNormal();
			GoldPack4Button.SetAsNormal();
			GoldPack5Button.SetAsNormal();
			ResourceButton.BuyOnlyOnce = true;
			ResourceButton.SetAsNormal();
			
			GemPack1Button.SetAsNormal();
			GemPack2Button.SetAsNormal();
			GemPack3Button.SetAsNormal();
			GemPack4Button.SetAsNormal();
		}
		
		// Runs on every Show, whatever the sale state, and fills GoldPack5's original-award label.
		StartCoroutine(SetGold5OriginalReward());
	}
	
	/// <summary>
	/// Shows "..." and polls each frame until the normal GoldSuperLargePurchase price is non-empty,
	/// then writes it to the original-award label. SetAsSale shows that label next to the promo
	/// price, together with the strikethrough.
	/// </summary>
	IEnumerator SetGold5OriginalReward()
	{
		GoldPack5Button.ProductOriginalAwardLabel.text = "...";
		while(GoldPack5Button.priceLabel.IAPID.Price == string.Empty)
		{
			yield return new WaitForEndOfFrame();
		}
		GoldPack5Button.ProductOriginalAwardLabel.text = GoldPack5Button.priceLabel.IAPID.Price;
	}
	
	/// <summary>
	/// Once per second while a sale is on, writes the remaining sale time to the countdown labels
	/// of the four rows that have promo products. The loop ends when IsSaleDay turns false, and the
	/// last text written stays on the labels.
	/// </summary>
	IEnumerator UpdateTimers()
	{
		string KompjuterTijd = null;
		while(SaleManager.IsSaleDay())
		{
			KompjuterTijd = SaleManager.TimeUntilSaleEnd();
			
			GoldPack1Button.CountdownLabel.text = KompjuterTijd;
			GoldPack2Button.CountdownLabel.text = KompjuterTijd;
			GoldPack5Button.CountdownLabel.text = KompjuterTijd;
			GemPack1Button.CountdownLabel.text = KompjuterTijd;
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Snaps both panels to their hidden positions, slides the scroll area in, and after a short
	/// stagger raises the buttons from y = -240. AnimatingMenu clears after about 0.43 s (0.027 +
	/// 0.4).
	/// </summary>
	IEnumerator AnimatedShow()
	{
		AnimatingMenu = true;
		ResetTransformsForAnimation();
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, 0.4f, Vector3.zero);
		yield return new WaitForSeconds(0.026666667f);
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, 0, 0));
		yield return new WaitForSeconds(0.4f);
		AnimatingMenu = false;
	}
	
	/// <summary>
	/// Reverses AnimatedShow: the buttons drop to y = -240, then the scroll area slides off by
	/// TabXOffscreenOffset. finishAction runs after about 0.47 s (0.067 + 0.4), while AnimatingMenu
	/// is still true.
	/// </summary>
	public IEnumerator AnimatedHide(Action finishAction)
	{
		AnimatingMenu = true;
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, -240, 0));
		yield return new WaitForSeconds(0.06666667f);
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
		yield return new WaitForSeconds(0.4f);
		
		finishAction();
		AnimatingMenu = false;
	}

	/// <summary>
	/// Places both panels exactly where AnimatedHide leaves them, so every show tween starts from
	/// the same positions.
	/// </summary>
	void  ResetTransformsForAnimation()
	{
		ButtonParentObject.transform.localPosition 		= new Vector3(0, -240, 0);
		ScrollAnimatorParent.transform.localPosition 	= new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
	}
	
	/// <summary>
	/// Opens the resource purchase directly. It waits in half-second steps until no animation is
	/// running, springs the panel to a fixed position with strength 6, and after one second calls
	/// the normal resource handler, which requests DiamondPurchase.
	/// </summary>
	public IEnumerator InitBuyResourcesPack()
	{
		UIDraggablePanel scrollinfo = ScrollPanel.GetComponent<UIDraggablePanel>();
		while(AnimatingMenu)
			yield return new WaitForSeconds(0.5f);
		SpringPanel.Begin(ScrollPanel.gameObject, new Vector3(-143.5f, 800f, 0), 6);
		yield return new WaitForSeconds(1);
	    ResourcesButtonOnClick(this, null);
	}
	
	#endregion
	
	#region Button Control
	
	void Free5000ButtonOnClick(object sender, EventArgs e) 
	{
		
	}
	
	/// <summary>
	/// Ignored mid-animation; once the slide-out completes it opens the menu shown by
	/// DisplayGetJarMenu.
	/// </summary>
	void FreeCoinsOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		Flurry.TrackEvent("GetJarOpen", "More Coins", "Location");
		AudioManager.PlayMenuForward();
		StartCoroutine(AnimatedHide(delegate{
			NMenuManager.Manager.DisplayGetJarMenu();
		}));
	}
	
	/// <summary>
	/// AVInAppUnity raises this when purchase data changes; the subscription is made in Awake.
	/// </summary>
	void OnPurchaseDataUpdated() 
	{
		RefreshPriceLabels();
	}
	
	/// <summary>
	/// Writes every row's current price without waiting. The resource row is written twice, the
	/// second time after SetUpResourcePrice has chosen its product from the preference.
	/// </summary>
	void RefreshPriceLabels()
	{
		GoldPack1Button.priceLabel.SetPrice();
		GoldPack2Button.priceLabel.SetPrice();
		GoldPack3Button.priceLabel.SetPrice();
		GoldPack4Button.priceLabel.SetPrice();
		GoldPack5Button.priceLabel.SetPrice();
		ResourceButton.priceLabel.SetPrice();
		SetUpResourcePrice();
		
		GemPack1Button.priceLabel.SetPrice();
		GemPack2Button.priceLabel.SetPrice();
		GemPack3Button.priceLabel.SetPrice();
		GemPack4Button.priceLabel.SetPrice();
	}
	
	/// <summary>
	/// Pattern shared by the purchase handlers: ignore the click while animating, play the click
	/// sound, request the promo product on a sale day and the normal one otherwise, and log the
	/// attempt. Nothing is requested or logged when AVInAppUnity.Instance is null.
	/// </summary>
	void BronzeButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	 	{
			if(SaleManager.IsSaleDay())
			{
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.BronzePurchasePromo);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.BronzePurchasePromo.Name, "Purchase");
			}
			else
			{
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.BronzePurchase);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.BronzePurchase.Name, "Purchase");
			}
	 	}
	}
	
	void SilverButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	 	{
			if(SaleManager.IsSaleDay())
			{
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.SilverPurchasePromo);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.SilverPurchasePromo.Name, "Purchase");
			}
			else
			{
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.SilverPurchase);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.SilverPurchase.Name, "Purchase");
			}
	  	}
	}
	
	/// <summary>
	/// Requests GoldPurchase on every day. The analytics event is logged even when no store
	/// instance exists.
	/// </summary>
	void GoldButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GoldPurchase);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GoldPurchase.Name, "Purchase");
	}
	
	void GoldTwoButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GoldLargePurchase);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GoldLargePurchase.Name, "Purchase");
	}
	
	void GoldPack5OnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
			if(SaleManager.IsSaleDay())
			{
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GoldSuperLargePurchasePromo);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GoldSuperLargePurchasePromo.Name, "Purchase");
			}
			else
			{
		    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GoldSuperLargePurchase);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GoldSuperLargePurchase.Name, "Purchase");
			}
	  	}
	}
	
	/// <summary>
	/// Public so that InitBuyResourcesPack can call it directly; Start attaches it to the row only
	/// when the preference is not 1.
	/// </summary>
	public void ResourcesButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DiamondPurchase);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.DiamondPurchase.Name, "Purchase");
	}
	
	/// <summary>
	/// Attached in place of ResourcesButtonOnClick once the "somegreatkey" preference is 1.
	/// </summary>
	void ResourcesProButtonOnClick(object sender, EventArgs e) 
	{
		
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.ResourceProPurchase);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.ResourceProPurchase.Name, "Purchase");
	}
	
	void GemPack1ButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
			if(SaleManager.IsSaleDay())
			{
				AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GemPurchase1Promo);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GemPurchase1Promo.Name, "Purchase");
			}
			else
			{
		    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GemPurchase1);
				Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GemPurchase1.Name, "Purchase");
			}
	  	}
	}
	
	void GemPack2ButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GemPurchase2);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GemPurchase2.Name, "Purchase");
	}
	
	void GemPack3ButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GemPurchase3);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GemPurchase3.Name, "Purchase");
	}
	
	void GemPack4ButtonOnClick(object sender, EventArgs e) 
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuForward();
		if(AVInAppUnity.Instance != null)
	  	{
	    	AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GemPurchase4);
	  	}
		Flurry.TrackEvent("InitiatedPurchase", AVInAppUnity.GemPurchase4.Name, "Purchase");
	}
	
	/// <summary>
	/// Unlike the other handlers, this one does not check AnimatingMenu.
	/// </summary>
	void OfferWallButtonOnClick(object sender, EventArgs e) 
	{
		NMenuManager.Manager.DisplayOfferWall();
		AudioManager.PlayMenuForward();
	}
		
	/// <summary>
	/// Show already calls RestorePurchases on each opening; this button repeats the request on
	/// demand.
	/// </summary>
	void RestoreButtonOnClick(object sender, EventArgs e)
	{
		if(AnimatingMenu)
			return;
		AVInAppUnity.Instance.RestorePurchases();
		AudioManager.PlayMenuForward();
		Flurry.TrackEvent("RestorePurchasesMoreCoinsPressed");
	}
	
	/// <summary>
	/// Routes the platform back action through the same handler, so it is also ignored while an
	/// animation is running.
	/// </summary>
	public override void OnBackButtonPressed()
	{
	 	BackButtonOnClick(null, null);
	}
		
	/// <summary>
	/// The menu is popped only after the slide-out finishes.
	/// </summary>
	void BackButtonOnClick(object sender, EventArgs e)
	{
		if(AnimatingMenu)
			return;
		AudioManager.PlayMenuBack();
		StartCoroutine(AnimatedHide(delegate{
			NMenuManager.Manager.PopMenu();
		}));
	}
	
	#endregion
		
	#region Purchase Callbacks
	//After Purchase//
	void OnCoinAPurchaseBought()
	{
		// On a sale day the promo product is tracked and 9999 coins are granted; otherwise 4999.
		// In both cases the new balance is copied to the spendable count, the display is refreshed
		// and the data is saved.
		if(SaleManager.IsSaleDay())
		{
			TrackPurchaseForUniqueUser(AVInAppUnity.BronzePurchasePromo);
			PlayerData.Coins += 9999;
		}
		else
		{
			TrackPurchaseForUniqueUser(AVInAppUnity.BronzePurchase);
			PlayerData.Coins += 4999;
		}
		GameData.CoinsToSpend = PlayerData.Coins;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (4,999 Coins)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	void OnCoinBPurchaseBought()
	{
		// On a sale day grants 75000 coins, otherwise 50000, with a separate analytics event for
		// each case.
		if(SaleManager.IsSaleDay())
		{
			TrackPurchaseForUniqueUser(AVInAppUnity.SilverPurchasePromo);
			PlayerData.Coins += 75000;
			Flurry.TrackEvent("PurchaseMade (50,000 Coins Promo)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		}
		else
		{
			TrackPurchaseForUniqueUser(AVInAppUnity.SilverPurchase);
			PlayerData.Coins += 50000;
			Flurry.TrackEvent("PurchaseMade (50,000 Coins)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		}
		GameData.CoinsToSpend = PlayerData.Coins;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
	}
	
	/// <summary>
	/// Grants 300000 coins and has no sale variant.
	/// </summary>
	void OnCoinCPurchaseBought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.GoldPurchase);
		PlayerData.Coins += 300000;
		GameData.CoinsToSpend = PlayerData.Coins;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (300,000 Coins)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	/// <summary>
	/// Returns at once when the "somegreatkey" preference is already 1, so the pack's rewards are
	/// applied only until that flag is set below. It also hides the main menu's resource promo
	/// button.
	/// </summary>
	void OnCoinDPurchaseBought()
	{
		if(PlayerPrefs.GetInt("somegreatkey", 0) == 1)
			return;
		NMenuManager.Manager.GetMainMenu().btn_ResourcePromo.gameObject.SetActive(false);
			
		TrackPurchaseForUniqueUser(AVInAppUnity.DiamondPurchase);
		// While the promo menu still has time left, the rewards are doubled: 300000 coins and 4 of
		// each item instead of 150000 coins and 2.
		if(NMenuManager.Manager.GetResourcePackPromoMenu().HasTimeLeft())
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
		
		GameData.CoinsToSpend = PlayerData.Coins;
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		// Unlocks two skins and equips the Penguin character, as the message box below announces.
		PlayerData.SkinFUnlocked = 1;
		PlayerData.SkinGUnlocked = 1;
		PlayerData.SkinSelected = AGCharacterData.Penguin.ID;
		AudioManager.PlayShopUpgrade();
		// The preference is set before ChangeResourcePack, so that call moves the row to the pro
		// product, artwork and handler.
		PlayerPrefs.SetInt("somegreatkey", 1);
		PlayerData.SaveAll();
		ChangeResourcePack();
		SetUpResourcePrice();
		
		Flurry.TrackEvent("PurchaseMade (Resources Pack)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		AVMsgBox.Show("Resources Pack", "Now you've bought the Resources Pack, you've been equipped with the Penguin Costume!");
	}
	
	/// <summary>
	/// Grants gems, coins and items with no sale variant. It then sets "somegreatkey_pro" to 1,
	/// which WaitForIncomingPrice reads for BuyOnlyOnce rows.
	/// </summary>
	void OnProPurchaseBought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.ResourceProPurchase);
		PlayerData.Gems += 100;
		PlayerData.Coins += 250000;
		GameData.CoinsToSpend = PlayerData.Coins;
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.DoubleJump += 5;
		PlayerData.Resurrection += 4;
		PlayerData.SuperResurrection += 5;
		PlayerData.SuperBoost += 4;
		AudioManager.PlayShopUpgrade();
		
		PlayerPrefs.SetInt("somegreatkey_pro", 1);
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (Resources Pro Pack)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		// When the main menu panel is showing, nothing more happens. Otherwise, unless the
		// preloader is running, this menu slides out and the mystery box opens with boughtAmount
		// set to 10.
		if(NMenuManager.Manager.GetMainMenu().IsPanelShowing())
		{
			
		}
		else
		{
			if(!DemoPreloader.isPreloading)
					StartCoroutine(AnimatedHide(delegate{
			NMenuManager.Manager.GetMysteryMenu().boughtAmount = 10;
			NMenuManager.Manager.DisplayMysteryBox();
		}));
	}
	}
	
	/// <summary>
	/// Grants 1000000 coins and has no sale variant.
	/// </summary>
	void OnCoinEPurchaseBought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.GoldLargePurchase);
		PlayerData.Coins += 1000000;
		GameData.CoinsToSpend = PlayerData.Coins;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (1,000,000 Coins)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	/// <summary>
	/// Grants 2200000 coins and tracks the normal product, whatever the sale state.
	/// </summary>
	void OnCoinFPurchaseBought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.GoldSuperLargePurchase);
		PlayerData.Coins += 2200000;
		GameData.CoinsToSpend = PlayerData.Coins;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (2,200,000 Coins)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	/// <summary>
	/// On a sale day grants 50 gems through the promo product, otherwise 30.
	/// </summary>
	void OnGemPack1Bought()
	{
		if(SaleManager.IsSaleDay())
		{
			TrackPurchaseForUniqueUser(AVInAppUnity.GemPurchase1Promo);
			PlayerData.Gems += 50;
			Flurry.TrackEvent("PurchaseMade (50 Gems Promo)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		}
		else
		{
			TrackPurchaseForUniqueUser(AVInAppUnity.GemPurchase1);
			PlayerData.Gems += 30;
			Flurry.TrackEvent("PurchaseMade (50 Gems)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
		}
		// Gems update GemsToSpend but use the same display refresh as coins.
		GameData.GemsToSpend = PlayerData.Gems;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
	}
	
	/// <summary>
	/// Grants 150 gems and has no sale variant.
	/// </summary>
	void OnGemPack2Bought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.GemPurchase2);
		PlayerData.Gems += 150;
		GameData.GemsToSpend = PlayerData.Gems;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (150 Gems)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	/// <summary>
	/// Grants 450 gems and has no sale variant.
	/// </summary>
	void OnGemPack3Bought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.GemPurchase3);
		PlayerData.Gems += 450;
		GameData.GemsToSpend = PlayerData.Gems;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (450 Gems)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	/// <summary>
	/// Grants 1500 gems and has no sale variant.
	/// </summary>
	void OnGemPack4Bought()
	{
		TrackPurchaseForUniqueUser(AVInAppUnity.GemPurchase4);
		PlayerData.Gems += 1500;
		GameData.GemsToSpend = PlayerData.Gems;
		AudioManager.PlayShopUpgrade();
		NMenuManager.Manager.UpdateMenuCoinDisplay();
		PlayerData.SaveAll();
		Flurry.TrackEvent("PurchaseMade (1500 Gems)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
	
	/// <summary>
	/// Logs a first-purchase event with the run count and the app-open count. The "UniqueSale" key
	/// marks it as done, so every later call does nothing.
	/// </summary>
	private void TrackPurchaseForUniqueUser(AVInAppID purchaseID)
	{
		if (!PlayerPrefs.HasKey("UniqueSale"))
		{
			PlayerPrefs.SetInt("UniqueSale", 1);
			
			Flurry.TrackEvent("Initial Purchase", PlayerData.NumTimesPlayed.ToString(), "Runs up to that point", PlayerPrefs.GetInt("NumTimesOpenedApp", 0).ToString(), "App opens");
		}
	}
	#endregion
	
	/// <summary>
	/// Identifies this menu by a fixed name.
	/// </summary>
	public override string ToString()
	{
		return string.Format("More Coins");
	}
}
