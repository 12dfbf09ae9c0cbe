using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Missions menu that shows completion counts, slides its buttons in and out, and leaves only after
/// the hide animation finishes.
/// </summary>
public class MenuMissions : IMenu
{
	public ButtonEventHandler BackButton;

	public ButtonEventHandler AchievementsButton;

	public ButtonEventHandler PlayButton;

	public GameObject ButtonParentObject;

	public UILabel AchievementsLabel;
	public UILabel MissionLabel;
	public UILabel TotalMultiplierLabel;

	public UILabel lbl_FinishedMission;


	private void Start()
	{
		// Handlers are attached once here, so Show can run repeatedly without stacking duplicate
		// subscriptions.
		BackButton.gameObject.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;

		AchievementsButton.gameObject.GetComponent<ButtonEventHandler>().onTouchUpInside += AchievementsButtonOnClick;

		PlayButton.gameObject.GetComponent<ButtonEventHandler>().onTouchUpInside += PlayButtonOnClick;

	}





	public override void Show()
	{
		base.Show();

		UpdateAllMissionTabs();

		StartCoroutine(AnimatedShow());

		// The new-mission tag is cleared once the player has actually opened this menu.
		PlayerData.ShowingNewMissionTag = false;
	}

	IEnumerator AnimatedShow()
	{
		// While set, m_Animating makes every button handler ignore taps until the tween completes.
		m_Animating = true;

		// The buttons start 240 units below their rest position and slide up to the origin over
		// 0.4 seconds.
		ButtonParentObject.transform.localPosition = new Vector3(0, -240.0f, 0);
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, 0));

		yield return new WaitForSeconds(0.4f);

	
		m_Animating = false;
	}

	IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;

		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, -240.0f));

		// This waits for the manager's mission-tab hide, so finishAction runs only after both
		// animations end.
		yield return StartCoroutine(NMenuManager.Manager.AnimateHideMissionTabs());

		finishAction();
		
		m_Animating = false;
	}

	public void UpdateAllMissionTabs()
	{
		AchievementsLabel.text = AchievementData.CompletedAchievements().ToString("N0");
		MissionLabel.text = Mission.CurrentMissionIndex.ToString("N0");
		// The multiplier is the sum of both counts; for example, 3 achievements and mission index
		// 5 display "x8". "N0" adds digit grouping.
		TotalMultiplierLabel.text = ("x" + (AchievementData.CompletedAchievements() + Mission.CurrentMissionIndex).ToString("N0"));
	}


	private void PlayButtonOnClick(object sender, EventArgs e)
	{
		// Taps are ignored while either this menu or the manager's mission tabs are animating.
		if (NMenuManager.Manager.MissionsAnimating == false && m_Animating == false)
		{
			Flurry.TrackEvent("PlayGame", "Missions", "Location");
			Flurry.TrackEvent("MissionNav", "Play", "Button");

			AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);

			StartCoroutine(AnimatedHide(
				() =>
				{
					NMenuManager.Manager.PopMenu();
					NMenuManager.Manager.PlayGame();
				}));
		}
	}


	private void AchievementsButtonOnClick(object sender, EventArgs e)
	{
		if (NMenuManager.Manager.MissionsAnimating == false && m_Animating == false)
		{
			Flurry.TrackEvent("MissionNav", "Achievements", "Button");

			AudioManager.PlayMenuForward();

			StartCoroutine(AnimatedHide(() =>
				{
					NMenuManager.Manager.DisplayAchievementsMenu();
				}));
		}
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		if (NMenuManager.Manager.MissionsAnimating == false && m_Animating == false)
		{
			Flurry.TrackEvent("MissionNav", "Back", "Button");

			AudioManager.PlayMenuBack();

			StartCoroutine(AnimatedHide(() =>
				{
					NMenuManager.Manager.PopMenu();
				}));
		}
	}

	public override void OnBackButtonPressed()
	{
		// The hardware back key reuses the button path, including its animation guard; the null
		// arguments are never read.
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return string.Format("Missions");
	}
}
