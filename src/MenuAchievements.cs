/*
 * Drives the achievements screen. Start wires the back and leaderboard buttons and finds each
 * tab's icon and labels under its parent object. Each Show then refreshes the icons and player
 * statistics and slides the button row up from below. The m_Animating flag is set by both slide
 * coroutines, so the button handlers ignore clicks until a 0.4-second slide ends. Back slides the
 * row down and then pops the menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuAchievements : IMenu
{
	public ButtonEventHandler BackButton;
	public ButtonEventHandler GameCenterButton;
	public UILabel BestScore;
	public UILabel MostCoins;
	public UILabel FarthestDistance;
	public UILabel TotalCoins;
	public UILabel TotalDistance;
	public UIPanel ScrollPanel;
	public GameObject ButtonParentObject;
	public AchievementTab[] Achievements;

	/// <summary>
	/// Local offsets applied in Start to every tab's icon, title and description, replacing
	/// whatever positions the prefab had.
	/// </summary>
	private static Vector3 AchievementIconPos = new Vector3(-90f, 0f, 0f);
	private static Vector3 AchievementTitlePos = new Vector3(-90f, 14.5f, 0f);
	private static Vector3 AchievementDescPos = new Vector3(-86f, -15.5f, 0f);

	private void Start()
	{
		BackButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
		GameCenterButton.GetComponent<ButtonEventHandler>().onTouchUpInside += GameCenterButtonOnClick;

		for (int i = 0; i < this.Achievements.Length; i++)
		{
			AchievementTab tab = this.Achievements[i];
			// Tabs without a parent object are only logged, and their Icon, Title and Desc stay
			// unassigned.
			if (tab.ParentObject != null)
			{
				tab.Icon = tab.ParentObject.transform.FindChild("AchievementIcon").gameObject.GetComponent<UISprite>();
				tab.Icon.transform.localPosition = AchievementIconPos;
				tab.Title = tab.ParentObject.transform.FindChild("Title").gameObject.GetComponent<UILabel>();
				tab.Title.transform.localPosition = AchievementTitlePos;
				tab.Desc = tab.ParentObject.transform.FindChild("Desc").gameObject.GetComponent<UILabel>();
				tab.Desc.transform.localPosition = AchievementDescPos;
			}
			else
			{
				TorriRo.Debug.Trace("MenuAchievements", "Achievement [" + i +"] parent object null!!!!", LogType.Error);
			}
		}
	}

	public override void Show()
	{
		// Tabs are paired with AchievementData.Achievements by index, so that array needs at least
		// as many entries as there are tabs. An achievement counts as earned once Progress reaches
		// Goal, e.g. 10 of 10.
		for (int i = 0; i < this.Achievements.Length; i++)
		{
			AchievementData.Achievement ach = AchievementData.Achievements[i];
			if (ach.Progress >= ach.Goal)
			{
				this.Achievements[i].Icon.spriteName = "achievement-icon2";
			}
			else
			{
				this.Achievements[i].Icon.spriteName = "achievement-icon-disabled";
			}
		}

		// N0 adds group separators and drops decimals, so 12345 shows as 12,345 in a culture that
		// uses commas; distances also get an m suffix.
		BestScore.text = PlayerData.BestScore.ToString("N0");
		MostCoins.text = PlayerData.MostCoins.ToString("N0");
		FarthestDistance.text = PlayerData.FurthestDistance.ToString("N0") + "m";
		TotalCoins.text = PlayerData.TotalCoins.ToString("N0");
		TotalDistance.text = PlayerData.TotalDistance.ToString("N0") + "m";

		base.Show();

		// The advert is hidden only while the tutorial is running.
		if (GameData.IsInTutorial)
		{
			AVAdwhirlManager.Instance.HideAdvert();
		}

		StartCoroutine(AnimatedShow());
		AchievementData.SendAchievementsToGameCenter();

		// On every Show the leaderboard button is restyled to the cross-platform atlas's Google
		// Play sprites for its normal, hover and pressed states.
		UIImageButton imgButton = GameCenterButton.GetComponent<UIImageButton>();
		imgButton.GetComponentInChildren<UISprite>().atlas = NMenuManager.Manager.CrossplatformAtlas;
		imgButton.normalSprite = "button3-googleplay";
		imgButton.hoverSprite = "button3-googleplay";
		imgButton.pressedSprite = "button3-googleplay-press";
		imgButton.GetComponentInChildren<UISprite>().spriteName = "button3-googleplay";
	}

	private IEnumerator AnimatedShow()
	{
		m_Animating = true;

		// The row starts 240 units below its rest position and tweens to the origin. The
		// 0.4-second wait matches the tween, so the flag clears as the slide ends.
		ButtonParentObject.transform.localPosition = new Vector3(0f, -240f, 0f);
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0f, 0f, 0f));
		yield return new WaitForSeconds(0.4f);

		m_Animating = false;
		yield break;
	}

	private IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;

		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0f, -240f, 0f));
		yield return new WaitForSeconds(0.4f);

		// finishAction runs only after the slide-out completes, and the flag is cleared after it.
		finishAction();
		m_Animating = false;
		yield break;
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		if (!m_Animating)
		{
			AudioManager.PlayMenuBack();
			this.StartCoroutine(this.AnimatedHide(() =>
				{
					NMenuManager.Manager.PopMenu();
				}));
		}
	}

	private void GameCenterButtonOnClick(object sender, EventArgs e)
	{
		if (!m_Animating)
		{
			AVGameCenterUnity.ShowLeaderboards();
			AudioManager.PlayMenuForward();

			Flurry.TrackEvent("OpenGameCenter", "Achievements", "Location");
		}
	}

	/// <summary>
	/// The hardware back button goes through the same click path, so it is also ignored while
	/// animating.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return string.Format("Achievements");
	}

	/// <summary>
	/// Serializable so tabs can be set in the inspector; only ParentObject needs setting, because
	/// Start fills the rest.
	/// </summary>
	[Serializable]
	public class AchievementTab
	{
		public GameObject ParentObject;
		public UISprite Icon;
		public UILabel Title;
		public UILabel Desc;
	}
}
