using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the stack of NGUI menus: the top menu is the one showing and receiving the back key. Also
/// starts and ends runs, forwards HUD updates to the play menu, and holds the coin bar, the
/// mission tabs and the shadow backdrop that menus ask for through their Requires* flags.
/// </summary>
public class NMenuManager : IMenuManager
{
	public enum PurchaseResult
	{
		SUCCESS,
		NOT_ENOUGH_COINS,
		NOT_ENOUGH_GEMS
	}

	private const float MISSION_TAB_TWEEN_TIME = 0.4f;
	private const float MISSION_TAB_STAGGER_TIME = 0.04f;
	private const int MENU_PARTICLE_COUNT = 20;

	#region Statics

	private static NMenuManager m_Manager;

	/// <summary>
	/// Found in the scene on first use, so menus may call it from their own Awake.
	/// </summary>
	public static NMenuManager Manager
	{
		get
		{
			if (m_Manager == null)
			{
				m_Manager = FindObjectOfType<NMenuManager>();
			}

			return m_Manager;
		}
	}

	/// <summary>
	/// An x position past the right edge of the screen, where menus park their tabs when hidden.
	/// </summary>
	public static float TabXOffscreenOffset = 768f;

	#endregion

	#region Scene objects

	public csGranRun m_GameRunner;

	public MenuMain m_MainMenu;
	public MenuPlay m_PlayMenu;
	public MenuPause m_PauseMenu;
	public MenuResurrection m_ResurrectionMenu;
	public MenuDeath m_DeathMenu;
	public MenuOptions m_OptionsMenu;
	public MenuStore m_MenuStore;
	public MenuMissions m_MissionsMenu;
	public MenuDailyTask m_DailyTaskMenu;
	public MenuAchievements m_AchievementsMenu;
	public MenuComingSoon m_ComingSoonMenu;
	public MenuDebug m_DebugMenu;
	public MenuCollectables m_CollectablesMenu;
	public MenuOfferWall m_OfferWallMenu;
	public MenuMoreCoins m_MoreCoinsMenu;
	public MenuGetJar m_GetJarMenu;
	public MenuMysteryBox m_MysteryBoxMenu;
	public MenuMysteryPrize m_MysteryPrizeMenu;
	public MenuResourcePackPromo m_ResourcePackPromoMenu;
	public MenuPromotion m_PromoMenu;
	public MenuDayPromo m_XmasMenu;
	public MenuBunnyPromo m_BunnyPromoMenu;
	public AVConsentForm m_ConsentForm;
	public MenuCostume m_CostumeMenu;

	public UIAtlas CrossplatformAtlas;

	public GameObject ShadowBackground;

	/// <summary>
	/// Coin bar; its child "CoinsLabel" shows the balance.
	/// </summary>
	public GameObject CoinsPanel;

	/// <summary>
	/// Coin and gem bar; children "CoinsLabel" and "GemsLabel".
	/// </summary>
	public GameObject CoinsGemsPanel;

	/// <summary>
	/// Holds the tabs "MissionTabA", "MissionTabB" and "MissionTabC", each with a
	/// "DescriptionLabel" and a "ProgressLabel".
	/// </summary>
	public GameObject MissionPanel;

	/// <summary>
	/// White full-screen flash shown while a paid resurrection takes effect.
	/// </summary>
	public GameObject ResurrectionWhiteBack;

	/// <summary>
	/// Carries the ParticleSystem of the menu sparkles.
	/// </summary>
	public GameObject MenuParticles;

	#endregion

	#region State

	public Stack<IMenu> MenuStack = new Stack<IMenu>();

	/// <summary>
	/// Set by the death menu's Play Again so a second tap cannot restart twice; cleared when the
	/// next death menu or the main menu shows.
	/// </summary>
	public bool pressedPlayAgain;

	/// <summary>
	/// True while the mission tabs slide in or out.
	/// </summary>
	public bool MissionsAnimating;

	private readonly List<IDialog> m_Dialogs = new List<IDialog>();

	private UILabel m_CoinsPanelCoinsLabel;
	private UILabel m_CoinsGemsPanelCoinsLabel;
	private UILabel m_CoinsGemsPanelGemsLabel;
	private ParticleSystem m_MenuParticleSystem;

	private static readonly string[] MissionTabNames = { "MissionTabA", "MissionTabB", "MissionTabC" };
	private GameObject[] m_MissionTabs;
	private UILabel[] m_MissionDescriptionLabels;
	private UILabel[] m_MissionProgressLabels;
	private Vector3[] m_MissionTabRestPositions;
	private Coroutine m_ShowMissionTabsRoutine;

