/*
 * Runs the in-game pause menu. Show sets the game state to Pause, fills in the current run's
 * score, distance and coins, hides the achievements button, and opens the consent form if one is
 * still needed. Resume pops the menu and starts the resume countdown. Main Menu asks for
 * confirmation, then pops this menu, shows the main menu, kills the player and ends the game.
 */
using System;
using UnityEngine;


public class MenuPause : IMenu
{
	public ButtonEventHandler ResumeButton;
	public ButtonEventHandler MainMenuButton;
	public ButtonEventHandler AchievementsButton;
	
	public UILabel ScoreLabel;
	public UILabel DistanceLabel;
	public UILabel CoinsLabel;
	
	private GamePlayer m_PlayerObject;
	
	// Use this for initialization
	void Start ()
	{
		ResumeButton.GetComponent<ButtonEventHandler>().onTouchUpInside += BackButtonOnClick;
		MainMenuButton.GetComponent<ButtonEventHandler>().onTouchUpInside += MainMenuButtonOnClick;
		AchievementsButton.onTouchUpInside += OnAchButtonPress;
		// Looked up once here and used by the main-menu path. It stays null if no GamePlayer
		// exists when Start runs.
		m_PlayerObject = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
	}
	
	void OnAchButtonPress(object sender, EventArgs e)
	{
		NMenuManager.Manager.DisplayAchievementsMenu();
	}
	
	public override void Show()
	{
		base.Show();
		
		GameData.GameState = GameState.Pause;
		
		// "N0" formats as a whole number with group separators, e.g. 12345 becomes "12,345" in an
		// English culture.
		ScoreLabel.text = GameData.ScoreThisRun.ToString("N0");
		DistanceLabel.text = GameData.DistanceThisRun.ToString("N0");
		CoinsLabel.text = GameData.CoinsCollectedOnRun.ToString("N0");
		
		// hide the achievements button
		NGUITools.SetActive(AchievementsButton.gameObject, false);
		
		// ask to show consent form if they haven't yet
		if(!NMenuManager.Manager.GetConsentForm().hasPickedConsent && NMenuManager.Manager.GetConsentForm().isInEEAOrUnknown)
		{
			// Prompts only when no consent choice has been recorded and the player is in the EEA
			// or their location is unknown.
			NMenuManager.Manager.DisplayConsentForm();
		}
		
		Flurry.TrackEvent("PauseScreenShow");
	}
	
	private void MainMenuButtonOnClick(object sender, EventArgs e)
	{
		AVMsgBox.Show("Main Menu","Are you sure you want to go back to the menu?", AVMsgBoxType.YES_NO,
            response =>
		{
            if (response == AVMsgBoxResponse.YES)
            {
                // The pause menu is popped before the main menu is displayed, and the player is
                // killed before EndGame runs.
                NMenuManager.Manager.PopMenu();
				NMenuManager.Manager.DisplayMainMenu();
				m_PlayerObject.KillPlayer(true);
				NMenuManager.Manager.EndGame();
				
				Flurry.TrackEvent("PauseEndGame");
            }
		});
	}
	
	private void BackButtonOnClick(object sender, EventArgs e)
	{
		// Resume is ignored while missions are animating, so the countdown cannot start
		// mid-animation.
		if(!NMenuManager.Manager.MissionsAnimating)
		{
			NMenuManager.Manager.PopMenu();
			NMenuManager.Manager.SetPlayResumeCountdown();
		    AudioManager.PlayMenuForward();
		}
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}


	public override string ToString ()
	{
		return string.Format ("Pause");
	}
}
