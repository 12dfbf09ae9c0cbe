/*
 * Runs the monthly collectables screen: it counts how many themed collectables the player has
 * picked up, stored in PlayerPrefs under the theme's save key, and turns that count into a
 * progress bar, four tiered prize rewards and, at the full amount, the theme's costume. Initialize
 * runs once, reads the stored count, wires the close and buy buttons and decides whether the
 * in-game collectables HUD is visible. AddCollectable is the write path: it bumps the stored
 * count, grants any tier or costume reached and refreshes the prize rows. Update keeps a live
 * countdown to the cut-off date, but only while the menu is shown.
 */
#define DEBUG_TRACE

using UnityEngine;
using System.Collections;
using TorriRo;
using Debug = TorriRo.Debug;

public class MenuCollectables : IMenu
{	
	/// <summary>
	/// Both handlers are subscribed once, in Initialize.
	/// </summary>
	public ButtonEventHandler closeScreen;
	public ButtonEventHandler buyCharacter;
	
	public UILabel collectLabel;
	public UILabel dayRemaining;
	
	public UISlider progressBar;
    public UILabel progressLabel;
	
	public UISprite[] prizeBackdrops;
	public GameObject[] prizeButtons;
    
    public UILabel wonTierText;

    /// <summary>
    /// Prize thresholds, from highest to lowest; index 0 (75) is shown as "Tier 4" and index 3 (10)
    /// as "Tier 1". Each index matches the same index in prizeBackdrops and prizeButtons.
    /// </summary>
    private int prizeAmount0 = 75;
    private int prizeAmount1 = 50;
    private int prizeAmount2 = 25;
    private int prizeAmount3 = 10;
    
    public GameObject[] CollectableItemParentContainers = null;
    public GameObject CharacterParentContainer = null;
    
    private bool m_HasInitialized = false;  
	/// <summary>
	/// Static, so HasUnlocked and ShouldShowCollectablesUI read one shared switch; when false the
	/// HUD is hidden.
	/// </summary>
	public static bool isCollectablesActive = true; //Activate this ONLY for monthly collectables!

    /// <summary>
    /// Count needed to earn the costume, which is also the denominator of the progress bar.
    /// </summary>
    [HideInInspector]
    public static int characterAmount = 100;
    
    /// <summary>
    /// Static so the static HasUnlocked can use it; it is only set in Initialize, so HasUnlocked
    /// depends on Initialize having run first.
    /// </summary>
    private static GranRunCharacters.CharacterNames m_MonthlyCostumeID;
	
	public GameObject ScaleParent;
	public TweenPosition wonTierTween;

	public GameObject alertIcon;
	
	public GameObject gameCollectableHUD;
	
	/// <summary>
	/// Cached copy of the stored count, refreshed from PlayerPrefs by UpdateUI and AddCollectable.
	/// </summary>
	int currentCollectables;

	/// <summary>
	/// Gates the per-frame countdown; set by AnimatedShow and cleared by AnimatedHide.
	/// </summary>
	bool menuShown = false;
    
    void Awake()
    {
        CheckInit();
    }
    
    void Start()
    {
    	CheckInit();
    }
    
    void Update()
    {
    	UpdateTimeDisplay();
    }
	
    /// <summary>
    /// Called from both Awake and Start; the flag makes Initialize run exactly once, so the button
    /// handlers are not subscribed twice.
    /// </summary>
    void CheckInit()
    {
        if (!m_HasInitialized)
        {
            m_HasInitialized = true;
            Initialize();
        }
    }
	
	void Initialize()
	{
        m_MonthlyCostumeID = AGTheme.CurrentTheme.CollectableCharacter.CharacterEnum;
        
        // Show writes this key on the first visit, so the alert stays off in later sessions.
        if(PlayerPrefs.GetInt("AlertCollectable0"+GameConstants.VersionBase()) != 0) {
        	alertIcon.SetActive(false);
        }

        collectLabel.text = "Collect " + AGTheme.CurrentTheme.CollectableName.ToUpper() + " this month " + System.Environment.NewLine + "to unlock cool prizes!";

		// Fractional days are truncated for the label, so 3.8 days shows "3 Days Remaining...".
		// When the value is zero or negative the label keeps its existing text.
		double daysLeft = csGranRun.monthlyCollectableCutOffDate.Subtract(System.DateTime.Now).TotalDays;
        Debug.Trace(this,"Days left: "+ daysLeft);

		if(daysLeft > 0) {
        	dayRemaining.text = ((int)daysLeft).ToString() + " Days Remaining...";
        }
        
        closeScreen.onTouchUpInside += btn_Close_OnClick;
        buyCharacter.onTouchUpInside += btn_Buy_OnClick;
        
        // The HUD is shown only while the event is active, the costume is not yet owned and time
        // remains.
        if(ShouldShowCollectablesUI(daysLeft))
        {
        	gameCollectableHUD.gameObject.SetActive(true);
        }
        else
        {
        	gameCollectableHUD.gameObject.SetActive(false);
        }

		UpdateUI();

        UpdatePrizeUI(PlayerPrefs.GetInt(AGTheme.CurrentTheme.CollectableSaveDataKey));
        
        InitCollectableItems();
        InitCharacter();
	}