	#endregion

	#region Unity

	void Awake()
	{
		m_Manager = this;

		TabXOffscreenOffset = Mathf.Max(TabXOffscreenOffset, Screen.width);

		// Before any Start: MenuDayPromo.Start adds to the purchase handlers this sets.
		AGPurchases.Instance.Init();

		m_CoinsPanelCoinsLabel = FindChildComponent<UILabel>(CoinsPanel, "CoinsLabel");
		m_CoinsGemsPanelCoinsLabel = FindChildComponent<UILabel>(CoinsGemsPanel, "CoinsLabel");
		m_CoinsGemsPanelGemsLabel = FindChildComponent<UILabel>(CoinsGemsPanel, "GemsLabel");

		if (MenuParticles != null)
		{
			m_MenuParticleSystem = MenuParticles.GetComponent<ParticleSystem>();
		}

		m_MissionTabs = new GameObject[MissionTabNames.Length];
		m_MissionDescriptionLabels = new UILabel[MissionTabNames.Length];
		m_MissionProgressLabels = new UILabel[MissionTabNames.Length];
		m_MissionTabRestPositions = new Vector3[MissionTabNames.Length];
		for (int i = 0; i < MissionTabNames.Length; i++)
		{
			Transform tab = MissionPanel != null ? MissionPanel.transform.FindChild(MissionTabNames[i]) : null;
			if (tab != null)
			{
				m_MissionTabs[i] = tab.gameObject;
				m_MissionDescriptionLabels[i] = FindChildComponent<UILabel>(tab.gameObject, "DescriptionLabel");
				m_MissionProgressLabels[i] = FindChildComponent<UILabel>(tab.gameObject, "ProgressLabel");
				m_MissionTabRestPositions[i] = tab.localPosition;
			}
		}

		// Nothing shows until a menu is displayed.
		foreach (IMenu menu in AllMenus())
		{
			if (menu != null)
			{
				NGUITools.SetActive(menu.Panel, false);
			}
		}

		NGUITools.SetActive(ShadowBackground, false);
		NGUITools.SetActive(CoinsPanel, false);
		NGUITools.SetActive(CoinsGemsPanel, false);
		NGUITools.SetActive(MissionPanel, false);
		NGUITools.SetActive(ResurrectionWhiteBack, false);
	}

	void Start()
	{
		UpdateMenuCoinDisplay();

		StartCoroutine(DisplayFirstMenu());
	}

	/// <summary>
	/// Waits one frame, because MenuMain.Show needs what MenuMain.Start sets up.
	/// </summary>
	private IEnumerator DisplayFirstMenu()
	{
		yield return null;

		if (MenuStack.Count == 0)
		{
			DisplayMainMenu();
		}
	}

	void Update()
	{
		// The phone's back button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackButton();
		}

		if (MenuStack.Count > 0)
		{
			IMenu top = MenuStack.Peek();

			top.OnUpdate();

			if (Debug.isDebugBuild)
			{
				top.OnDebugUpdate();
			}
		}

