/*
 * Runs a costume-selection carousel: it shows the previous, current and next entries of the
 * ordered character list and steps through them on arrow buttons, keyboard arrows or swipes.
 * MoveCurrentSkin is the hub: it rebuilds the entry objects, places them, advances
 * CurrentSelectedOrderSkin, fills the name, description, padlock, price and button for the focused
 * entry, and starts CycleCharacters to animate the slide. The `moving` counter is shared between
 * the two, so a new move is dropped while a slide runs. Show and Hide attach and detach the swipe
 * handler and toggle `showing`, which gates all keyboard and swipe input. The buy button routes on
 * the focused entry's state to equip, promotion, in-app purchase or coin purchase, then redraws
 * through MoveCurrentSkin.
 */
#define DEBUG_TRACE
using TorriRo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class MenuCostume : IMenu
{
    #region fields
    /// <summary>
    /// Local y of every carousel entry.
    /// </summary>
    const float CharacterSelectHeight = -150.0f;
    /// <summary>
    /// Local x offset of the side entries from the centre, so side entries sit at -190 and +190.
    /// </summary>
    const float CharacterSelectDistance = 190.0f;
    /// <summary>
    /// Scale of the centred entry. It is also reused as the local z (1) of entries that are not
    /// sliding into the centre.
    /// </summary>
    const float CharacterSelectLargeSize = 1.0f;
    /// <summary>
    /// Scale of the two side entries. Entries that are leaving or about to enter use 0.01 instead.
    /// </summary>
    const float CharacterSelectSmallSize = 0.35f;

    public GameObject BottomButtonParent;
    public GameObject PanelParent;
    public GameObject MoneyParent;
    public ButtonEventHandler BackButtonHandler;
    public ButtonEventHandler LeftArrowHandler;
    public ButtonEventHandler RightArrowHandler;
    public ButtonEventHandler BuyButtonHandler;
    public ButtonEventHandler PlayGameHandle;
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UILabel ButtonLabel;
    public UILabel CoinLabel;
    public UILabel ResourcesPackLabel;
    public UISprite BuyButtonSprite;
    public Transform CollectableTargetTransform;
    public Transform CharacterParent;
    public Transform tokenObject;
    /// <summary>
    /// Indexed by the collectable ID 0 to 3 in SetCostumeCollectables. MoveCurrentSkin hides all of
    /// them on every move.
    /// </summary>
    public GameObject[] tokenObjects;
    public GameObject collectableCostume;

    /// <summary>
    /// Used for coin prices, lock checks and unlocking. Prices here come from the character enum,
    /// not from the AGCharacterData entry.
    /// </summary>
    public GranRunCharacters Characters;
    /// <summary>
    /// Index into m_OrderedCharacterData of the focused entry. The animated path of MoveCurrentSkin
    /// advances it through RoundSkinIndex, so it wraps at both ends.
    /// </summary>
    public int CurrentSelectedOrderSkin = 0;
    /// <summary>
    /// Number of CycleCharacters coroutines running. While it is above zero, MoveCurrentSkin
    /// returns at once, so input during the roughly 0.2 s slide is ignored.
    /// </summary>
    int moving = 0;
    public UISprite PadlockSprite;
    /// <summary>
    /// True between Show and Hide. Update and OnSwipe act only while it is set.
    /// </summary>
    bool showing;
    public UIGrid SelectionDotGrid;
    /// <summary>
    /// At least one dot must be assigned before Start, because InitializeSelectionDots clones entry
    /// 0 as the template.
    /// </summary>
    public List<UISprite> SelectionDots = new List<UISprite>();

    /// <summary>
    /// Loaded by LoadData, written by SaveData and compared by IsCostumeDateActive. It holds only
    /// the latest key that was loaded.
    /// </summary>
    DateTime m_CurrentTimeStamp;
    /// <summary>
    /// Carousel order. It is loaded in Start and reloaded on every Show, so the dot count set in
    /// Start reflects the length at Start.
    /// </summary>
    public AGCharacterData[] m_OrderedCharacterData;

    #endregion

    #region utilities

    public bool isMainMenu;
    /// <summary>
    /// Resolves the instance through the menu manager rather than a static field.
    /// </summary>
    public static MenuCostume GetInstance()
    {
        return NMenuManager.Manager.GetCostumeMenu();
    }
    #endregion

    #region required overriden methods

    /// <summary>
    /// Each button handler is subscribed once, here. The ordered list must be loaded before
    /// InitializeSelectionDots, because the dot count comes from its length.
    /// </summary>
    public void Start()
    {
        BackButtonHandler.onTouchUpInside += OnBackButtonPress;
        LeftArrowHandler.onTouchUpInside += OnLeftArrowPress;
        RightArrowHandler.onTouchUpInside += OnRightArrowPress;
        BuyButtonHandler.onTouchUpInside += OnBuyButtonPress;
        PlayGameHandle.onTouchUpInside += OnPlayGame;
        m_OrderedCharacterData = AGCharacterData.GetOrderedCharacters();

        InitializeSelectionDots();
        InitCollectableModel();
    }

    /// <summary>
    /// Instantiates the collectable character prefab from the first csGranRun found in the scene.
    /// It parents the prefab under CollectableTargetTransform with zero position and unit scale,
    /// and copies the target's layer onto it.
    /// </summary>
    private void InitCollectableModel()
    {
        csGranRun csgran = GameObject.FindObjectOfType<csGranRun>();

        GameObject collectableCharModel = (GameObject)Instantiate(csgran.monthlyArt.PickupPrefabs.CollectablesCharacterPrefab);
        collectableCharModel.transform.parent = CollectableTargetTransform;
        collectableCharModel.transform.localPosition = Vector3.zero;
        collectableCharModel.transform.localScale = Vector3.one;
        collectableCharModel.layer = CollectableTargetTransform.gameObject.layer;

        // Only direct children get the layer and zeroed position. Deeper descendants keep their
        // own.
        foreach (Transform t in collectableCharModel.transform)
        {
            t.gameObject.layer = CollectableTargetTransform.gameObject.layer;
            t.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Clones dot 0 until there is one dot per ordered entry. For example, 12 entries and 1
    /// assigned dot give 11 clones. If more dots already exist, dotsToAdd is negative and nothing
    /// is added or removed.
    /// </summary>
    private void InitializeSelectionDots()
    {
        int dotsToAdd = m_OrderedCharacterData.Length - SelectionDots.Count;
        for (int i = 0; i < dotsToAdd; i++)
        {
            GameObject newSelectionDot = Instantiate(SelectionDots[0].gameObject) as GameObject;
            newSelectionDot.transform.parent = SelectionDots[0].transform.parent;
            newSelectionDot.transform.localScale = SelectionDots[0].transform.localScale;
            SelectionDots.Add(newSelectionDot.GetComponent<UISprite>());
        }

        for (int i = 0; i < SelectionDots.Count; i++)
        {   
            // Zero-pads indices below 10 so the names compare in index order as text up to 99. For
            // example, "09Dot" sorts before "10Dot".
            SelectionDots[i].gameObject.name = (i < 10 ? "0" : string.Empty) + i + "Dot";
        }

        // Shifts the grid left by 8.4 units per dot. For example, 12 dots put it at x = -100.8.
        // Reposition then lays the dots out.
        SelectionDotGrid.transform.localPosition = new Vector3((-SelectionDots.Count) * 8.4f, -190, -500);
        SelectionDotGrid.Reposition();
    }

    private void OnPlayGame(object sender, EventArgs e)
    {

        // Compares the top of the menu stack with the main menu instance by reference. From the
        // main menu the game starts directly. From anywhere else, the death menu's play-again
        // handler is reused with null arguments.
        if (NMenuManager.Manager.MenuStack.Peek() == NMenuManager.Manager.GetMainMenu())
        {
            Hide();
            NMenuManager.Manager.PlayGame();
        }
        else
        {
            NMenuManager.Manager.GetDeathMenu().PlayAgainButtonOnClick(null, null);
        }
    }

    /// <summary>
    /// Removes the swipe subscription added in Show and clears `showing`, so neither swipes nor
    /// arrow keys move the carousel once hidden.
    /// </summary>
    public override void Hide()
    {
        base.Hide();

        InputManager.Instance.TouchSwipe -= OnSwipe;
        showing = false;
    }
    
    /// <summary>
    /// Reloads the ordered list, starts the slide-in, and redraws around the current index without
    /// animating.
    /// </summary>
    public override void Show()
    {
        base.Show();

        m_OrderedCharacterData = AGCharacterData.GetOrderedCharacters();

        // The coroutine runs synchronously up to its first yield. ResetUI and both tweens
        // therefore start before DetectCurrentSkinForCharacterSelect runs.
        StartCoroutine(AnimatedShow());
        DetectCurrentSkinForCharacterSelect();

        // Each Show adds one subscription and each Hide removes one, so the two must stay paired.
        InputManager.Instance.TouchSwipe += OnSwipe;
        showing = true;
    }
    /// <summary>
    /// Keyboard mirror of the arrow buttons. Left arrow passes left = false, which steps the index
    /// down. Right arrow passes true, which steps it up.
    /// </summary>
    void Update()
    {
        if (showing)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, false, false);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, true, false);
            }
        }
    }

    /// <summary>
    /// Swipes are inverted relative to the keys. A left swipe pushes the carousel left, which steps
    /// forward; a right swipe steps back.
    /// </summary>
    void OnSwipe(object sender, InputManager.Swipe s)
    {
        if (showing)
        {
            if (s == InputManager.Swipe.Left)
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, true, false);
            }
            if (s == InputManager.Swipe.Right)
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, false, false);
            }
        }
    }

    /// <summary>
    /// Places the panel off-screen by TabXOffscreenOffset and the bottom buttons at y -240. These
    /// are the start points of AnimatedShow's tweens and the end points of AnimatedHide's.
    /// </summary>
    void ResetUI()
    {
        BottomButtonParent.transform.localPosition = new Vector3(0, -240, 0);
        PanelParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 30, 0);
    }

    #endregion

    #region overriden methods

    /// <summary>
    /// The platform back action goes through the same path as the on-screen back button.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        OnBackButtonPress(this, null);
    }

    #endregion
    #region Button Events

    /// <summary>
    /// Plays the menu sound, slides the menu out, and pops it from the manager's stack once the 0.4
    /// s tween has run. If AnimatedShow is still running, AnimatedHide does nothing and the pop
    /// never happens.
    /// </summary>
    void OnBackButtonPress(object sender, EventArgs e)
    {
        AudioManager.PlayMenuForward();
        StartCoroutine(AnimatedHide(delegate()
        {
            NMenuManager.Manager.PopMenu();
        }));
    }

    void OnLeftArrowPress(object sender, EventArgs e)
    {
        MoveCurrentSkin(CurrentSelectedOrderSkin, false, false);
    }

    void OnRightArrowPress(object sender, EventArgs e)
    {
        MoveCurrentSkin(CurrentSelectedOrderSkin, true, false);
    }

    /// <summary>
    /// Stores m_CurrentTimeStamp as text under a key derived from cutOffName by
    /// AVUtility.ScrambleStringFlip, and saves PlayerPrefs immediately.
    /// </summary>
    public void SaveData(string cutOffName)
    {
        PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(cutOffName), m_CurrentTimeStamp.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the stamp for cutOffName. On first use, when no value is stored, it sets
    /// DateTime.MinValue and writes it back, so later loads find a value.
    /// </summary>
    public void LoadData(string cutOffName)
    {
        string m_CurrentTimeStampStr;
        m_CurrentTimeStampStr = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(cutOffName), string.Empty);
        // The empty-string default is what marks the key as missing. DateTime.ToString followed by
        // DateTime.Parse both use the current culture's format.
        if (m_CurrentTimeStampStr != string.Empty)
        {
            m_CurrentTimeStamp = DateTime.Parse(m_CurrentTimeStampStr);
        }
        else
        {
            m_CurrentTimeStamp = DateTime.MinValue;
            SaveData(cutOffName);
        }
    }

    /// <summary>
    /// True while today's date is on or before dateExpire and strictly after the stored stamp's
    /// date. For example, with the stamp on day 3 and expiry on day 10, day 4 returns true, while
    /// day 3 itself and day 11 return false. With a MinValue stamp, only the expiry test matters.
    /// </summary>
    public bool IsCostumeDateActive(DateTime dateExpire)
    {
        DateTime currTime = DateTime.Now;

        return currTime.Date <= dateExpire &&
            DateTime.Now.Date > m_CurrentTimeStamp.Date;
    }

    /// <summary>
    /// Acts on the focused entry, and the first matching branch wins. Equipped does nothing.
    /// Unlocked equips. Next comes the active promotion costume, then special costumes through
    /// in-app purchases, and last a coin purchase.
    /// </summary>
    void OnBuyButtonPress(object sender, EventArgs e)
    {
        var selectedChar = m_OrderedCharacterData[CurrentSelectedOrderSkin];

        if (selectedChar.IsUnlocked && selectedChar.IsEquipped)
        {
        }
        else if (selectedChar.IsUnlocked && !selectedChar.IsEquipped)
        {
            // Records an equip analytics event, then marks the entry selected and redraws so the
            // button reads EQUIPPED and the ticks update.
            Flurry.TrackEvent("CharacterEquip", selectedChar.Name, "Costume");
            selectedChar.SetAsSelected();

            DetectCurrentSkinForCharacterSelect();
        }
        else if (NMenuManager.Manager.GetPromoMenu().isSpecialEnabled &&
           selectedChar.ID == NMenuManager.Manager.GetPromoMenu().costumeID)
        {
            NMenuManager.Manager.DisplayPromotionMenu();
        }
        else if (selectedChar.IsSpecial)
        {
            btn_Buy_OnClick_SpecialChar(selectedChar);
        }
        else if (NMenuManager.Manager.CanSpendAmountAndPurchase(Characters.GetPriceForPrefab(selectedChar.CharacterEnum)) == NMenuManager.PurchaseResult.SUCCESS)
        {
            // Reached only when the manager reports SUCCESS for the price from
            // Characters.GetPriceForPrefab. Any other result leaves the entry locked and skips the
            // events and the unlock.
            Flurry.TrackEvent("CharacterBought", selectedChar.Name, "Costume", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Purchase", "Character", selectedChar.Name, 0);

            // Unlocks and selects the costume in one call, then redraws without moving the
            // carousel.
            Characters.UnlockSkinAndSelect(selectedChar.CharacterEnum);
            DetectCurrentSkinForCharacterSelect();
        }
    }

    /// <summary>
    /// Maps a special costume to its in-app purchase request by enum, and the first matching branch
    /// wins. The seasonal entries load their cut-off stamp before requesting. Anything not matched
    /// falls back to the resources-pack coin offer.
    /// </summary>
    private void btn_Buy_OnClick_SpecialChar(AGCharacterData charData)
    {
        if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Cupid)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Cupid7DaysPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.EasterBunny)
        {
            // For this costume, the button only refreshes m_CurrentTimeStamp from storage, writing
            // MinValue on first use. No purchase is requested.
            LoadData("EasterBunnyCutoffTimeStamp");
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Footballer)
        {
            LoadData("FootballCutoffTimeStamp");
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Football7DaysPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Slumboy)
        {
            LoadData("IndiaCutoffTimeStamp");
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.India7DaysPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Snowman)
        {
            LoadData("SnowmanCutoffTimeStamp");
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.Xmas12DaysPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Alien ||
            charData.CharacterEnum == GranRunCharacters.CharacterNames.JudoGirl ||
            charData.CharacterEnum == GranRunCharacters.CharacterNames.HotDogGuy ||
            charData.CharacterEnum == GranRunCharacters.CharacterNames.GoKarter)
        {
            // These four are unlocked with collected tokens, which SetCostumeCollectables counts,
            // so the button only shows a message.
            AVMsgBox.Show("Not Enough Objects", "Get More by Collecting or Buying Tokens");
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Skeleton)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.SkeletonPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Santa)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.SantaPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.RussiaGirl)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.RussianGirlPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Heart)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.HeartPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Mexican)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.MexicanPurchase);
        }
        else if(charData.CharacterEnum == GranRunCharacters.CharacterNames.Guardian)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GuardPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.BrazilianGirl)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.BrazilianGirlPurchase);
        }
		else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.RollerSkater)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.RollerBladerPurchase);
        }
		else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.CarpetMan)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.CarpetManPurchase);
        }
		else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Kangoroo)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.KangarooPurchase);
        }
		else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Golem)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GolemPurchase);
        }
        else if (charData.CharacterEnum == GranRunCharacters.CharacterNames.Slumboy)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.RajSlumboyPurchase);
        }
        else
        {
            // Opens the resources-pack coin offer and records where it was opened from.
            NMenuManager.Manager.DisplayMoreCoinsWithResourcesPack();
            Flurry.TrackEvent("OpenMoreCoins", "MenuCostume", "Location", "Special Costume Click", "Reason");
        }
    }

    /// <summary>
    /// Starts from the off-screen layout and tweens both parents on-screen over 0.4 s. m_Animating
    /// stays set for that time, so a back press during the slide-in is ignored by AnimatedHide.
    /// </summary>
    IEnumerator AnimatedShow()
    {
        ResetUI();
        m_Animating = true;
        AVUtility.TweenPositionEaseInOut(PanelParent, 0.4f, new Vector3(0, 30, 0));
        AVUtility.TweenPositionEaseInOut(BottomButtonParent, 0.4f, new Vector3(0, 0, 0));
        yield return new WaitForSeconds(0.4f);
        m_Animating = false;
    }

    /// <summary>
    /// Slides both parents to their off-screen positions over 0.4 s, then runs finishAction before
    /// clearing m_Animating. When another animation is running, the whole call is skipped,
    /// including finishAction.
    /// </summary>
    IEnumerator AnimatedHide(Action finishAction)
    {
        if (!m_Animating)
        {
            m_Animating = true;
            AVUtility.TweenPositionEaseInOut(PanelParent, 0.4f, new Vector3(0 + NMenuManager.TabXOffscreenOffset, 30, 0));
            AVUtility.TweenPositionEaseInOut(BottomButtonParent, 0.4f, new Vector3(0, -240, 0));
            yield return new WaitForSeconds(0.4f);
            finishAction();
            m_Animating = false;
        }
    }

    /// <summary>
    /// Shows the displayed skin as locked and buyable with coins
    /// </summary>
    private void SetCostumeAsLockedNormal(int price)
    {
        // A coin-priced lock shows the padlock, the buy button and the price, and hides the
        // resources-pack text.
        NGUITools.SetActive(PadlockSprite.gameObject, true);
        NGUITools.SetActive(BuyButtonSprite.gameObject, true);
        NGUITools.SetActive(MoneyParent, true);
        NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
       
        // "N0" gives group separators and no decimals. For example, 25000 becomes "25,000" in an
        // English culture.
        CoinLabel.text = price.ToString("N0");
        ButtonLabel.text = "BUY";
    }

    /// <summary>
    /// Defaults the button to UNLOCK.
    /// </summary>
    private void SetCostumeAsLockedSpecial(string costumeDescription)
    {
        SetCostumeAsLockedSpecial(costumeDescription, false);
    }

    /// <summary>
    /// Shows the padlock and the description text, and hides the coin price. isBuy only chooses
    /// between the BUY and UNLOCK labels.
    /// </summary>
    private void SetCostumeAsLockedSpecial(string costumeDescription, bool isBuy)
    {
        NGUITools.SetActive(PadlockSprite.gameObject, true);
        NGUITools.SetActive(BuyButtonSprite.gameObject, true);
        NGUITools.SetActive(ResourcesPackLabel.gameObject, true);

        MoneyParent.SetActive(false);

        if(isBuy)
            ButtonLabel.text = "BUY";
        else
            ButtonLabel.text = "UNLOCK";

        ResourcesPackLabel.text = costumeDescription;
    }

    /// <summary>
    /// Forces the current skin displayed to be the currently selected skin
    /// </summary>
    private void SetCostumeAsEquipped()
    {
        // Each reference is null-checked here, unlike in the other state setters, so this one
        // tolerates unassigned fields.
        if (PadlockSprite != null)
        {
            NGUITools.SetActive(PadlockSprite.gameObject, false);
        }
        if (BuyButtonSprite != null)
        {
            NGUITools.SetActive(BuyButtonSprite.gameObject, false);
        }
        if (ResourcesPackLabel != null)
        {
            NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
        }
        if (MoneyParent != null)
        {
            MoneyParent.SetActive(false);
        }
        if (ButtonLabel != null)
        {
            ButtonLabel.text = "EQUIPPED";
        }
    }

    /// <summary>
    /// Forces the current skin displayed to be the not currently selected skin
    /// </summary>
    private void SetCostumeAsEquippable()
    {
        // Unlocked but not the selected skin: the padlock and price are hidden, and the button
        // stays visible to equip.
        NGUITools.SetActive(PadlockSprite.gameObject, false);
        NGUITools.SetActive(BuyButtonSprite.gameObject, true);
        NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
        MoneyParent.SetActive(false);
        ButtonLabel.text = "EQUIP";
    }

    /// <summary>
    /// Detects the current equipped skin for Character Select only
    /// </summary>
    public void DetectCurrentSkinForCharacterSelect()
    {
        // forceStop = true redraws around the current index without animating or changing the
        // index. In that path, left only decides which side the hidden fourth entry sits on.
        MoveCurrentSkin(CurrentSelectedOrderSkin, true, true);
    }

    public void ForceSkinSelect(int skin)
    {
        // The index is stored before the redraw, so the labels and dots describe this entry.
        CurrentSelectedOrderSkin = skin;
        MoveCurrentSkin(skin, true, true);
    }

    /// <summary>
    /// Fills exactly one dot when index is within the dot list. Every other dot is set to empty.
    /// </summary>
    private void SetSelectionDotsIndex(int index)
    {
        for (int i = 0; i < SelectionDots.Count; i++)
        {
            if (i == index)
                SelectionDots[i].spriteName = "dot-filled";
            else
                SelectionDots[i].spriteName = "dot-empty";
        }
    }

    public void UpdateCharacterSkin()
    {
        // Applies the focused entry's skin through Characters, using its enum.
        Characters.UpdateSkinForSelectedPrefab(m_OrderedCharacterData[CurrentSelectedOrderSkin].CharacterEnum);
    }

    public void SetCostumeUnlocked()
    {
    }

    public void SetCostumePadlocked()
    {
    }

    private void SetCostumeLockState(int input)
    {
        if (input == 1)
        {
            SetCostumeUnlocked();
        }
        else
        {
            SetCostumePadlocked();
        }
    }

    /// <summary>
    /// Wraps any index into [0, Length). For example, with 12 entries, -1 becomes 11, 13 becomes 1,
    /// and -13 becomes 11. The list must be non-empty, because with zero entries neither loop can
    /// end.
    /// </summary>
    private int RoundSkinIndex(int input)
    {
        while (input < 0)
            input += m_OrderedCharacterData.Length;

        while (input >= m_OrderedCharacterData.Length)
            input -= m_OrderedCharacterData.Length;

        return input;
    }

    public static GameObject CreateCharacterObject(string charName)
    {
        // Loads the prefab from Resources at "Costumes/" plus the name and instantiates it.
        return (GameObject)Instantiate(Resources.Load("Costumes/" + charName));
    }

    public static void DestroyCharacterObject(GameObject charObject)
    {
        Destroy(charObject);
    }

    public void MoveCurrentSkin(int skinFrom, bool left, bool forceStop)
    {
        int i;

        // Ignores input while a CycleCharacters slide is running.
        if (moving > 0)
            return;
        // Resets only the local start index when it is past the end, for example after a reload
        // shortened the list.
        if (skinFrom >= m_OrderedCharacterData.Length)
        {
            skinFrom = 0;
        }
        
        // Destroys every entry's object and then unloads unreferenced assets, so at most four
        // entry objects exist after this call.
        for (i = 0; i < m_OrderedCharacterData.Length; i++)
        {
            m_OrderedCharacterData[i].DestroyGameObject();
        }

        Resources.UnloadUnusedAssets();

        // With 10 entries, skinFrom = 9 and left = true give prev 8, curr 9, next 0 and skip 1.
        // With skinFrom = 0 and left = false, they give prev 9, next 1 and skip 8. The skip entry
        // is the one that enters on the far side. With fewer than four entries, some of these
        // indices coincide.
        int prevSkinID = RoundSkinIndex(skinFrom - 1);
        int currSkinID = skinFrom;
        int nextSkinID = RoundSkinIndex(skinFrom + 1);
        int skipSkinID = RoundSkinIndex(left ? skinFrom + 2 : skinFrom - 2);



        GameObject prevSkin = m_OrderedCharacterData[prevSkinID].GetGameObject();
        GameObject currSkin = m_OrderedCharacterData[currSkinID].GetGameObject();
        GameObject nextSkin = m_OrderedCharacterData[nextSkinID].GetGameObject();
        GameObject skipSkin = m_OrderedCharacterData[skipSkinID].GetGameObject();

        GranRunCharacters.CharacterNames
            prevSkinName = m_OrderedCharacterData[prevSkinID].CharacterEnum,
            currSkinName = m_OrderedCharacterData[currSkinID].CharacterEnum,
            nextSkinName = m_OrderedCharacterData[nextSkinID].CharacterEnum,
            skipSkinName = m_OrderedCharacterData[skipSkinID].CharacterEnum;

        AGCharacterData newData = null;
        // Each entry is placed only if its object exists: prev small at -190, curr full size at
        // the centre, next small at +190.
        if (prevSkin != null)
        {
            if (!prevSkin.activeSelf)
            {
                NGUITools.SetActive(prevSkin, true);
            }
            // Updates the equipped or bought tick on each of the four placed entries.
            SetCharacterTick(prevSkinID);
            prevSkin.transform.localPosition = new Vector3(-CharacterSelectDistance, CharacterSelectHeight, CharacterSelectLargeSize);
            prevSkin.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize);
        }
        if (currSkin != null)
        {
            if (!currSkin.activeSelf)
            {
                NGUITools.SetActive(currSkin, true);
            }
            SetCharacterTick(currSkinID);
            currSkin.transform.localPosition = new Vector3(0, CharacterSelectHeight, CharacterSelectLargeSize);
            currSkin.transform.localScale = new Vector3(CharacterSelectLargeSize, CharacterSelectLargeSize, CharacterSelectLargeSize);
        }
        if (nextSkin != null)
        {
            if (!nextSkin.activeSelf)
            {
                NGUITools.SetActive(nextSkin, true);
            }
            SetCharacterTick(nextSkinID);
            nextSkin.transform.localPosition = new Vector3(CharacterSelectDistance, CharacterSelectHeight, CharacterSelectLargeSize);
            nextSkin.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize);
        }
        if (skipSkin != null)
        {
            if (!skipSkin.activeSelf)
            {
                NGUITools.SetActive(skipSkin, true);
            }
            SetCharacterTick(skipSkinID);
            // Placed on the side it will enter from, at the same x as next (or prev), and scaled
            // to 0.01 so it is barely visible until CycleCharacters grows it.
            skipSkin.transform.localPosition = new Vector3(left ? CharacterSelectDistance : -CharacterSelectDistance, CharacterSelectHeight, CharacterSelectLargeSize);
            skipSkin.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }

        // A forced redraw describes the centre entry. The animated path describes the entry about
        // to slide into the centre.
        if (forceStop)
        {
            if (Characters.IsCharacterLocked(currSkinName))
            {
                SetCostumePadlocked();
            }
            else
            {
                SetCostumeUnlocked();
            }
            newData = AGCharacterData.GetDataForType(currSkinName);
        }
        else
        {
            if (Characters.IsCharacterLocked(left ? nextSkinName : prevSkinName))
            {
                SetCostumePadlocked();
            }
            else
            {
                SetCostumeUnlocked();
            }
            newData = AGCharacterData.GetDataForType(left ? nextSkinName : prevSkinName);
            // With left true the carousel slides left: the index steps up by one and the labels
            // show the next entry, which CycleCharacters brings to the centre. With left false it
            // steps down and shows the previous entry. Right arrow and left swipe pass true.
            CurrentSelectedOrderSkin = RoundSkinIndex(left ? CurrentSelectedOrderSkin + 1 : CurrentSelectedOrderSkin - 1);
            StartCoroutine(CycleCharacters(left, prevSkin, currSkin, nextSkin, skipSkin));
        }

        // Hides all token icons, the token group and the collectable model. SetCostumeCollectables
        // re-enables the ones it needs for the new entry.
        for (i = 0; i < tokenObjects.Length; i++)
        {
            tokenObjects[i].SetActive(false);
        }

        tokenObject.gameObject.SetActive(false);
        CollectableTargetTransform.gameObject.SetActive(false);

        MenuPromotion promoMenu = NMenuManager.Manager.GetPromoMenu();
        NameLabel.text = newData.Name;
        DescLabel.text = newData.Description;
        // Decision order: locked special entries get a per-costume message, a locked promotion
        // costume gets the promotion text, other locked entries show their coin price, and
        // unlocked entries show EQUIPPED or EQUIP.
        if (!newData.IsUnlocked)
        {
            if (newData.IsSpecial)
            {
                // Entries whose call passes true get a BUY button. The rest, and the final
                // fallback, get UNLOCK.
                if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Cupid)
                {
                    SetCostumeAsLockedSpecial("CLICK TO UNLOCK!");
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.EasterBunny)
                {
                    SetCostumeAsLockedSpecial("CLICK TO UNLOCK!");
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Footballer)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Slumboy)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE");
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Cricket)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Snowman)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED\nCLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Alien)
                {
                    // Indices 0 to 3 select the token icon in tokenObjects and the required amount
                    // in MenuMysteryBox.characterAmounts.
                    SetCostumeCollectables(0, " " + MenuMysteryBox.characterNames[0].ToUpper());
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.JudoGirl)
                {
                    SetCostumeCollectables(1, " " + MenuMysteryBox.characterNames[1].ToUpper());
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.HotDogGuy)
                {
                    SetCostumeCollectables(2, " " + MenuMysteryBox.characterNames[2].ToUpper());
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.GoKarter)
                {
                    SetCostumeCollectables(3, " " + MenuMysteryBox.characterNames[3].ToUpper());
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Skeleton)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Santa)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.RussiaGirl)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Heart)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Mexican)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.Guardian)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.CharacterEnum == GranRunCharacters.CharacterNames.BrazilianGirl)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else if (newData.IsMonthlyCollectable)
                {
                    SetCostumeAsLockedSpecial("COSTUME LOCKED" + Environment.NewLine + "CLICK TO PURCHASE", true);
                }
                else
                {
                    SetCostumeAsLockedSpecial("UNLOCK THIS COSTUME BY PURCHASING THE" + Environment.NewLine + "RESOURCES PACK");

                }
            }
            else if (promoMenu.isSpecialEnabled &&
                    newData.ID == promoMenu.costumeID)
            {
                // The promotion text is set only when the promotion link contains one of the two
                // markers. Otherwise, no lock-state setter runs for this entry.
                if (promoMenu.houseAdMenu.url.Contains("angrygranupupjump") ||
                    promoMenu.houseAdMenu.url.Contains("1217873616"))
                {
                    SetCostumeAsLockedSpecial("DOWNLOAD ANGRY GRAN UP, UP & AWAY AND" + Environment.NewLine + "UNLOCK SUPER GRAN FREE!");
                }
            }
            else
            {
                SetCostumeAsLockedNormal(newData.Price);
            }
        }
        else if (newData.IsEquipped)
        {
            SetCostumeAsEquipped();
        }
        else
        {
            SetCostumeAsEquippable();
        }

        // In the animated path, CurrentSelectedOrderSkin has already been stepped, so the filled
        // dot matches the entry sliding into the centre.
        SetSelectionDotsIndex(CurrentSelectedOrderSkin);
    }

    /// <summary>
    /// Enables the collectable model and returns two lines: the total, then found over total. For
    /// example, a total of 50 with 7 found gives "x 50", a newline, and "7 / 50". A zero or
    /// negative found count prints as 0.
    /// </summary>
    string GetCollectableString(string collectType)
    {
        int totalCollectables = MenuCollectables.characterAmount;
        int collectablesFound = MenuCollectables.GetCollectablesFound();
        CollectableTargetTransform.gameObject.SetActive(true);

        if (collectablesFound <= 0)
        {
            return "x " + totalCollectables + Environment.NewLine + "0 / " + totalCollectables;
        }
        else
        {

            return "x " + totalCollectables + Environment.NewLine + collectablesFound + " / " + totalCollectables;
        }
    }

    private void SetCostumeCollectables(int costumeMysteryID, string amountName)
    {
        int collectablesUnlocked = 0;
        // Reads the required amount for this collectable and the unlocked count from PlayerData.
        // The key is "CharacterToken" plus id + 1, so id 0 reads "CharacterToken1".
        int characterAmount = MenuMysteryBox.characterAmounts[costumeMysteryID];
        

        collectablesUnlocked = PlayerData.GetCharacterTokenUnlocked("CharacterToken" + (costumeMysteryID+1));

        // Moves the token icon's x by the required amount: 200 or more gives 44, 100 to 199 gives
        // 41, and anything lower gives 39.
        if (characterAmount >= 200)
        {
            tokenObject.transform.localPosition = new Vector3(44, -200, 0);
        }
        else if (characterAmount >= 100)
        {
            tokenObject.transform.localPosition = new Vector3(41, -200, 0);
        }
        else
        {
            tokenObject.transform.localPosition = new Vector3(39, -200, 0);
        }


        tokenObject.gameObject.SetActive(true);
        tokenObjects[costumeMysteryID].SetActive(true);

        // For an amount of 150 with 40 unlocked, the text is the padded "x 150" line, a newline,
        // and "40 / 150", shown with an UNLOCK button.
        string amountLine = ("      x " + characterAmount + "  (         )");

        SetCostumeAsLockedSpecial(amountLine + Environment.NewLine + collectablesUnlocked + " / " + characterAmount);
    }

    /// <summary>
    /// Sets the ticks for every character
    /// </summary>
    private void SetCharacterTick(int skin)
    {
        var characterData = m_OrderedCharacterData[skin];

        var spriteTick = characterData.UnlockedSprite;
        // Entries without an unlocked sprite are logged as a warning and left untouched.
        if (spriteTick == null)
        {
            TorriRo.Debug.Trace("MenuCostumes", "Character not carrying unlocked sprite: " + characterData.Name, LogType.Warning);
            return;
        }


        if (characterData.IsUnlocked)
        {
            // The equipped tick goes on the entry whose ID matches PlayerData.SkinSelected. Other
            // unlocked entries get the bought tick, and locked entries have their sprite hidden.
            if (characterData.ID == PlayerData.SkinSelected)
            {
                characterData.UnlockedSprite.spriteName = "char-equipped-tick";
            }
            else
            {
                characterData.UnlockedSprite.spriteName = "char-bought-tick";
            }
            // Deactivating and then reactivating puts the sprite's components through Unity's
            // disable and enable callbacks again after the sprite name change.
            NGUITools.SetActive(characterData.UnlockedSprite.gameObject, false);
            NGUITools.SetActive(characterData.UnlockedSprite.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(characterData.UnlockedSprite.gameObject, false);
        }
    }

    /// <summary>
    /// Slides the four entries over about 0.2 s. Parameters A to D are prev, curr, next and skip.
    /// Going left, A shrinks away, B moves from the centre to -190 and shrinks, C moves from +190
    /// to the centre and grows, and D grows to side size at +190. Going right is the mirror.
    /// </summary>
    IEnumerator CycleCharacters(bool left, GameObject skinA, GameObject skinB, GameObject skinC, GameObject skinD)
    {
        float progress = 0;
        // progress advances by deltaTime * 5, so a cycle takes about 0.2 s, roughly 12 frames at
        // 60 fps.
        float speed = 5;
        // The increment happens before the first yield, so it is already set when
        // MoveCurrentSkin's StartCoroutine call returns.
        moving++;

        while (progress < 1)
        {
            if (left)
            {
                if (skinA != null)
                {
                    float scaleA = Mathf.Lerp(CharacterSelectSmallSize, 0.01f, progress);
                    skinA.transform.localScale = new Vector3(scaleA, scaleA, scaleA);
                }
                if (skinB != null)
                {
                    float scaleB = Mathf.Lerp(CharacterSelectLargeSize, CharacterSelectSmallSize, progress);
                    skinB.transform.localScale = new Vector3(scaleB, scaleB, scaleB);

                    float posX = Mathf.Lerp(0.01f, -CharacterSelectDistance, progress);
                    skinB.transform.localPosition = new Vector3(posX, CharacterSelectHeight, CharacterSelectLargeSize);
                }
                if (skinC != null)
                {
                    float scaleC = Mathf.Lerp(CharacterSelectSmallSize, CharacterSelectLargeSize, progress);
                    skinC.transform.localScale = new Vector3(scaleC, scaleC, scaleC);

                    float posX = Mathf.Lerp(CharacterSelectDistance, 0, progress);
                    // The entry heading to the centre uses z -100 while sliding, rather than the z
                    // of 1 used by the side entries.
                    skinC.transform.localPosition = new Vector3(posX, CharacterSelectHeight, -100);
                }
                if (skinD != null)
                {
                    float scaleD = Mathf.Lerp(0.01f, CharacterSelectSmallSize, progress);
                    skinD.transform.localScale = new Vector3(scaleD, scaleD, scaleD);
                }
            }
            else
            {
                if (skinA != null)
                {
                    float scaleA = Mathf.Lerp(CharacterSelectSmallSize, CharacterSelectLargeSize, progress);
                    skinA.transform.localScale = new Vector3(scaleA, scaleA, scaleA);

                    float posX = Mathf.Lerp(-CharacterSelectDistance, 0, progress);
                    skinA.transform.localPosition = new Vector3(posX, CharacterSelectHeight, -100);
                }
                if (skinB != null)
                {
                    float scaleB = Mathf.Lerp(CharacterSelectLargeSize, CharacterSelectSmallSize, progress);
                    skinB.transform.localScale = new Vector3(scaleB, scaleB, scaleB);

                    float posX = Mathf.Lerp(0, CharacterSelectDistance, progress);
                    skinB.transform.localPosition = new Vector3(posX, CharacterSelectHeight, CharacterSelectLargeSize);
                }
                if (skinC != null)
                {
                    float scaleC = Mathf.Lerp(CharacterSelectSmallSize, 0.01f, progress);
                    skinC.transform.localScale = new Vector3(scaleC, scaleC, scaleC);
                }
                if (skinD != null)
                {
                    float scaleD = Mathf.Lerp(0.01f, CharacterSelectSmallSize, progress);
                    skinD.transform.localScale = new Vector3(scaleD, scaleD, scaleD);
                }
            }

            // progress can pass 1 on the last frame. For example, at 60 fps each step adds about
            // 0.083, so twelve steps reach about 1.0.
            progress += Time.deltaTime * speed;
            yield return new WaitForEndOfFrame();
        }

        // The last Lerp step stops short of progress = 1, so final scales and positions are set exactly
        // here. The entry that left the view is also deactivated.
        if (left)
        {
            skinA.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            NGUITools.SetActive(skinA, false);

            skinB.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize);
            skinB.transform.localPosition = new Vector3(-CharacterSelectDistance, CharacterSelectHeight, CharacterSelectLargeSize);

            skinC.transform.localScale = new Vector3(CharacterSelectLargeSize, CharacterSelectLargeSize, CharacterSelectLargeSize);
            skinC.transform.localPosition = new Vector3(0, CharacterSelectHeight, -100);

            skinD.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize);
        }
        else
        {
            skinA.transform.localScale = new Vector3(CharacterSelectLargeSize, CharacterSelectLargeSize, CharacterSelectLargeSize);
            skinA.transform.localPosition = new Vector3(0, CharacterSelectHeight, -100);

            skinB.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize);
            skinB.transform.localPosition = new Vector3(CharacterSelectDistance, CharacterSelectHeight, CharacterSelectLargeSize);

            skinC.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            NGUITools.SetActive(skinC, false);

            skinD.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize);
        }
        // Releases the lock, so MoveCurrentSkin accepts input again.
        moving--;
    }
    #endregion

    public override string ToString()
    {
        // With no format arguments, this returns the literal text.
        return string.Format("Costumes");
    }
}
