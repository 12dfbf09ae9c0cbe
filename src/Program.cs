using System;
using UnityEngine;

/// <summary>
/// The start: registers the game's two scenes with the engine's player, loads the loading scene
/// and runs the player loop on the typed commands of standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		RegisterScenes();
		Application.LoadLevel("Loading");
		Player.Run(Console.In, Console.Out);
	}

	public static void RegisterScenes()
	{
		Player.RegisterScene("Loading", BuildLoadingScene);
		Player.RegisterScene("Demo", BuildGameScene);
	}

	static void BuildLoadingScene()
	{
		Add<LoadGame>("LoadGame");
	}

	/// <summary>
	/// What the game's scene holds, in the order the objects wake.
	/// </summary>
	static void BuildGameScene()
	{
		Add<PoolingManager>("PoolingManager");
		Add<InputManager>("InputManager");
		csGranRun run = Add<csGranRun>("csGranRun");
		// The monthly collectables run until the end of this month's update; month 0 is no date.
		DateTime nextMonth = DateTime.Now.AddMonths(1);
		run.monthlyCutOff = new csGranRun.AGDate { year = nextMonth.Year, month = nextMonth.Month, day = 1 };
		run.monthlyArt = Add<MonthlyUpdateContainer>("MonthlyArt");
		// This build is the Christmas update: the newest theme, with its twelve days and collectables.
		run.monthlyArt.theme = AGTheme.ThemeEnum.XMAS;
		// The art set with obstacle tiles is the one that brings corners, junctions, punks and ledges.
		run.monthlyArt.ArtSets = new csGranRun.AGArtSet[] { new csGranRun.AGArtSet { Name = "Default", UseObstacleTiles = true } };
		// The start tile holds the cutscene object that the first cell looks for.
		run.monthlyArt.StartTile = new GameObject("StartTile");
		new GameObject("CutsceneAnimationObject").AddComponent<CutsceneAnimationObject>().transform.SetParent(run.monthlyArt.StartTile.transform);
		GamePlayer player = Add<GamePlayer>("GamePlayer");
		// Skins without a resource path find their mesh prefab by ID (the art itself is blank); the
		// first character of an ID is the one the lookups find.
		player.PlayerMeshPrefabNames = new string[38];
		foreach (AGCharacterData c in AGCharacterData.StaticList)
			player.PlayerMeshPrefabNames[c.ID] = player.PlayerMeshPrefabNames[c.ID] ?? c.PrefabName;
		Add<GameCoinManager>("GameCoinManager");
		Add<ChavManager>("ChavManager");

		// The main camera follows the runner and plays the music.
		Camera camera = Add<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<AudioSource>();
		camera.gameObject.AddComponent<csSmoothFollow>();
		Add<CameraManager>("CameraManager");
		Add<AudioManager>("AudioManager");

		Add<NGUIResolutionManager>("UI Root");
		Add<NMenuManager>("NMenuManager");
		Add<DailyTaskManager>("DailyTaskManager");
		Add<AVFacebookManager>("AVFacebookManager");
		Add<AVHouseAdManager>("AVHouseAdManager");
		Add<GranRunCharacters>("GranRunCharacters");
		Add<MysterySpreadsheet>("MysterySpreadsheet");

		// The screens where coins are spent or won show the coin and gem bar.
		MenuMain main = Menu<MenuMain>("MainMenu");
		main.RequiresCoinsGemsShown = true;
		main.wobbleTween = Idle<TweenScale>(main.Panel, "wobbleTween");
		// The main menu takes the twelve days' data itself, in the Christmas theme only.
		Player.LeaveEmpty(main, "xmasPromoData");
		MenuPlay play = Menu<MenuPlay>("PlayMenu");
		// The resurrection count sits on its panel, which the HUD hides at 0.
		play.ResurrectionPanelSprite = Part(play.Panel, "ResurrectionPanelSprite");
		play.ResurrectionLabel = Child<UILabel>(play.ResurrectionPanelSprite, "ResurrectionLabel");
		// The pause screen shows the mission tabs, as the missions screen does.
		Menu<MenuPause>("PauseMenu").RequiresMissionPanel = true;
		MenuDeath death = Menu<MenuDeath>("DeathMenu");
		// The death screen picks one of these costumes to show (their art is blank).
		death.costumeNames = new string[] { "DefaultGran" };
		death.SocialTabPositionTween = Idle<TweenPosition>(death.Panel, "SocialTab");
		Menu<MenuResurrection>("ResurrectionMenu");
		Menu<MenuOptions>("OptionsMenu");
		MenuStore store = Menu<MenuStore>("StoreMenu");
		store.RequiresCoinsGemsShown = true;
		// The consumables' prices are scene text: each the price its buy handler charges.
		store.DoubleJumpProduct = Consumable(store.Panel, "DoubleJumpProduct", PlayerData.DoubleJumpPrice);
		store.ResurrectionProduct = Consumable(store.Panel, "ResurrectionProduct", PlayerData.ResurrectionPrice);
		store.SuperResurrectionProduct = Consumable(store.Panel, "SuperResurrectionProduct", PlayerData.SuperResurrectionPrice);
		store.BoostProduct = Consumable(store.Panel, "BoostProduct", PlayerData.BoostPrice);
		store.SuperBoostProduct = Consumable(store.Panel, "SuperBoostProduct", PlayerData.SuperBoostPrice);
		MenuCostume costume = Menu<MenuCostume>("CostumeMenu");
		costume.RequiresCoinsGemsShown = true;
		// The price shows on the money panel, which owned and special costumes hide.
		costume.MoneyParent = Part(costume.Panel, "MoneyParent");
		costume.CoinLabel = Child<UILabel>(costume.MoneyParent, "CoinLabel");
		// The row of selection dots starts with one, which the menu copies for each costume.
		costume.SelectionDots.Add(Child<UISprite>(costume.Panel, "SelectionDot"));
		// One token picture per token costume.
		costume.tokenObjects = new GameObject[4];
		// The missions screen shows the current set on the manager's mission tabs.
		Menu<MenuMissions>("MissionsMenu").RequiresMissionPanel = true;
		// One tab for each achievement, showing its title and description.
		MenuAchievements achievements = Menu<MenuAchievements>("AchievementsMenu");
		achievements.Achievements = new MenuAchievements.AchievementTab[AchievementData.Achievements.Length];
		for (int i = 0; i < achievements.Achievements.Length; i++)
			achievements.Achievements[i] = AchievementTab(achievements.Panel, i);
		Menu<MenuDailyTask>("DailyTaskMenu");
		MenuCollectables collectables = Menu<MenuCollectables>("CollectablesMenu");
		// The run's collect panel, and the prize text sliding in over the run.
		collectables.gameCollectableHUD = Part(play.Panel, "CollectPanel");
		play.CollectPanelLabel = Child<UILabel>(collectables.gameCollectableHUD, "CollectPanelLabel");
		collectables.wonTierTween = Idle<TweenPosition>(play.Panel, "wonTierTween");
		collectables.wonTierText = Child<UILabel>(collectables.wonTierTween.gameObject, "wonTierText");
		// One backdrop and one prize button per reward tier.
		collectables.prizeBackdrops = new UISprite[4];
		collectables.prizeButtons = new GameObject[4];
		// The coins menu sells coins and gems, so it shows the coin and gem bar.
		Menu<MenuMoreCoins>("MoreCoinsMenu").RequiresCoinsGemsShown = true;
		Menu<MenuOfferWall>("OfferWallMenu");
		Menu<MenuGetJar>("GetJarMenu");
		MenuMysteryBox box = Menu<MenuMysteryBox>("MysteryBoxMenu");
		// One reward object per RewardType (Coins2 too) and one token object per token character.
		box.rewardObject = new GameObject[9];
		box.characterTokenObjects = new GameObject[4];
		MenuMysteryPrize prize = Menu<MenuMysteryPrize>("MysteryPrizeMenu");
		prize.RequiresCoinsGemsShown = true;
		// The prize screen opens from its corner button on the main menu (MenuMain lays it out).
		prize.openPopup = Child<ButtonEventHandler>(main.Panel, "openPopup");
		Menu<MenuPromotion>("PromotionMenu");
		Menu<MenuResourcePackPromo>("ResourcePackPromoMenu");
		MenuDayPromo xmas = Menu<MenuDayPromo>("XmasMenu");
		// The twelve days of Christmas: a stamp a calendar day on twelve day tiles, then the Snowman.
		xmas.characterPromo = MenuDayPromo.CharacterPromo.Xmas;
		xmas.promoDays = 12;
		xmas.dayPromoData = Add<DayPromoData>("XmasPromoData");
		xmas.dayPromoData.promoName = "Xmas";
		xmas.dayPromoData.dayAmount = 12;
		xmas.DayObjects = Pieces(xmas.Panel, "Day", 12, "Tick", "Number", "CoinStar");
		xmas.LabelTags = Pieces(xmas.Panel, "LabelTag", 2);
		xmas.DaysRemainingTextPieces = Pieces(xmas.Panel, "DaysRemainingText", 2);
		Menu<MenuBunnyPromo>("EasterBunnyMenu");
		Menu<MenuComingSoon>("ComingSoonMenu");
		// The debug screen has one button a product.
		Menu<MenuDebug>("DebugMenu").btn_IAPs = new ButtonEventHandler[AVInAppUnity.PurchaseList.Length];
		Menu<MenuDynamicAd>("DynamicAdMenu");
		Menu<MenuWhatsNew>("WhatsNewMenu");
		Menu<MenuWebPopup>("WebPopupMenu");
		Menu<MenuWebBranding>("WebBrandingMenu");
		Menu<BarbarianInfoPanel>("BarbarianInfoPanel");
		Menu<MenuFreeGemsInfoPanel>("FreeGemsInfoPanel");
		Menu<AVConsentForm>("ConsentForm");
		DailyEventPopup popup = Add<DailyEventPopup>("DailyEventPopup");
		popup.PanelParent = Hidden(popup.gameObject, "PanelParent");
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		T child = Add<T>(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// The scene's tweens wait, disabled, until the code plays them.
	/// </summary>
	static T Idle<T>(GameObject parent, string name) where T : UITweener
	{
		T tween = Child<T>(parent, name);
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// A menu sits on an always-active object; its Panel child, hidden at first, is shown with it.
	/// </summary>
	static T Menu<T>(string name) where T : IMenu
	{
		T menu = Add<T>(name);
		menu.Panel = Hidden(menu.gameObject, "Panel");
		return menu;
	}

	/// <summary>
	/// Count numbered pieces of a picture, each holding the named parts.
	/// </summary>
	static GameObject[] Pieces(GameObject parent, string name, int count, params string[] parts)
	{
		GameObject[] pieces = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			pieces[i] = new GameObject(name + (i + 1));
			pieces[i].transform.SetParent(parent.transform);
			foreach (string part in parts)
				new GameObject(part).transform.SetParent(pieces[i].transform);
		}
		return pieces;
	}

	/// <summary>
	/// A store product whose price label shows the given price.
	/// </summary>
	static MenuStore.StoreProduct Consumable(GameObject panel, string name, int price)
	{
		MenuStore.StoreProduct product = new MenuStore.StoreProduct();
		product.OnClickHandler = Child<ButtonEventHandler>(Part(panel, name), "ParentObject");
		product.ParentObject = product.OnClickHandler.gameObject;
		product.DescriptionLabel = Child<UILabel>(product.ParentObject, "ItemDescriptionLabel");
		product.QuantityLabel = Child<UILabel>(product.ParentObject, "QuantityLabel");
		product.PriceLabel = Child<UILabel>(product.ParentObject, "PriceLabel");
		product.PriceLabel.text = price.ToString("N0");
		return product;
	}

	/// <summary>
	/// The tab of achievement i: its icon, title and description.
	/// </summary>
	static MenuAchievements.AchievementTab AchievementTab(GameObject panel, int i)
	{
		MenuAchievements.AchievementTab tab = new MenuAchievements.AchievementTab();
		tab.ParentObject = Part(panel, "Achievement" + (i + 1));
		tab.Icon = Child<UISprite>(tab.ParentObject, "AchievementIcon");
		tab.Title = Child<UILabel>(tab.ParentObject, "Title");
		tab.Title.text = AchievementData.Achievements[i].Title;
		tab.Desc = Child<UILabel>(tab.ParentObject, "Desc");
		tab.Desc.text = AchievementData.Achievements[i].Description;
		return tab;
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject part = new GameObject(name);
		part.transform.SetParent(parent.transform);
		return part;
	}

	static GameObject Hidden(GameObject parent, string name)
	{
		GameObject child = Part(parent, name);
		child.SetActive(false);
		return child;
	}
}