		UpdateMenuRequirements();
	}

	private void OnBackButton()
	{
		// An open popup closes first.
		if (m_Dialogs.Count > 0)
		{
			m_Dialogs[m_Dialogs.Count - 1].Dismiss();
			return;
		}

		if (AVMsgBox.IsShowingDialog() || MenuStack.Count == 0)
		{
			return;
		}

		IMenu top = MenuStack.Peek();

		if (!top.IsAnimating)
		{
			top.OnBackButtonPressed();
		}
	}

	#endregion

	#region Menu stack

	public override void PopMenu()
	{
		PopMenu(true);
	}

	/// <summary>
	/// Hides and removes the top menu. With showPrevious false the menu below stays hidden,
	/// for a caller that displays another menu straight after.
	/// </summary>
	public void PopMenu(bool showPrevious)
	{
		if (MenuStack.Count == 0)
		{
			return;
		}

		HideMenu(MenuStack.Pop());

		if (showPrevious && MenuStack.Count > 0)
		{
			ShowMenu(MenuStack.Peek());
		}
	}

	/// <summary>
	/// Pushes menu and shows it. The current top is hidden, except under an overlay: the pause and
	/// resurrection menus show over the play HUD, the mystery box over the death menu, the consent
	/// form over any screen.
	/// </summary>
	private void DisplayMenu(IMenu menu)
	{
		if (MenuStack.Count > 0)
		{
			IMenu top = MenuStack.Peek();

			if (top == menu)
			{
				ShowMenu(menu);
				return;
			}

			if (!IsOverlayOf(menu, top))
			{
				HideMenu(top);
			}
		}

		MenuStack.Push(menu);
		ShowMenu(menu);

		UpdateMenuCoinDisplay();
	}

	private bool IsOverlayOf(IMenu menu, IMenu below)
	{
		return menu == m_ConsentForm || below == m_DeathMenu && menu == m_MysteryBoxMenu
			|| below == m_PlayMenu && (menu == m_PauseMenu || menu == m_ResurrectionMenu);
	}

	/// <summary>
	/// Pops, hiding them, every menu above bottom; all of them when bottom is not on the stack.
	/// </summary>
	private void PopDownTo(IMenu bottom)
	{
		while (MenuStack.Count > 0 && MenuStack.Peek() != bottom)
		{
			HideMenu(MenuStack.Pop());
		}
	}

	/// <summary>
	/// A menu whose panel is already up is not shown again (the play HUD under a closed pause
	/// menu, or the main menu a caller popped back to).
	/// </summary>
	private void ShowMenu(IMenu menu)
	{
		if (menu.Panel == null || !menu.Panel.activeSelf)
		{
			menu.Show();
		}
	}

	private void HideMenu(IMenu menu)
	{
		if (menu.Panel == null || menu.Panel.activeSelf)
		{
			menu.Hide();
		}
	}

	private static T FindChildComponent<T>(GameObject parent, string childName) where T : Component
	{
		if (parent == null)
		{
			return null;
		}

		Transform child = parent.transform.FindChild(childName);
		return child != null ? child.GetComponent<T>() : null;
	}

	private IEnumerable<IMenu> AllMenus()
	{
		return new IMenu[]
		{
			m_MainMenu, m_PlayMenu, m_PauseMenu, m_ResurrectionMenu, m_DeathMenu, m_OptionsMenu,
			m_MenuStore, m_MissionsMenu, m_DailyTaskMenu, m_AchievementsMenu, m_ComingSoonMenu,
			m_DebugMenu, m_CollectablesMenu, m_OfferWallMenu, m_MoreCoinsMenu, m_GetJarMenu,
			m_MysteryBoxMenu, m_MysteryPrizeMenu, m_ResourcePackPromoMenu, m_PromoMenu, m_XmasMenu,
			m_BunnyPromoMenu, m_ConsentForm, m_CostumeMenu
		};
	}

	#endregion

	#region Display

	/// <summary>
	/// Returns to the main menu at the bottom of the stack.
	/// </summary>
	public override void DisplayMainMenu()
	{
		pressedPlayAgain = false;

		PopDownTo(m_MainMenu);

		if (MenuStack.Count == 0)
		{
			MenuStack.Push(m_MainMenu);
		}

		ShowMenu(m_MainMenu);

		UpdateMenuCoinDisplay();
	}

	/// <summary>
	/// The HUD always sits straight on the main menu, whichever menu started the run.
	/// </summary>
	public override void DisplayPlayMenu()
	{
		PopDownTo(m_MainMenu);

		DisplayMenu(m_PlayMenu);
	}

	public override void DisplayPauseMenu()
	{
		DisplayMenu(m_PauseMenu);
	}

	public void OpenResurrectionMenu()
	{
		DisplayMenu(m_ResurrectionMenu);
	}

	/// <summary>
	/// Called as the run ends, before GameState becomes Death: the HUD and the resurrection
	/// prompt go, the death menu shows.
	/// </summary>
	public void OnDeathMenuShow()
	{
		while (MenuStack.Count > 0 &&
		       (MenuStack.Peek() == m_PlayMenu || MenuStack.Peek() == m_ResurrectionMenu))
		{
			HideMenu(MenuStack.Pop());
		}

		pressedPlayAgain = false;

		DisplayMenu(m_DeathMenu);
	}

	public override void DisplayOptionsMenu()
	{
		DisplayMenu(m_OptionsMenu);
	}

	public override void DisplayStoreMenu()
	{
		DisplayMenu(m_MenuStore);
	}

	public override void DisplayMissionsMenu()
	{
		DisplayMenu(m_MissionsMenu);
	}

	public override void DisplayDailyTaskMenu()
	{
		DisplayMenu(m_DailyTaskMenu);
	}

	public override void DisplayAchievementsMenu()
	{
		DisplayMenu(m_AchievementsMenu);
	}

	public override void DisplayMoreCoinsMenu()
	{
		DisplayMenu(m_MoreCoinsMenu);
	}

	/// <summary>
	/// Opens the coins menu and goes on to buy the resource pack.
	/// </summary>
	public void DisplayMoreCoinsWithResourcesPack()
	{
		DisplayMoreCoinsMenu();

		StartCoroutine(m_MoreCoinsMenu.InitBuyResourcesPack());
	}

	public override void DisplayGetJarMenu()
	{
		DisplayMenu(m_GetJarMenu);
	}

	public void DisplayComingSoonMenu()
	{
		DisplayMenu(m_ComingSoonMenu);
	}

	public void DisplayDebugMenu()
	{
		DisplayMenu(m_DebugMenu);
	}

	public void DisplayCollectableMenu()
	{
		DisplayMenu(m_CollectablesMenu);
	}

	public void DisplayOfferWall()
	{
		DisplayMenu(m_OfferWallMenu);
	}

	public void DisplayMysteryBox()
	{
		DisplayMenu(m_MysteryBoxMenu);
	}

	public void DisplayMysteryPrizeMenu()
	{
		DisplayMenu(m_MysteryPrizeMenu);
	}

	public void DisplayResourcePackPromoMenu()
	{
		DisplayMenu(m_ResourcePackPromoMenu);
	}

	public void DisplayPromotionMenu()
	{
		DisplayMenu(m_PromoMenu);
	}

	public void DisplayXmasMenu()
	{
		DisplayMenu(m_XmasMenu);
	}

	public void DisplayEasterBunny()
	{
		DisplayMenu(m_BunnyPromoMenu);
	}

	public void DisplayConsentForm()
	{
		DisplayMenu(m_ConsentForm);
	}

	public void DisplayCostumePanel()
	{
		DisplayMenu(m_CostumeMenu);
	}

	/// <summary>
	/// Opens the costume menu; with selectCharacter it turns to the character with that ID.
	/// </summary>
	public void DisplayCostumePanel(int characterID, bool selectCharacter)
	{
		DisplayMenu(m_CostumeMenu);

		if (selectCharacter)
		{
			AGCharacterData[] ordered = AGCharacterData.GetOrderedCharacters();

			for (int i = 0; i < ordered.Length; i++)
			{
				if (ordered[i].ID == characterID)
				{
					m_CostumeMenu.ForceSkinSelect(i);
					break;
				}
			}
		}
	}

	public void DisplayCostumePanel(int characterID, bool selectCharacter, bool isMainMenu)
	{
		m_CostumeMenu.isMainMenu = isMainMenu;

		DisplayCostumePanel(characterID, selectCharacter);
	}

	#endregion

	#region Getters

	public MenuMain GetMainMenu()
	{
		return m_MainMenu;
	}

	public MenuDeath GetDeathMenu()
	{
		return m_DeathMenu;
	}

	public MenuCostume GetCostumeMenu()
	{
		return m_CostumeMenu;
	}

	public MenuPromotion GetPromoMenu()
	{
		return m_PromoMenu;
	}

	public AVConsentForm GetConsentForm()
	{
		return m_ConsentForm;
	}

	public MenuResourcePackPromo GetResourcePackPromoMenu()
	{
		return m_ResourcePackPromoMenu;
	}

	public MenuMoreCoins GetMoreCoinsMenu()
	{
		return m_MoreCoinsMenu;
	}

	public MenuMysteryBox GetMysteryMenu()
	{
		return m_MysteryBoxMenu;
	}

	public MenuOfferWall GetOfferWall()
	{
		return m_OfferWallMenu;
	}

	public MenuCollectables GetCollectablesMenu()
	{
		return m_CollectablesMenu;
	}

	#endregion

	#region Game flow

	/// <summary>
	/// Starts a run first, so the HUD shows with the game already playing.
	/// </summary>
	public void PlayGame()
	{
		m_GameRunner.StartNewGame();

		DisplayPlayMenu();
	}

	/// <summary>
	/// Rebuilds the track and starts a new run; the caller shows the HUD.
	/// </summary>
	public void RestartGame()
	{
		m_GameRunner.RunAgain();
	}

	public void EndGame()
	{
		m_GameRunner.EndGame();

		GameData.GameState = GameState.Menu;
	}

	/// <summary>
	/// Counts down on the HUD before play resumes after the pause menu.
	/// </summary>
	public void SetPlayResumeCountdown()
	{
		m_PlayMenu.StartCoroutine(m_PlayMenu.WaitForPauseResume());
	}

	#endregion

	#region HUD

	public void UpdateCoinDisplay()
	{
		m_PlayMenu.UpdateCoinDisplay();
	}

	public void UpdateMultiplierDisplay()
	{
		m_PlayMenu.UpdateMultiplierDisplay();
	}

	public void OnHideStartingConsumables()
	{
		m_PlayMenu.HideStartingConsumables();
	}

	public void OnResurrectionUsed()
	{
		m_PlayMenu.UpdateResurrectionDisplay();
	}

	public void SendNotification(string title, string message, string iconName)
	{
		m_PlayMenu.DisplayNotification(title, message, iconName);
	}

	public void OpenResurrectionWhiteBack()
	{
		NGUITools.SetActive(ResurrectionWhiteBack, true);
	}

	public void CloseResurrectionWhiteBack()
	{
		NGUITools.SetActive(ResurrectionWhiteBack, false);
	}

	/// <summary>
	/// A burst of sparkles at a world position, e.g. over a label that finished counting up.
	/// </summary>
	public void FireMenuParticles(Vector3 position)
	{
		if (m_MenuParticleSystem == null)
		{
			return;
		}

		m_MenuParticleSystem.transform.position = position;
		m_MenuParticleSystem.Emit(MENU_PARTICLE_COUNT);
	}

	#endregion

	#region Money

	/// <summary>
	/// Takes amount coins when the player has them. Otherwise nothing is taken and the player is
	/// offered the coins menu.
	/// </summary>
	public PurchaseResult CanSpendAmountAndPurchase(int amount)
	{
		int coins = PlayerData.Coins;

		if (amount <= coins)
		{
			PlayerData.Coins = coins - amount;
			GameData.CoinsToSpend = PlayerData.Coins;

			UpdateMenuCoinDisplay();

			Mission.AddProgressToMissions(MissionType.SpendCoins, amount);

			return PurchaseResult.SUCCESS;
		}

		if (!AVMsgBox.IsShowingDialog())
		{
			int coinsNeeded = amount - coins;

			AVMsgBox.Show("NOT ENOUGH COINS!",
			              "You need an extra " + coinsNeeded.ToString("N0") + " coins to afford this. Do you want to get more coins?",
			              AVMsgBoxType.YES_NO,
			              OnNotEnoughCoinsResponse);
		}

		return PurchaseResult.NOT_ENOUGH_COINS;
	}

	private void OnNotEnoughCoinsResponse(AVMsgBoxResponse response)
	{
		if (response == AVMsgBoxResponse.YES)
		{
			DisplayMoreCoinsMenu();
		}
	}

	/// <summary>
	/// Takes amount gems when the player has them; the caller handles a shortfall.
	/// </summary>
	public PurchaseResult CanSpendGemAmountAndPurchase(int amount)
	{
		int gems = PlayerData.Gems;

		if (amount <= gems)
		{
			PlayerData.Gems = gems - amount;
			GameData.GemsToSpend = PlayerData.Gems;

			UpdateMenuCoinDisplay();

			return PurchaseResult.SUCCESS;
		}

		return PurchaseResult.NOT_ENOUGH_GEMS;
	}

	/// <summary>
	/// Refreshes the coin bar from the saved balance.
	/// </summary>
	public void UpdateMenuCoinDisplay()
	{
		string coins = PlayerData.Coins.ToString("N0");
		string gems = PlayerData.Gems.ToString("N0");

		if (m_CoinsPanelCoinsLabel != null)
		{
			m_CoinsPanelCoinsLabel.text = coins;
		}

		if (m_CoinsGemsPanelCoinsLabel != null)
		{
			m_CoinsGemsPanelCoinsLabel.text = coins;
		}

		if (m_CoinsGemsPanelGemsLabel != null)
		{
			m_CoinsGemsPanelGemsLabel.text = gems;
		}
	}

	#endregion

	#region Shared panels

	/// <summary>
	/// Shows the backdrop, coin bar and mission tabs the top menu asks for.
	/// </summary>
	private void UpdateMenuRequirements()
	{
		IMenu top = MenuStack.Count > 0 ? MenuStack.Peek() : null;

		SetPanelActive(ShadowBackground, top != null && top.RequiresShadowBackground);
		SetPanelActive(CoinsGemsPanel, top != null && top.RequiresCoinsGemsShown);
		SetPanelActive(CoinsPanel, top != null && top.RequiresCoinsShown && !top.RequiresCoinsGemsShown);

		if (MissionPanel == null)
		{
			return;
		}

		bool missionsRequired = top != null && top.RequiresMissionPanel;

		if (missionsRequired && !MissionPanel.activeSelf)
		{
			NGUITools.SetActive(MissionPanel, true);
			m_ShowMissionTabsRoutine = StartCoroutine(AnimateShowMissionTabs());
		}
		else if (!missionsRequired && MissionPanel.activeSelf && !MissionsAnimating)
		{
			NGUITools.SetActive(MissionPanel, false);
		}
	}

	private void SetPanelActive(GameObject panel, bool active)
	{
		if (panel != null && panel.activeSelf != active)
		{
			NGUITools.SetActive(panel, active);
			UpdateMenuCoinDisplay();
		}
	}

	#endregion

	#region Missions

	/// <summary>
	/// Slides the mission tabs in from the right, one after another.
	/// </summary>
	private IEnumerator AnimateShowMissionTabs()
	{
		MissionsAnimating = true;

		UpdateMissionTabs();

		for (int i = 0; i < m_MissionTabs.Length; i++)
		{
			if (m_MissionTabs[i] != null)
			{
				Vector3 rest = m_MissionTabRestPositions[i];
				m_MissionTabs[i].transform.localPosition = new Vector3(TabXOffscreenOffset, rest.y, rest.z);
			}
		}

		for (int i = 0; i < m_MissionTabs.Length; i++)
		{
			if (m_MissionTabs[i] != null)
			{
				AVUtility.TweenPositionEaseInOut(m_MissionTabs[i], MISSION_TAB_TWEEN_TIME, m_MissionTabRestPositions[i]);
			}

			yield return new WaitForSeconds(MISSION_TAB_STAGGER_TIME);
		}

		yield return new WaitForSeconds(MISSION_TAB_TWEEN_TIME);

		MissionsAnimating = false;
		m_ShowMissionTabsRoutine = null;
	}

	/// <summary>
	/// Slides the mission tabs off to the right, last tab first; ends when they are off screen.
	/// </summary>
	public IEnumerator AnimateHideMissionTabs()
	{
		if (m_ShowMissionTabsRoutine != null)
		{
			StopCoroutine(m_ShowMissionTabsRoutine);
			m_ShowMissionTabsRoutine = null;
		}

		MissionsAnimating = true;

		for (int i = m_MissionTabs.Length - 1; i >= 0; i--)
		{
			if (m_MissionTabs[i] != null)
			{
				Vector3 rest = m_MissionTabRestPositions[i];
				AVUtility.TweenPositionEaseInOut(m_MissionTabs[i], MISSION_TAB_TWEEN_TIME, new Vector3(TabXOffscreenOffset, rest.y, rest.z));
			}

			yield return new WaitForSeconds(MISSION_TAB_STAGGER_TIME);
		}

		yield return new WaitForSeconds(MISSION_TAB_TWEEN_TIME);

		MissionsAnimating = false;
	}

	/// <summary>
	/// Writes the current set's missions on the tabs; they are blank once every set is done.
	/// </summary>
	private void UpdateMissionTabs()
	{
		MissionSet current = null;
		if (Mission.CurrentMissionIndex < Mission.MissionSets.Length)
		{
			current = Mission.MissionSets[Mission.CurrentMissionIndex];
		}

		FillMissionTab(0, current != null ? current.MissionA : null);
		FillMissionTab(1, current != null ? current.MissionB : null);
		FillMissionTab(2, current != null ? current.MissionC : null);
	}

	private void FillMissionTab(int index, Mission mission)
	{
		if (m_MissionDescriptionLabels[index] != null)
		{
			m_MissionDescriptionLabels[index].text = mission != null ? Mission.GenerateDescriptionFromMission(mission) : string.Empty;
		}

		if (m_MissionProgressLabels[index] != null)
		{
			m_MissionProgressLabels[index].text = mission != null
				? ((int)mission.Progress).ToString("N0") + "/" + ((int)mission.Goal).ToString("N0")
				: string.Empty;
		}
	}

	#endregion

	#region Dialogs

	public void RegisterDialog(IDialog dialog)
	{
		if (!m_Dialogs.Contains(dialog))
		{
			m_Dialogs.Add(dialog);
		}
	}

	public void UnregisterDialog(IDialog dialog)
	{
		m_Dialogs.Remove(dialog);
	}

	#endregion
}
