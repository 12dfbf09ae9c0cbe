/*
 * Runs the in-game HUD. It wires the boost, super boost, super resurrection and pause buttons to
 * player and game-data actions, and refreshes the score, coin, multiplier, resurrection and punk
 * counters every frame or when asked. Notification, distance and punk panels slide in and out with
 * tweens. Show resets the panels, starts tutorial prompt coroutines that wait on distance
 * travelled, and picks the next Facebook friend score to beat; Update then compares the run score
 * to that friend and picks again once it is beaten. Notifications queue behind the tweening flag
 * so they take turns on the shared achievement panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class MenuPlay : IMenu
{
    public enum NotificationType
    {
        Achievement,
        Mission,
        DailyTaskLetter,
        DailyTaskComplete
    }

    private const float MULTIPLIER_HEIGHT_DAMPING = 3f;
    /// <summary>
    /// The bar height is this value times GameData.MultiplierHeight; for example 0.5 gives 185, and
    /// the bar width stays fixed at 23.
    /// </summary>
    private const float MULTIPLIER_HEIGHT_SCALE = 370f;


    /// <summary>
    /// Duration of each slide in or out for the achievement, distance and punk panels. It is also
    /// added to hold waits so the hold begins once the slide-in has finished.
    /// </summary>
    private const float POSITION_TWEEN_TIME = .5f;
    /// <summary>
    /// Seconds that the notification and distance panels stay on screen; the multiplier glow uses
    /// it too.
    /// </summary>
    private const float ACHIEVEMENT_HOLD_TIME = 3.0f;
    private const bool ALLOWING_NIL_FACEBOOK_SCORES = false;

    public class TutorialInstruction
    {
       
    }

    public Texture2D emptyFacebookPic;

    public GameObject ScorePanelObject;
    public UISprite ScorePanelBack;
    public UILabel ScoreLabel;

    public GameObject CoinPanelSprite;
    public UILabel CoinLabel;

    public GameObject ResurrectionPanelSprite;
    public UISprite ResurrectionPanelBack;
    public UILabel ResurrectionLabel;


    public GameObject MultiplierBarObject;
    public UISprite MultiplierBarFill;
    public UISprite MultiplierBarGlow;
    public UILabel MultiplierBarLabel;

    public ButtonEventHandler PauseButton;
    public ButtonEventHandler BoostButton;
    public ButtonEventHandler SuperBoostButton;
    public ButtonEventHandler SuperResurrectionButton;

    public GameObject AchievementPanelObject;
    public UISprite AchievementIcon;
    public UILabel AchievementTitleLabel;
    public UILabel AchievementSubTitleLabel;
    public UILabel LettersLabel;

    public GameObject DistancePanelObject;
    public UILabel DistancePanelLabel;

    public GameObject PunkPanelObject;
    public UILabel PunkPanelLabel;

    public UILabel CollectPanelLabel;

    public UILabel ResumeLabel, ResumeCountdownLabel;
    public UILabel FacebookFriendScore;
    public UITexture FacebookFriendProfileTexture;
    public GameObject FacebookFriendParent;
    /// <summary>
    /// True while ShowDistanceASync runs, so Update does not start a second popup while the
    /// distance sits on the same multiple of 250 for several frames.
    /// </summary>
    private bool m_DistanceShown = false;
    /// <summary>
    /// Tracks whether the punk panel has been slid in; Update flips it only when the player enters
    /// or leaves a ChavBash cell.
    /// </summary>
    private bool m_ChavPanelShowing = false;
    /// <summary>
    /// Last count shown on the punk panel, equal to GameData.ChavsHit − 1. Show sets it to 0 and
    /// Update sets it to −1 whenever the player is outside a ChavBash cell.
    /// </summary>
    private int ChavsBashed;
    private GamePlayer m_PlayerObject;
    private bool Showing = false;
    public GameObject ResumeCountdownParent;
    /// <summary>
    /// Friend whose score is the current target; set to null when hasBeatAll is set.
    /// </summary>
    private AVFacebookFriend toBeatFriend;
    public GameObject CollectableParentContainer;

    /// <summary>
    /// Starts true so Update skips the friend check until CalculateNextFriend finds a target.
    /// </summary>
    private bool hasBeatAll = true;

    /// <summary>
    /// Minutes the app may stay in the background before a resume ends the run; the default 0.1
    /// gives 6 seconds.
    /// </summary>
    public double resetTimeInMin = 0.1;
    /// <summary>
    /// Deadline in Unix seconds past which a resume ends the run; −1 means no deadline is armed.
    /// </summary>
    private double pauseTime = -1;

    /// <summary>
    /// True while a notification occupies the achievement panel; StartNotificationTween sets and
    /// clears it, and Show clears it.
    /// </summary>
    private bool tweening;

    public UISprite PrimaryTutorialSprite;
    public UISprite SecondaryTutorialSprite;
    public UISprite TertiaryTutorialSprite;
    public UISprite TutorialSprite4;
    public UISprite TutorialSprite5;
    public UISprite TutorialSprite6;
    public UILabel LeanLeftLabel;
    public UILabel LeanRightLabel;


    /// <summary>
    /// Unity calls this once: it subscribes the four button handlers, caches the player, shows the
    /// pause button and builds the collectable model.
    /// </summary>
    void Start()
    {
        PauseButton.onTouchUpInside += PauseButtonOnClick;
        BoostButton.onTouchUpInside += BoostButtonOnClick;
        SuperBoostButton.onTouchUpInside += SuperBoostButtonOnClick;
        SuperResurrectionButton.onTouchUpInside += SuperResurrectionButtonOnClick;

        // The cached player is used by the boost, resurrection and pause handlers.
        m_PlayerObject = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;

        NGUITools.SetActive(PauseButton.gameObject, true);

        InitCollectableItem();
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// Example with the default: a pause at t=1000 s arms a deadline of 1006. A resume at 1010
    /// kills the player and ends the game if it is Playing. A resume at 1003, or with no deadline
    /// armed, goes to PauseButtonOnClick instead, which opens the pause menu only if its own checks
    /// pass.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        var unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        double currentTimeSeconds = (DateTime.UtcNow - unixEpoch).TotalSeconds;
        if (pauseStatus)
        {
            pauseTime = currentTimeSeconds + (resetTimeInMin * 60.0);
        }
        else
        {
            if (pauseTime > 0 && currentTimeSeconds > pauseTime)
            {
                var player = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
                if (player != null && GameData.GameState == GameState.Playing)
                {
                    NMenuManager.Manager.PopMenu();
                    player.KillPlayer(true);
                    NMenuManager.Manager.EndGame();
                }
                pauseTime = -1;
            }
            else
            {
                PauseButtonOnClick(null, null);
            }
        }
    }

    /// <summary>
    /// Ignored during the tutorial. It activates the resurrection and hides its own button, so the
    /// button cannot be pressed again until ShowPowerups shows it.
    /// </summary>
    private void SuperResurrectionButtonOnClick(object sender, EventArgs e)
    {
        if (GameData.IsInTutorial)
        {
            return;
        }
        
        m_PlayerObject.ActivateSuperResurrection();

        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
    }

    /// <summary>
    /// Ignored during the tutorial. It counts toward Boost missions, uses up stock, flags super
    /// boosting and powers the player. Both boost buttons are then hidden, so only one boost of
    /// either kind starts from a single display of the buttons.
    /// </summary>
    private void SuperBoostButtonOnClick(object sender, EventArgs e)
    {
        if (GameData.IsInTutorial)
        {
            return;
        }
        Mission.AddProgressToMissions(MissionType.Boost, 1);

        
            // With the permanent unlock (non-zero) the stock is left untouched; otherwise one unit
            // is spent.
            if (PlayerData.PermaSuperBoost == 0)
            {
                GameData.SuperBoostQuantity--;
            }
            GameData.IsSuperBoosting = true;
            m_PlayerObject.SetPlayerAsPowered();

            NGUITools.SetActive(BoostButton.gameObject, false);
            NGUITools.SetActive(SuperBoostButton.gameObject, false);
        
    }

    /// <summary>
    /// Same flow as SuperBoostButtonOnClick but for the normal boost. It spends
    /// GameData.BoostQuantity unless PermaBoost is non-zero and sets IsBoosting.
    /// </summary>
    private void BoostButtonOnClick(object sender, EventArgs e)
    {
        if (GameData.IsInTutorial)
        {
            return;
        }
        Mission.AddProgressToMissions(MissionType.Boost, 1);

      
            if (PlayerData.PermaBoost == 0)
            {
                GameData.BoostQuantity--;
            }
            GameData.IsBoosting = true;
            m_PlayerObject.SetPlayerAsPowered();

            NGUITools.SetActive(BoostButton.gameObject, false);
            NGUITools.SetActive(SuperBoostButton.gameObject, false);
    }

    /// <summary>
    /// Opens the pause menu only when the cached player exists, is alive, the state is Playing and
    /// no camera cutscene runs; otherwise it does nothing. OnApplicationPause, the back button and
    /// Update call it with null arguments.
    /// </summary>
    private void PauseButtonOnClick(object sender, EventArgs e)
    {
        if (m_PlayerObject != null && !m_PlayerObject.IsDead && GameData.GameState == GameState.Playing && !GameData.IsCameraInCutscene)
        {            
            NMenuManager.Manager.DisplayPauseMenu();
        }
	}

    public override void OnBackButtonPressed()
    {
        PauseButtonOnClick(null, null);
    }

    /// <summary>
    /// Coroutine that runs a 3‑2‑1 resume countdown, one number per second, with the powerup
    /// buttons hidden. Each number starts at 5× scale and transparent, then tweens to normal size
    /// and opaque in 0.6 s. After about 3 s the labels are hidden, the buttons are restored by the
    /// distance rule and the state returns to Playing.
    /// </summary>
    public IEnumerator WaitForPauseResume()
    {
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);

        NGUITools.SetActive(ResumeLabel.gameObject, true);
        NGUITools.SetActive(ResumeCountdownLabel.gameObject, true);

        // The countdown sits at y 200 during the tutorial and at y 40 otherwise.
        if (GameData.IsInTutorial)
        {
            ResumeCountdownParent.transform.localPosition = new Vector3(0, 200, 0);
        }
        else
        {
            ResumeCountdownParent.transform.localPosition = new Vector3(0, 40, 0);
        }
        
        ResumeCountdownLabel.text = "3";
        // The scale is set on the label's parent because the scale tween below targets that
        // parent, while the alpha tween targets the label itself.
        ResumeCountdownLabel.transform.parent.transform.localScale = new Vector3(5, 5, 5);
        ResumeCountdownLabel.alpha = 0;

        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.parent.gameObject, .6f, Vector3.one);
        TweenAlpha.Begin(ResumeCountdownLabel.gameObject, .6f, 1f);
        yield return new WaitForSeconds(1f);


        ResumeCountdownLabel.text = "2";
        ResumeCountdownLabel.transform.parent.transform.localScale = new Vector3(5, 5, 5);
        ResumeCountdownLabel.alpha = 0;

        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.parent.gameObject, .6f, Vector3.one);
        TweenAlpha.Begin(ResumeCountdownLabel.gameObject, .6f, 1f);
        yield return new WaitForSeconds(1f);


        ResumeCountdownLabel.text = "1";
        ResumeCountdownLabel.transform.parent.transform.localScale = new Vector3(5, 5, 5);
        ResumeCountdownLabel.alpha = 0;

        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.parent.gameObject, .6f, Vector3.one);
        TweenAlpha.Begin(ResumeCountdownLabel.gameObject, .6f, 1f);
        yield return new WaitForSeconds(1f);

        ResumeLabel.gameObject.SetActive(false);
        ResumeCountdownLabel.gameObject.SetActive(false);

        // Powerup buttons are offered only below 20 distance. For example, distance 15 calls
        // ShowPowerups, while 20 or more calls ShowPause, which hides them all.
        if (GameData.DistanceThisRun >= 20)
        {
            ShowPause();
        }
        else
        {
            ShowPowerups();
        }

        // Playing is restored only once the full countdown has finished.
        GameData.GameState = GameState.Playing;

    }

    /// <summary>
    /// The order matters. LoadTutorialSprites calls StopAllCoroutines, which cancels any running
    /// notification, glow or distance coroutine on this menu. The calls after it reset the state
    /// those coroutines would have left behind. UpdateMultiplierDisplay runs after the stop, so the
    /// glow it starts survives.
    /// </summary>
    public override void Show()
    {
        base.Show();

        AVAdwhirlManager.Instance.HideAdvert();

        Showing = true;

        UpdateCoinDisplay();

        LoadTutorialSprites();

        UpdateMultiplierDisplay();
        UpdateMultiplierBar(false);
        UpdateResurrectionDisplay();
        

        ChavsBashed = 0;
        
        // The achievement panel is hidden at y 42 and shown at y −42. It snaps back here, and
        // tweening is cleared because a notification stopped partway would have left the flag set.
        AchievementPanelObject.transform.localPosition = new Vector3(0, 42, 0);
        tweening = false;
        TweenPosition.Begin(AchievementPanelObject, POSITION_TWEEN_TIME, new Vector3(0, 42, 0));

        // The distance panel is hidden at x −100 and shown at x 100; the flag is cleared for the
        // same reason as tweening.
        TweenPosition.Begin(DistancePanelObject, POSITION_TWEEN_TIME, new Vector3(-100, -270, 0));
        m_DistanceShown = false;

        // Powerup buttons are set here only while Playing; otherwise they are left for
        // WaitForPauseResume to set once the countdown ends.
        if (GameData.GameState == GameState.Playing)
        {
            // figure out what to show powerups or pause
            if (GameData.DistanceThisRun >= 20)
            {
                ShowPause();
            }
            else
            {
                ShowPowerups();
            }
        }

        // initialize facebook things here
        CalculateNextFriend();
        
        // The countdown labels stay hidden until WaitForPauseResume turns them on.
        NGUITools.SetActive(ResumeLabel.gameObject, false);
        NGUITools.SetActive(ResumeCountdownLabel.gameObject, false);

    }

    /// <summary>
    /// Does nothing on unsupported platforms. It relies on facebookFriends being ordered from
    /// highest to lowest score and scans from the end upward. It stops at the first entry that is
    /// not the player, has a positive score and is above the current run score. Example: scores
    /// [9000, 5000, 2000, 800] with a run score of 3000 stop at index 1, so 5000 becomes the
    /// target. When newIndex ends at 0, hasBeatAll is set and the panel is hidden, which stops
    /// Update's check.
    /// </summary>
    public void CalculateNextFriend()
    {
        if (AVFacebookManager.Instance().SupportedPlatforms())
        {
            int CurrentScore = (int)GameData.ScoreThisRun;
            int newIndex = 0;
            if (AVFacebookManager.Instance().facebookFriends.Count > 0)
            {
                // default to the last item, which is the lowest score out of the friends
                newIndex = AVFacebookManager.Instance().facebookFriends.Count - 1;
            }

            for (int i = AVFacebookManager.Instance().facebookFriends.Count - 1; i >= 0; i--)
            {
                // its crossing the players own score at the last item in list so set it to them
                if (AVFacebookManager.Instance().facebookFriends[i].ID != AVFacebookManager.Instance().myFacebookID &&
                    AVFacebookManager.Instance().facebookFriends[i].Score > 0 &&
                    CurrentScore < AVFacebookManager.Instance().facebookFriends[i].Score)
                {
                    newIndex = i;
                    break;
                }
            }
            
            if (newIndex == 0)
            {
                // player has beaten scores of all friends
                // dont show this anymore
                hasBeatAll = true;
                toBeatFriend = null;
            }
            else
            {
                hasBeatAll = false;
                toBeatFriend = AVFacebookManager.Instance().facebookFriends[newIndex];
            }

            if (!hasBeatAll)
            {
                FacebookFriendParent.SetActive(true);
                FacebookFriendProfileTexture.gameObject.SetActive(true);

                // The format groups thousands, so 12345 shows as "12,345".
                FacebookFriendScore.text = toBeatFriend.Score.ToString("#,##0");

                // The material is created once with Unity's "Unlit/Transparent Colored" shader and
                // reused on later calls.
                if (FacebookFriendProfileTexture.material == null)
                {
                    Shader premultiplyShader = Shader.Find("Unlit/Transparent Colored");
                    Material mat = new Material(premultiplyShader);
                    FacebookFriendProfileTexture.material = mat;
                }

                // When ProfilePicture is null, the inspector-assigned emptyFacebookPic is shown
                // instead.
                if (toBeatFriend.ProfilePicture != null)
                {
                    FacebookFriendProfileTexture.material.mainTexture = toBeatFriend.ProfilePicture;
                }
                else
                {
                    FacebookFriendProfileTexture.material.mainTexture = emptyFacebookPic;
                }

                FacebookFriendParent.transform.localPosition = new Vector3(-39, 0);
                FacebookFriendProfileTexture.transform.localScale = new Vector3(64, 64, 1);
            }
            else
            {
                FacebookFriendScore.text = String.Empty;
                NGUITools.SetActive(FacebookFriendParent, false);
                NGUITools.SetActive(FacebookFriendProfileTexture.gameObject, false);
            }
        }
    }

    public override void Hide()
    {
        base.Hide();

        Showing = false;
    }

    /// <summary>
    /// Despite the name, this only hides the three powerup buttons; the pause button is untouched.
    /// </summary>
    private void ShowPause()
    {
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
    }

    /// <summary>
    /// Outside the tutorial, each button shows when PlayerData has stock above 0 or the matching
    /// permanent flag equals 1. During the tutorial all three are hidden.
    /// </summary>
    private void ShowPowerups()
    {
        if (!GameData.IsInTutorial)
        {
            // boost
            if (PlayerData.Boost > 0 || PlayerData.PermaBoost == 1)
            {
                NGUITools.SetActive(BoostButton.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(BoostButton.gameObject, false);
            }

            // super boost
            if (PlayerData.SuperBoost > 0 || PlayerData.PermaSuperBoost == 1)
            {
                NGUITools.SetActive(SuperBoostButton.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(SuperBoostButton.gameObject, false);
            }

            // super resurrection
            if (PlayerData.SuperResurrection > 0 || PlayerData.PermaResurrection == 1)
            {
                NGUITools.SetActive(SuperResurrectionButton.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActive(BoostButton.gameObject, false);
            NGUITools.SetActive(SuperBoostButton.gameObject, false);
            NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
        }
    }

    /// <summary>
    /// Hides the same three buttons as ShowPause, for callers outside this menu.
    /// </summary>
    public void HideStartingConsumables()
    {
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
    }

    /// <summary>
    /// After writing the count, the label width relative to the panel is measured and the panel
    /// shifted left by that amount, keeping its right edge at x 120. A 40-unit-wide label puts the
    /// panel at x 80. It also refreshes the multiplier bar with animation.
    /// </summary>
    public void UpdateCoinDisplay()
    {
        CoinLabel.text = (GameData.CoinsCollectedOnRun).ToString("N0");

        Bounds CoinLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(CoinPanelSprite.transform, CoinLabel.transform);

        CoinPanelSprite.transform.localPosition = new Vector3(120 - CoinLabelBounds.size.x, -105);

        UpdateMultiplierBar();
    }

    /// <summary>
    /// Writes the multiplier as a label such as "3x", plays the multiplier sound, pulses the glow
    /// and redraws the bar with animation.
    /// </summary>
    public void UpdateMultiplierDisplay()
    {
        MultiplierBarLabel.text = GameData.GetCurrentInGameMultiplier().ToString("N0") + "x";

        AudioManager.Manager.PlaySound(AudioManager.Manager.MenuMultiplierPower);

        StartCoroutine(FadeInMultiplierGlow());

        UpdateMultiplierBar();
    }

    /// <summary>
    /// The glow fades in over 0.5 s, holds for a further 3.5 s after that fade and then fades out
    /// over 0.5 s.
    /// </summary>
    private IEnumerator FadeInMultiplierGlow()
    {
        MultiplierBarGlow.color = new Color(255f, 255f, 255f, 0f);

        TweenColor.Begin(MultiplierBarGlow.gameObject, .5f, Color.white);

        yield return new WaitForSeconds(ACHIEVEMENT_HOLD_TIME + .5f);

        TweenColor.Begin(MultiplierBarGlow.gameObject, .5f, new Color(255f, 255f, 255f, 0f));
    }

    public void UpdateMultiplierBar()
    {
        UpdateMultiplierBar(true);
    }

    /// <summary>
    /// Non-positive heights are raised to 0.01 so the bar keeps its rounded end visible. When
    /// animated, the fill eases to the new scale over 0.3 s; otherwise it is set at once, as Show
    /// does.
    /// </summary>
    public void UpdateMultiplierBar(bool animated)
    {
        float newHeight = MULTIPLIER_HEIGHT_SCALE * GameData.MultiplierHeight;

        if (newHeight <= 0)
        {
            newHeight = .01f;   // to get the lower rounded part visible
        }

        if (animated)
        {
            TweenScale scaleanim = TweenScale.Begin(MultiplierBarFill.gameObject, .3f, new Vector3(23, newHeight, 1));
            scaleanim.method = UITweener.Method.EaseOut;
        }
        else
        {
            MultiplierBarFill.transform.localScale = new Vector3(23, newHeight, 1);
        }
    }

    /// <summary>
    /// With at least one resurrection, the panel shows the count right-aligned to x 120 at y −175,
    /// the same way as the coin panel. At zero or below it is hidden.
    /// </summary>
    public void UpdateResurrectionDisplay()
    {
        if (GameData.ResurrectionQuantity > 0)
        {
            if (!ResurrectionPanelSprite.activeSelf)
            {
                NGUITools.SetActive(ResurrectionPanelSprite, true);
            }
            ResurrectionLabel.text = (GameData.ResurrectionQuantity).ToString("N0");

            Bounds ResurrectionLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(ResurrectionPanelSprite.transform, ResurrectionLabel.transform);

            ResurrectionPanelSprite.transform.localPosition = new Vector3(120 - ResurrectionLabelBounds.size.x, -175);
        }
        else
        {
            NGUITools.SetActive(ResurrectionPanelSprite, false);
        }
    }

    /// <summary>
    /// The icon name picks the type. An empty string gives DailyTaskComplete (no icon) and
    /// "achievement-icon2" gives Achievement. Anything else, including null, gives Mission.
    /// </summary>
    public void DisplayNotification(string title, string message, string iconName)
    {
        if (iconName == string.Empty)
        {
            StartCoroutine(StartNotificationTween(title, message, NotificationType.DailyTaskComplete));
        }
        else if (iconName == "achievement-icon2")
        {
            StartCoroutine(StartNotificationTween(title, message, NotificationType.Achievement));
        }
        else
        {
            StartCoroutine(StartNotificationTween(title, message, NotificationType.Mission));
        }
    }

    /// <summary>
    /// Shows the daily word's letter progress; it has no title or message.
    /// </summary>
    public void DisplayLetterNotification()
    {
        StartCoroutine(StartNotificationTween(String.Empty, String.Empty, NotificationType.DailyTaskLetter));
    }

    /// <summary>
    /// Waits frame by frame while another notification holds the panel, and gives up if the menu's
    /// Panel goes inactive meanwhile. It then fills the panel, slides it to y −42 and holds for 3.5
    /// s, which covers the slide-in plus the 3 s hold. After that it slides the panel back to y 42
    /// and waits 0.5 s before freeing the flag, about 4 s in all.
    /// </summary>
    private IEnumerator StartNotificationTween(string title, string message, NotificationType type)
    {
        while (tweening)
        {
            if (Panel.activeSelf)
            {
                yield return new WaitForEndOfFrame();
            }
            else
            {
                yield break;
            }
        }

        if (Panel.activeSelf)
        {
            tweening = true;

            // Each colour tag is inserted once, before the first collected letter and before the
            // first uncollected one. With the word "PUNK" and 2 letters collected the text becomes
            // "[FFBA00]PU[888888]NK"; with none collected only the second tag appears.
            if (type == NotificationType.DailyTaskLetter)
            {
                string word = DailyTaskManager.Manager.GetCurrentWord().ToUpper();
                string letters = String.Empty;
                bool hasStarted = false;
                bool hasEnded = false;
                for (int i = 0; i < word.Length; i++)
                {
                    if (i < DailyTaskManager.Manager.GetNumLettersCollected())
                                                               {
                        if (!hasStarted)
                        {
                            hasStarted = true;
                            letters += "[FFBA00]";
                        }
                        
                    }
                    else
                    {
                        if (!hasEnded)
                        {
                            hasEnded = true;
                            letters += "[888888]";
                        }
                    }
                    letters += word[i];

                }
                LettersLabel.text = letters;
                NGUITools.SetActive(LettersLabel.gameObject, true);

                NGUITools.SetActive(AchievementIcon.gameObject, false);
                NGUITools.SetActive(AchievementTitleLabel.gameObject, false);
                NGUITools.SetActive(AchievementSubTitleLabel.gameObject, false);
            }
            else
            {
                if (type == NotificationType.DailyTaskComplete)
                {
                    NGUITools.SetActive(AchievementIcon.gameObject, false);
                }
                else
                {
                    // set icon
                    NGUITools.SetActive(AchievementIcon.gameObject, true);
                    string iconName;
                    if (type == NotificationType.Mission)
                    {
                        iconName = "mission-icon";
                    }
                    else
                    {
                        iconName = "achievement-icon2";
                    }
                    AchievementIcon.spriteName = iconName;
                    AchievementIcon.MakePixelPerfect();
                    // MakePixelPerfect sets the sprite's native size, which is then halved.
                    AchievementIcon.transform.localScale *= .5f;
                }

                NGUITools.SetActive(AchievementTitleLabel.gameObject, true);
                NGUITools.SetActive(AchievementSubTitleLabel.gameObject, true);
                NGUITools.SetActive(LettersLabel.gameObject, false);

                // set title
                AchievementTitleLabel.text = title;
                AchievementSubTitleLabel.text = message;
            }
            
            TweenPosition animUp = TweenPosition.Begin(AchievementPanelObject, POSITION_TWEEN_TIME, new Vector3(0, -42, 0));
            animUp.method = UITweener.Method.EaseInOut;
            yield return new WaitForSeconds(ACHIEVEMENT_HOLD_TIME + POSITION_TWEEN_TIME);
            TweenPosition animDown = TweenPosition.Begin(AchievementPanelObject, POSITION_TWEEN_TIME, new Vector3(0, 42, 0));
            animDown.method = UITweener.Method.EaseInOut;
            yield return new WaitForSeconds(POSITION_TWEEN_TIME);

		    tweening = false;   
        }
    }

    /// <summary>
    /// Shows a label such as "500m", slides the panel from x −100 to x 100, holds for 3.5 s, then
    /// slides it back. The flag stays set until the slide-out has finished.
    /// </summary>
    private IEnumerator ShowDistanceASync(int distance)
    {
        m_DistanceShown = true;

        DistancePanelLabel.text = distance.ToString("N0") + "m";

        TweenPosition animUp = TweenPosition.Begin(DistancePanelObject, POSITION_TWEEN_TIME, new Vector3(100, -270, 0));
        yield return new WaitForSeconds(ACHIEVEMENT_HOLD_TIME + POSITION_TWEEN_TIME);
        TweenPosition animDown = TweenPosition.Begin(DistancePanelObject, POSITION_TWEEN_TIME, new Vector3(-100, -270, 0));
        animDown.method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(POSITION_TWEEN_TIME);

        m_DistanceShown = false;
    }

    /// <summary>
    /// Hides every tutorial sprite and lean label, then stops every coroutine on this menu so
    /// prompts from an earlier Show do not run twice. During the tutorial it starts one coroutine
    /// per prompt, each waiting for its distance threshold. Several prompts share the same sprite,
    /// so a later prompt overwrites an earlier one on that sprite.
    /// </summary>
    private void LoadTutorialSprites()
    {
        NGUITools.SetActive(PrimaryTutorialSprite.gameObject, false);
        NGUITools.SetActive(SecondaryTutorialSprite.gameObject, false);
        NGUITools.SetActive(TertiaryTutorialSprite.gameObject, false);
        NGUITools.SetActive(TutorialSprite4.gameObject, false);
        NGUITools.SetActive(TutorialSprite5.gameObject, false);
        NGUITools.SetActive(TutorialSprite6.gameObject, false);

        NGUITools.SetActive(LeanLeftLabel.gameObject, false);
        NGUITools.SetActive(LeanRightLabel.gameObject, false);

        StopAllCoroutines();

        if (GameData.IsInTutorial)
        {
            // Arrow slide end points, each 150 units off centre on one axis. Jump arrows move from
            // fromTop to toBottom, slide arrows the reverse.
            Vector3 fromTop = new Vector3(0, -150, 0);
            Vector3 toBottom = new Vector3(0, 150, 0);
            Vector3 fromRight = new Vector3(-150, 0, 0);
            Vector3 toLeft = new Vector3(150, 0, 0);
            
            
            // Resets the tweeners on the primary sprite and its children, so leftover arrow motion
            // does not carry into this run.
            UITweener[] tweener = PrimaryTutorialSprite.GetComponentsInChildren<UITweener>();
            foreach (var t in tweener)
            {
                t.Reset();
                t.StopAllCoroutines();
            }

            StartCoroutine(ShowTutorialText(TutorialSprite5, "tut-device-bashpunks", new Vector3(0, 70),TutorialData.DISTANCE_BASH_PUNKS, 2.5f));
            StartCoroutine(ShowTutorialText(SecondaryTutorialSprite, "tut-arrow-tilt", new Vector3(0, -50), TutorialData.DISTANCE_BASH_PUNKS, 2.5f));

            StartCoroutine(ShowTutorialText(PrimaryTutorialSprite, "tut-swipeup", new Vector3(0, -70), TutorialData.DISTANCE_JUMPING, 3f));
            StartCoroutine(ShowTutorialText(SecondaryTutorialSprite, "tut-uparrow", new Vector3(0, 70), TutorialData.DISTANCE_JUMPING, 3f));
            // Three arrow repeats, 50 distance apart.
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 225, fromTop, toBottom));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 275, fromTop, toBottom));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 325, fromTop, toBottom));

            StartCoroutine(ShowTutorialText(PrimaryTutorialSprite, "tut-swipedown", new Vector3(0, 70), TutorialData.DISTANCE_SLIDING, 3f));
            // A rotation of 180 turns the up arrow to point down; 90 and 270 below turn it
            // sideways.
            StartCoroutine(ShowTutorialText(SecondaryTutorialSprite, "tut-uparrow", new Vector3(0, -70), TutorialData.DISTANCE_SLIDING, 3f, 180));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 400, toBottom, fromTop, 180));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 450, toBottom, fromTop, 180));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 500, toBottom, fromTop, 180));

            StartCoroutine(ShowTutorialText(PrimaryTutorialSprite, "tut-swipeleftright", new Vector3(0, 70), TutorialData.DISTANCE_TURNING, 3f));
            StartCoroutine(ShowTutorialText(SecondaryTutorialSprite, "tut-uparrow", new Vector3(-130, -50), TutorialData.DISTANCE_TURNING, 3f, 90));
            StartCoroutine(ShowTutorialText(TertiaryTutorialSprite, "tut-uparrow", new Vector3(130, -50), TutorialData.DISTANCE_TURNING, 3f, 270));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 600, toLeft, fromRight, 90));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 650, fromRight, toLeft, 270));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "tut-uparrow", 700, toLeft, fromRight, 90));

            StartCoroutine(ShowTutorialText(TutorialSprite5, "tut-device-avoidnarrow", new Vector3(0,100), TutorialData.DISTANCE_TILTING, 3f));
            StartCoroutine(ShowTutorialText(SecondaryTutorialSprite, "tut-arrow-tilt", new Vector3(0, -50), TutorialData.DISTANCE_TILTING, 3f));

            StartCoroutine(ShowTutorialText(PrimaryTutorialSprite, "tut-scoremultiplier", new Vector3(0, -50), TutorialData.DISTANCE_SCORE_MULTIPLIER, 4f));
            StartCoroutine(ShowTutorialText(SecondaryTutorialSprite, "tut-scoremultiplier-arrow", new Vector3(-120, 110), TutorialData.DISTANCE_SCORE_MULTIPLIER, 4f));

            
        }
    }

    private IEnumerator ShowTutorialTextWithSprite()
    {

        
        yield break;
    }

    private IEnumerator ShowTutorialText(UISprite sprite, string spriteName, Vector3 pos, int distance, float time)
    {
        yield return StartCoroutine(ShowTutorialText(sprite, spriteName, pos, distance, time, 0));
    }

    
   private IEnumerator ShowTutorialText(UISprite sprite, string spriteName, Vector3 pos, int distance, float time, float rotation)
   {
       yield return StartCoroutine(ShowTutorialText(sprite, spriteName, pos, distance, time, rotation, false)); 
   }

    /// <summary>
    /// Polls every frame until the run distance reaches the threshold. If the distance is already
    /// more than 25 past it, for example threshold 100 and distance 130, the coroutine exits
    /// without showing anything. Otherwise it places and rotates the sprite, fades it in over 0.5
    /// s, holds for the given time and then fades it out. With showKeys set, the A and D labels sit
    /// 40 below pos and fade in and out alongside the sprite.
    /// </summary>
    private IEnumerator ShowTutorialText(UISprite sprite, string spriteName, Vector3 pos, int distance, float time, float rotation,bool showKeys)
    {
        while (true)
        {
            if(GameData.DistanceThisRun >= distance)
            {
                if(GameData.DistanceThisRun > distance + 25)
                {
                    yield break;
                }
                NGUITools.SetActive(sprite.gameObject, true);
                sprite.spriteName = spriteName;
                sprite.MakePixelPerfect();
                sprite.transform.localPosition = pos;
                sprite.transform.localRotation = Quaternion.Euler(0, 0, rotation);

                if (showKeys)
                {
                    LeanLeftLabel.gameObject.SetActive(true);
                    LeanRightLabel.gameObject.SetActive(true);
                    LeanLeftLabel.transform.localPosition = new Vector3(-77, pos.y - 40, 0);
                    LeanRightLabel.transform.localPosition = new Vector3(77, pos.y - 40, 0);
                    LeanLeftLabel.text = "A";
                    LeanRightLabel.text = "D";
                    LeanLeftLabel.alpha = 0;
                    LeanRightLabel.alpha = 0;
                    TweenAlpha.Begin(LeanLeftLabel.gameObject, 0.5f, 1.0f);
                    TweenAlpha.Begin(LeanRightLabel.gameObject, 0.5f, 1.0f);
                }
                
                // The sprite starts transparent so the colour tween fades it in.
                sprite.color = new Color(255f, 255f, 255f, 0f);
                TweenColor.Begin(sprite.gameObject, 0.5f, Color.white);
                yield return new WaitForSeconds(time);

                break;
            }
            yield return new WaitForEndOfFrame();
        }
            // Remove tween in case the object is destroyed, no tweening needed
        if(sprite == null)
        {
            yield break;
        }

        TweenColor.Begin(sprite.gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));

        if (showKeys)
        {
            TweenAlpha.Begin(LeanLeftLabel.gameObject, 0.5f, 0f);
            TweenAlpha.Begin(LeanRightLabel.gameObject, 0.5f, 0f);
        }
    }

    private IEnumerator ShowArrow(UISprite sprite, string spriteName, int distance, Vector3 vecFrom, Vector3 vecTo)
    {
        yield return StartCoroutine(ShowArrow(sprite, spriteName, distance, vecFrom, vecTo, 0));
    }

    /// <summary>
    /// Uses the same distance window as ShowTutorialText. The arrow fades in over 0.25 s while
    /// sliding from vecFrom to vecTo over 1 s. The fade-out starts at 0.5 s, so the arrow fades
    /// while it is still moving.
    /// </summary>
    private IEnumerator ShowArrow(UISprite sprite, string spriteName, int distance,Vector3 vecFrom, Vector3 vecTo, float rotation)
    {
        while (true)
        {
            if (GameData.DistanceThisRun >= distance)
            {
                if (GameData.DistanceThisRun > distance + 25)
                {
                    yield break;
                }
                NGUITools.SetActive(sprite.gameObject, true);
                sprite.spriteName = spriteName;
                sprite.MakePixelPerfect();
                sprite.transform.localPosition = vecFrom;
                sprite.color = new Color(255f, 255f, 255f, 0f);

                sprite.transform.localRotation = Quaternion.Euler(0, 0, rotation);

                TweenColor.Begin(sprite.gameObject, 0.25f, Color.white);
                TweenPosition animUp = TweenPosition.Begin(sprite.gameObject, 1f, vecTo);
                animUp.method = UITweener.Method.EaseInOut;
                yield return new WaitForSeconds(0.5f);

                break;
            }
            yield return new WaitForEndOfFrame();
        }
            // Remove tween in case the object is destroyed, no tweening needed
        if (sprite == null)
        {
            yield break;
        }

        TweenColor.Begin(sprite.gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));

    }

    void Update()
    {
        // Refreshes the collectables count every frame.
        CollectPanelLabel.text = NMenuManager.Manager.GetCollectablesMenu().GetAmountString();

        string scoreText = GameData.ScoreThisRun.ToString("N0");

        // The label is measured again only when the text length changes, for example from "9,999"
        // to "10,000". The backing is then moved left by 0.8 times the label width.
        if (ScoreLabel.text.Length != scoreText.Length)
        {
            ScoreLabel.text = scoreText;

            Bounds ScoreLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(ScorePanelObject.transform, ScoreLabel.transform);

            ScorePanelBack.transform.localPosition = new Vector3(-ScoreLabelBounds.size.x * 0.8f, 0);
        }
        else
        {
            ScoreLabel.text = scoreText;
        }
        
        // Pops a distance panel at each multiple of 250 (250, 500, …). It fires only on a frame
        // where the distance equals a multiple exactly.
        if (!m_DistanceShown && GameData.DistanceThisRun % 250 == 0 && GameData.DistanceThisRun != 0)
        {
            StartCoroutine(ShowDistanceASync(GameData.DistanceThisRun));
        }

        // When the hit count changes, the label updates and pops from scale 48 down to 41 over 0.2
        // s.
        if (m_ChavPanelShowing && ChavsBashed != GameData.ChavsHit - 1)
        {
			ChavsBashed = GameData.ChavsHit - 1;
            PunkPanelLabel.text = "Punks Bashed:" + Environment.NewLine + ChavsBashed.ToString("N0");
            PunkPanelLabel.transform.localScale = new Vector3(48f, 48f, 1f);

            TweenScale anim = TweenScale.Begin(PunkPanelLabel.gameObject, .2f, new Vector3(41f, 41f, 1f));
            anim.method = UITweener.Method.EaseOut;
        }

        // The punk panel slides in to x 100 when the player enters a ChavBash cell and out to x
        // −100 when they leave.
        if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.CellType == enCellType.ChavBash)
        {
            if (!m_ChavPanelShowing)
            {
                m_ChavPanelShowing = true;

                TweenPosition anim = TweenPosition.Begin(PunkPanelObject, POSITION_TWEEN_TIME, new Vector3(100, -360f, 0));
                anim.method = UITweener.Method.EaseInOut;
            }
        }
        else
        {
            // Resetting to −1 outside the cell makes the count compare fresh on the next entry.
            ChavsBashed = -1;

            if (m_ChavPanelShowing)
            {
                m_ChavPanelShowing = false;

                TweenPosition anim = TweenPosition.Begin(PunkPanelObject, POSITION_TWEEN_TIME, new Vector3(-100, -360f, 0));
                anim.method = UITweener.Method.EaseInOut;
            }
        }

        // resurrections
        if (GameData.ResurrectionCooldownLeft > 0 || GameData.ResurrectionTimeLeft > 0)
        {
            ResurrectionPanelBack.alpha = 0.5f;
            ResurrectionLabel.alpha = 0.5f;
        }
        else
        {
            ResurrectionPanelBack.alpha = 1f;
            ResurrectionLabel.alpha = 1f;
        }

        // While any message box is showing, a pause is requested every frame, subject to
        // PauseButtonOnClick's checks.
        if (AVMsgBox.IsShowingDialog())
        {
            PauseButtonOnClick(this, null);
        }

        // check if we just beat a friend's score
        if (AVFacebookManager.Instance().SupportedPlatforms())
        {
            // Once the run score reaches the target, the match counts toward BeatFriend missions
            // and a new target is chosen. Until then the label shows the remaining gap: a target
            // of 5000 with a score of 3200 shows "1,800".
            if (!hasBeatAll && toBeatFriend != null)
            {
                if (GameData.ScoreThisRun >= toBeatFriend.Score)
                {
                    Mission.AddProgressToMissions(MissionType.BeatFriend, 1);
                    // calculate the next friend to beat
                    CalculateNextFriend();
                }
                else
                {
                    FacebookFriendScore.text = (toBeatFriend.Score - GameData.ScoreThisRun).ToString("#,##0");
                }
            }
        }
    }

    public override string ToString()
    {
        return string.Format("Play");
    }

    /// <summary>
    /// Instantiates the collectable character prefab from the csGranRun object's monthly art and
    /// parents it under the container with its local position, rotation and scale reset. The
    /// container's layer is copied to the model root and its direct children only, since iterating
    /// a Transform visits just its immediate children.
    /// </summary>
    private void InitCollectableItem()
    {
        var gameRunner = FindObjectOfType<csGranRun>();

        var collectableModel =
            ((GameObject)Instantiate(gameRunner.monthlyArt.PickupPrefabs.CollectablesCharacterPrefab));
        collectableModel.transform.parent = this.CollectableParentContainer.transform;
        collectableModel.layer = this.CollectableParentContainer.layer;
        collectableModel.transform.localPosition = Vector3.zero;
        collectableModel.transform.localRotation = Quaternion.identity;
        collectableModel.transform.localScale = Vector3.one;
        foreach (Transform child in collectableModel.transform)
            child.gameObject.layer = this.CollectableParentContainer.layer;
    }
}