    void InitCollectableItems()
    {
        csGranRun gameRunner = GameObject.FindObjectOfType<csGranRun>();
            
        foreach(GameObject parent in CollectableItemParentContainers)
        {
            // One collectable model per container, placed at the container's origin with unit
            // scale.
            GameObject newObject = (GameObject)GameObject.Instantiate(gameRunner.monthlyArt.PickupPrefabs.CollectablesCharacterPrefab);
            newObject.transform.parent = parent.transform;
            newObject.transform.localPosition = Vector3.zero;
            newObject.transform.localRotation = Quaternion.identity;
            newObject.transform.localScale = Vector3.one;
            newObject.layer = parent.layer;

            // Only the root and its direct children take the container's layer; deeper descendants
            // keep their own.
            foreach(Transform mesh in newObject.transform)
            {
                mesh.gameObject.layer = parent.layer;
            }
        }
    }
    
    void InitCharacter()
    {
    	if(CharacterParentContainer != null)
        {
            // The costume prefab is looked up by the theme's prefab name under Resources/Costumes;
            // if none is found, nothing is shown.
            GameObject characterObject = Resources.Load("Costumes/" + AGTheme.CurrentTheme.CollectableCharacter.PrefabName) as GameObject;

            if(characterObject != null)
            {
                GameObject newObject = (GameObject)GameObject.Instantiate(characterObject);
                newObject.transform.parent = CharacterParentContainer.transform;
                newObject.transform.localPosition = Vector3.zero;
                newObject.transform.localRotation = Quaternion.identity;
                newObject.transform.localScale = Vector3.one;
                
                // The "already bought" marker is hidden on this preview copy.
                UISprite buySprite = newObject.transform.FindChild("charBoughtSprite").GetComponent<UISprite>();
                if(buySprite != null)
                {
                    buySprite.gameObject.SetActive(false);
                }

                foreach(Transform mesh in newObject.transform)
                {
                    mesh.gameObject.layer = CharacterParentContainer.layer;
                }
            }
        }
    }
	bool ShouldShowCollectablesUI(double daysLeft)
	{
        if(!isCollectablesActive) {
            Debug.Trace(this, "ShouldShowCollectablesUI: isCollectablesActive is false");
            return false;
        }
		
		if(HasUnlocked()) {
            Debug.Trace(this, "ShouldShowCollectablesUI: Has unlocked this skin already");
			return false;
		}
		
		if(daysLeft <= 0) {
            Debug.Trace(this, "ShouldShowCollectablesUI: Days left <= 0");
			return false;
		}

        Debug.Trace(this, "ShouldShowCollectablesUI: Should show!");

		return true;
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
    void _UpdateEditorDebug()
    {
        // The Conditional attribute strips calls to this method outside the editor; pressing U
        // adds one collectable for testing.
        if(Input.GetKeyDown(KeyCode.U))
        {
            AddCollectable();
        }
    }
	
	void UpdateTimeDisplay()
	{
		if(!menuShown) {
			return;
		}

		// After the cut-off the TimeSpan parts turn negative. Zero parts are skipped, so 2 days, 0
		// hours, 5 minutes and 3 seconds reads "2 Days, 5 Mins, 3 Seconds Remaining...".
		System.TimeSpan time = csGranRun.monthlyCollectableCutOffDate.Subtract(System.DateTime.Now);

		dayRemaining.text = string.Empty;
		
		if(time.Days > 0) 
			dayRemaining.text += time.Days + " Days, ";

		if(time.Hours > 0) 
			dayRemaining.text += time.Hours + " Hours, ";

		if(time.Minutes > 0) 
			dayRemaining.text += time.Minutes + " Mins, ";

		dayRemaining.text += time.Seconds + " Seconds Remaining...";

		// A negative seconds part means the cut-off has passed, so the whole text is replaced.
		if(time.Seconds < 0) { 
			dayRemaining.text = "Event Over, Come Back Next Month for More!";
    	}
	}

    public override void Show()
    {
        base.Show();
        
        UpdateUI();

		// On the first show for this version base the key is set to 1 and saved, which is what
		// lets Initialize hide the alert in later sessions.
		if(PlayerPrefs.GetInt("AlertCollectable0"+GameConstants.VersionBase()) == 0) {
			PlayerPrefs.SetInt("AlertCollectable0"+GameConstants.VersionBase(),1);
			PlayerPrefs.Save();
			alertIcon.SetActive(false);
		}
		
        double daysLeft = csGranRun.monthlyCollectableCutOffDate.Subtract(System.DateTime.Now).TotalDays;

		StartCoroutine(AnimatedShow());

        AVAdwhirlManager.Instance.HideAdvert();
    }

    public override void OnBackButtonPressed()
    {
        btn_Back_OnClick(null, null);
    }

    public override string ToString()
    {
        return string.Format("Menu Collectables");
    }
    
    IEnumerator AnimatedShow()
    {
		menuShown = true;
		// Starting at quarter scale and easing to full size over 0.75 seconds gives the pop-in.
		ScaleParent.transform.localScale = new Vector3(0.25f,0.25f, 0.25f);
		TweenScale.Begin (ScaleParent, 0.75f, Vector3.one).method = UITweener.Method.EaseInOut;

        yield break;
    }

    IEnumerator AnimatedHide(System.Action finishAction)
    {
		// The finish action runs in the same frame, with no hide animation.
		menuShown = false;
    	finishAction();
        yield break;
    }
    
    void btn_Close_OnClick(object sender, System.EventArgs e)
    {    
        // StartCoroutine runs AnimatedHide up to its first yield straight away, so PopMenu happens
        // before the daily event is displayed.
        StartCoroutine(AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }));   

        AGDailyEvents.Instance.DisplayDailyEvent();
    }
    
    void btn_Back_OnClick(object sender, System.EventArgs e)
    {
        AudioManager.PlayMenuBack();
        StartCoroutine(AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }));  
    }
    
    void btn_Buy_OnClick(object sender, System.EventArgs e)
    {
        if(AVInAppUnity.Instance != null)
            AVInAppUnity.Instance.RequestPurchase(AGTheme.CurrentTheme.CollectableCharacterIAP);
    }

    /// <summary>
    /// Runs the purchase rewards inside the hide callback, then closes the menu.
    /// </summary>
    void OnPurchaseComplete()
    {
        //close this menu
        StartCoroutine(AnimatedHide(() => {
            
            // A tier's reward is granted only if its "PrizeNUnlocked" flag is still 0, so rewards
            // already earned by collecting are not given again.
            if(PlayerPrefs.GetInt("Prize0Unlocked"+AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
            {
                PlayerData.SuperBoost += 10;
                GameData.SuperBoostQuantity += 10;
            }

            if(PlayerPrefs.GetInt("Prize1Unlocked"+AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
            {
                PlayerData.SuperResurrection += 2;
                GameData.SuperResurrectionQuantity += 2;
            }

            if(PlayerPrefs.GetInt("Prize2Unlocked"+AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
            {
                PlayerData.Boost += 5;
                GameData.BoostQuantity += 5;
            }

            if(PlayerPrefs.GetInt("Prize3Unlocked"+AGTheme.CurrentTheme.CollectableSaveDataKey) == 0)
            {
                PlayerData.Resurrection += 2;
                GameData.ResurrectionQuantity += 2;
            }

            GiveCostume();
            
            // The costume is now owned, so the in-game HUD is turned off.
            gameCollectableHUD.gameObject.SetActive(false);

            NMenuManager.Manager.PopMenu();
        }));
    }
    
    public string GetAmountString()
    {
        return currentCollectables.ToString() + " / " + characterAmount.ToString();
    }

    public static int GetCollectablesFound()
    {
        return PlayerPrefs.GetInt(AGTheme.CurrentTheme.CollectableSaveDataKey);
    }

    public static bool HasUnlocked()
    {
        int collects = GetCollectablesFound();
        MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();

        // True once the stored count reaches characterAmount, or when the costume menu already
        // reports the monthly character as unlocked, for example after a purchase.
        if(collects >= characterAmount || !costumeMenu.Characters.IsCharacterLocked(m_MonthlyCostumeID))
        {
            return true;
        }

        return false;
    }

    void GiveCostume()
    {
        MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();

        // Does nothing when the character is already unlocked, so it can be called again without
        // effect.
        if(costumeMenu.Characters.IsCharacterLocked(m_MonthlyCostumeID))
        {
            costumeMenu.Characters.UnlockSkinAndSelect(m_MonthlyCostumeID);
            costumeMenu.DetectCurrentSkinForCharacterSelect();
        }
    }

    void UpdateUI()
    {
        currentCollectables = PlayerPrefs.GetInt(AGTheme.CurrentTheme.CollectableSaveDataKey);

        // A count of zero or below shows an empty bar; otherwise, for example, 40 collected gives
        // a slider value of 40 / 100 = 0.4.
        if(currentCollectables <= 0) 
        {
            progressBar.sliderValue = 0;
            progressLabel.text = "0 /" + characterAmount.ToString();
        } 
        else 
        {
            progressBar.sliderValue = (float)currentCollectables / (float)characterAmount;
            progressLabel.text = GetAmountString();
        }
    }

	/// <summary>
	/// The checks add up rather than stop at the first match: 30 collects ticks indices 2 (25) and
	/// 3 (10). Rows are only ever ticked and hidden, never reset.
	/// </summary>
	public void UpdatePrizeUI(int collects)
	{
		if(collects >= prizeAmount0)
		{
			prizeBackdrops[0].spriteName = "greentickbar";
			prizeButtons[0].SetActive(false);
		}
		if(collects >= prizeAmount1)
		{
			prizeBackdrops[1].spriteName = "greentickbar";
			prizeButtons[1].SetActive(false);
		}
		if(collects >= prizeAmount2)
		{
			prizeBackdrops[2].spriteName = "greentickbar";
			prizeButtons[2].SetActive(false);
		}
		if(collects >= prizeAmount3)
		{
			prizeBackdrops[3].spriteName = "greentickbar";
			prizeButtons[3].SetActive(false);
		}
	}
	

	/// <summary>
	/// Slides the "won" banner in, holds it for two seconds, then plays it back out.
	/// </summary>
	IEnumerator playSlideWon()
	{
		wonTierTween.Play (true);
		yield return new WaitForSeconds(2);
		wonTierTween.Play(false);
	}

    public void AddCollectable()
    {
        // The stored value is reread rather than trusting the cache, and every check below uses
        // the new total, currentCollectables + 1.
        currentCollectables = PlayerPrefs.GetInt(AGTheme.CurrentTheme.CollectableSaveDataKey);

        // Save

        PlayerPrefs.SetInt(AGTheme.CurrentTheme.CollectableSaveDataKey, currentCollectables + 1);
        PlayerPrefs.Save();

        // Runs on every collect at or above the target; GiveCostume only unlocks while the
        // character is still locked, but the banner plays each time.
        if(currentCollectables+1 >= characterAmount)
        {
            GiveCostume();
            MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();

            wonTierTween.enabled = true;
			StartCoroutine(playSlideWon());
			wonTierText.text = "You Unlocked" + System.Environment.NewLine + AGTheme.CurrentTheme.CollectableCharacterName + "!";
		}

		// Exact equality makes each tier fire once, on the collect that reaches it. For example, a
		// stored 49 becomes 50, which matches prizeAmount1 and grants 2 super resurrections with a
		// "Tier 3" banner. The thresholds differ, so at most one tier matches per call.
		if (currentCollectables+1 == prizeAmount0) {
				PlayerPrefs.SetInt("Prize0Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey, 1);
				PlayerData.SuperBoost += 10;
				GameData.SuperBoostQuantity += 10;

				wonTierTween.enabled = true;
				StartCoroutine(playSlideWon());
				wonTierText.text = "Tier 4" + System.Environment.NewLine + "Rewarded!";
		} if (currentCollectables+1 == prizeAmount1) {
				PlayerPrefs.SetInt("Prize1Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey, 1);
				PlayerData.SuperResurrection += 2;
				GameData.SuperResurrectionQuantity += 2;

				wonTierTween.enabled = true;
				StartCoroutine(playSlideWon());
				wonTierText.text = "Tier 3" + System.Environment.NewLine + "Rewarded!";
		} if (currentCollectables+1 == prizeAmount2) {
				PlayerPrefs.SetInt("Prize2Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey, 1);
				PlayerData.Boost += 5;
				GameData.BoostQuantity += 5;

				wonTierTween.enabled = true;
				StartCoroutine(playSlideWon());
				wonTierText.text = "Tier 2" + System.Environment.NewLine + "Rewarded!";
		} if (currentCollectables+1 == prizeAmount3) {
				PlayerPrefs.SetInt("Prize3Unlocked" + AGTheme.CurrentTheme.CollectableSaveDataKey, 1);
				PlayerData.Resurrection += 2;
				GameData.ResurrectionQuantity += 2;

				wonTierTween.enabled = true;
				StartCoroutine(playSlideWon());
				wonTierText.text = "Tier 1" + System.Environment.NewLine + "Rewarded!";	
		}

        PlayerData.SaveAll();

        PlayerPrefs.Save();

        // Ticks the prize rows for the new total before the cache catches up.
        UpdatePrizeUI(currentCollectables + 1);

        currentCollectables++;
    }
}
