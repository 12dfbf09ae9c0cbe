/*
 * Runs a daily reward screen. On Show it refreshes the day's state from DailyTaskManager, writes
 * the five reward amounts onto the day tabs and marks each tab complete, today or pending. It then
 * shows either the partly collected word or a preview of tomorrow's reward, and slides the tabs
 * and buttons in with staggered tweens. Update counts down to local midnight once per second and,
 * while the menu is shown, plays a spinning glint on whatever transform UpdateLetters or
 * UpdateTabs chose last. Back input slides everything out and pops the menu only after the tweens
 * end, and AnimatingMenu blocks back input while either animation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuDailyTask : IMenu
{
    /// <summary>
    /// Largest jitter, in local units, applied to the glint on the x and y axes, so each glint
    /// lands somewhere within plus or minus 20 of its target.
    /// </summary>
    private const float RandomGlintOffset = 20f;

    public UISprite GlintSprite;
    public ButtonEventHandler BackButton;
    public ButtonEventHandler MoreGamesButton;
    public UILabel TimeRemainingLabel;
    public UILabel LettersLabel;
    public UISprite ReturnTomorrowRewardSprite;
    public GameObject ReturnTomorrowParentObject;
    public UILabel ReturnTomorrowAmountLabel;
    public UISprite ReturnTomorrowIconSprite;

    private int m_PreviousSecond;
    /// <summary>
    /// Number of countdown ticks between glints; with 2, a glint starts on every second tick.
    /// </summary>
    private int m_SecondsUntilGlint = 2;
    private int m_GlintSeconds;
    private bool m_ShowingGlint;
    /// <summary>
    /// Stays null until UpdateLetters or UpdateTabs picks a target, and ShowGlint draws nothing
    /// while it is null.
    /// </summary>
    private Transform m_TargetGlintTransform;

    public RewardTab TabA;
    public RewardTab TabB;
    public RewardTab TabC;
    public RewardTab TabD;
    public RewardTab TabE;

    /// <summary>
    /// Resting x positions of the five tabs, 120 units apart; AnimatedShow tweens each tab from the
    /// offscreen x to its slot here.
    /// </summary>
    private float TabAX = -240f;
    private float TabBX = -120f;
    private float TabCX = 0f;
    private float TabDX = 120f;
    private float TabEX = 240f;

    public GameObject ButtonParentObject;

    /// <summary>
    /// True while AnimatedShow or AnimatedHide runs; BackButtonOnClick ignores input while it is
    /// set.
    /// </summary>
    private bool AnimatingMenu;

    private void Start()
    {
        BackButton.onTouchUpInside += BackButtonOnClick;
        MoreGamesButton.onTouchUpInside += OnMoreGamesPressed;
        // The glint starts shrunk to 0.01 so it is only visible while ShowGlint scales it up.
        GlintSprite.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }

    private void OnMoreGamesPressed(object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();
    }

    private void Update()
    {
        // Time left until next local midnight; at 21:05:09 this gives 2:54:51.
        TimeSpan difference = DateTime.Today.AddDays(1.0) - DateTime.Now;
        // Only the seconds component is compared, so the label and glint counter change once per
        // real second rather than every frame.
        if (difference.Seconds != m_PreviousSecond)
        {
            m_PreviousSecond = difference.Seconds;
            // Single digits get a leading zero: 3 hours gives "03", 14 gives "14"; minutes and
            // seconds work the same way.
            string hours = ((difference.Hours.ToString().Length != 1) ? string.Empty : "0") + difference.Hours;
            string minutes = ((difference.Minutes.ToString().Length != 1) ? string.Empty : "0") + difference.Minutes;
            string seconds = ((difference.Seconds.ToString().Length != 1) ? string.Empty : "0") + difference.Seconds;
            TimeRemainingLabel.text = "Time Remaining: " + hours + ":" + minutes + ":" + seconds;

            // Ticks are only counted while the menu is shown; each glint spins for about one
            // second, so with a two-tick gap one glint ends before the next starts.
            if (m_ShowingGlint)
            {
                m_GlintSeconds++;
                if (m_GlintSeconds >= m_SecondsUntilGlint)
                {
                    m_GlintSeconds = 0;
                    StartCoroutine(ShowGlint());
                }
            }
        }
    }

    public override void Show()
    {
        base.Show();

        // Manager state is refreshed before the rewards, word and day counts are read below, so
        // the screen reflects the current day.
        DailyTaskManager.Manager.CheckForWordReset();
        DailyTaskManager.Manager.UpdateTimer();

        // Rewards index 0 to 4 maps to the day 1 to day 5 tabs; "N0" gives whole numbers with
        // group separators, such as 1500 as "1,500" under an English culture.
        TabA.TabCostLabel.text = DailyTaskManager.Rewards[0].ToString("N0");
        TabB.TabCostLabel.text = DailyTaskManager.Rewards[1].ToString("N0");
        TabC.TabCostLabel.text = DailyTaskManager.Rewards[2].ToString("N0");
        TabD.TabCostLabel.text = DailyTaskManager.Rewards[3].ToString("N0");
        TabE.TabCostLabel.text = DailyTaskManager.Rewards[4].ToString("N0");

        // Both calls can set the glint target; UpdateTabs runs second, so a tab marked as today
        // replaces the return-tomorrow sprite as the target.
        UpdateLetters();
        UpdateTabs();

        StartCoroutine(AnimatedShow());

        m_ShowingGlint = true;

        PlayerData.ShowingNewDailyMissionTag = false;

        // The more-games button is hidden on every Show, though its handler stays attached from
        // Start.
        NGUITools.SetActive(MoreGamesButton.gameObject, false);

        MoreGamesButton.transform.localPosition = new Vector3(105, 70, 0);
        BackButton.transform.localPosition = new Vector3(-229, 70, 0);
    }

    public override void Hide()
    {
        // Stops new glints from starting; a glint already spinning runs to the end of its
        // coroutine.
        m_ShowingGlint = false;
        base.Hide();
    }

    /// <summary>
    /// Moves every tab to the shared offscreen x and the buttons 240 units down, so each
    /// AnimatedShow starts from the same place even after an earlier hide.
    /// </summary>
    private void ResetAnimationTransforms()
    {
        ButtonParentObject.transform.localPosition = new Vector3(0, -240, 0);
        TabA.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabB.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabC.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabD.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabE.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
    }

    private IEnumerator AnimatedShow()
    {
        AnimatingMenu = true;

        ResetAnimationTransforms();

        // Tabs start 0.04 seconds apart from left to right, each tween taking 0.4 seconds; the
        // final 0.4 second wait after the last start clears the flag once the last tween ends,
        // about 0.56 seconds in all.
        AVUtility.TweenPositionEaseInOut(TabA.ParentObject, 0.4f, new Vector3(TabAX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabB.ParentObject, 0.4f, new Vector3(TabBX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabC.ParentObject, 0.4f, new Vector3(TabCX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabD.ParentObject, 0.4f, new Vector3(TabDX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabE.ParentObject, 0.4f, new Vector3(TabEX, 0, 0));

        AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, 0, 0));

        yield return new WaitForSeconds(0.4f);

        AnimatingMenu = false;
    }

    private IEnumerator AnimatedHide(Action finishAction)
    {
        AnimatingMenu = true;

        // Buttons and tabs leave in reverse order, E to A; finishAction runs only after the last
        // tween has had its 0.4 seconds, so the menu is popped after it has slid away.
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, -240, 0));
        AVUtility.TweenPositionEaseInOut(TabE.ParentObject, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabD.ParentObject, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabC.ParentObject, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabB.ParentObject, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabA.ParentObject, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));

        yield return new WaitForSeconds(0.4f);

        finishAction();

        AnimatingMenu = false;
    }

    private IEnumerator ShowGlint()
    {
        Vector3 beginScale = Vector3.one * 50f;
        // The glint grows to a tall, narrow 29 by 61 shape rather than a uniform scale.
        Vector3 endScale = new Vector3(29f, 61f, 1f);

        if (GlintSprite != null && m_TargetGlintTransform != null)
        {
            // Position is copied in world space from the target, then the random jitter and a z
            // shift of -2 are added in local space.
            GlintSprite.transform.position = m_TargetGlintTransform.position;
            GlintSprite.transform.localPosition += new Vector3(UnityEngine.Random.Range(-RandomGlintOffset, RandomGlintOffset),
                                                               UnityEngine.Random.Range(-RandomGlintOffset, RandomGlintOffset),
                                                               -2);
            GlintSprite.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            GlintSprite.transform.localRotation = Quaternion.identity;

            // The grow tween lasts 0.5 seconds; at 360 degrees per second the spin reaches 180
            // degrees at about the same moment, so the shrink tween below takes over for the
            // second half.
            TweenScale.Begin(GlintSprite.gameObject, 0.5f, endScale);

            float currentRotation = 0f;

            bool shrinkStarted = false;
            while (currentRotation < 360f)
            {
                currentRotation += 360f * Time.deltaTime;

                // shrinkStarted makes the shrink tween start once, at the half turn, rather than
                // every frame past 180 degrees.
                if (currentRotation >= 180f && !shrinkStarted)
                {
                    shrinkStarted = true;
                    TweenScale.Begin(GlintSprite.gameObject, 0.5f, new Vector3(0.01f, 0.01f, 0.01f));
                }

                // Clamping makes the last frame rest at exactly 360 degrees, which also ends the
                // loop.
                if (currentRotation > 360f)
                {
                    currentRotation = 360f;
                }

                GlintSprite.transform.localRotation = Quaternion.Euler(0f, 0f, currentRotation);

                // Advances one rotation step per rendered frame.
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private void UpdateLetters()
    {
        // Shows the word when one is available; otherwise shows the return-tomorrow panel with the
        // next reward.
        if (DailyTaskManager.Manager.WordAvailable)
        {
            LettersLabel.gameObject.SetActive(true);
            ReturnTomorrowParentObject.SetActive(false);

            ConstructWord();
        }
        else
        {
            LettersLabel.gameObject.SetActive(false);
            ReturnTomorrowParentObject.SetActive(true);

            int daysComplete = DailyTaskManager.Manager.GetDaysCompleted();

            // Turns the completed-day count into a valid Rewards index. With the reset flag, five
            // days wrap to 0, so the preview shows the day 1 reward; without it they cap at 4, so
            // the day 5 reward repeats.
            if (DailyTaskManager.RESET_STREAK_ON_COMPLETE)
            {
                if (daysComplete >= 5)
                {
                    daysComplete = 0;
                }
            }
            else
            {
                if (daysComplete >= 5)
                {
                    daysComplete = 4;
                }
            }

            ReturnTomorrowAmountLabel.text = DailyTaskManager.Rewards[daysComplete].ToString("N0");
            // The sprite name uses the 1-based day: two days complete gives "mission-coin3-big".
            ReturnTomorrowIconSprite.spriteName = "mission-coin" + (daysComplete + 1) + "-big";
            ReturnTomorrowIconSprite.MakePixelPerfect();

            m_TargetGlintTransform = ReturnTomorrowRewardSprite.transform;
        }
    }

    private void UpdateTabs()
    {
        // Each tab i from 0 to 4 is complete when daysComplete is greater than i, labelled TODAY
        // if currentDay equals i and otherwise DAY i+1. Tabs B to E that are not complete show as
        // today, and become the glint target, only when currentDay equals i. Example: daysComplete
        // 2 and currentDay 2 give A and B complete as DAY 1 and DAY 2, C as today and glint
        // target, and D and E pending.
        int daysComplete = DailyTaskManager.Manager.GetDaysCompleted();
        int currentDay = DailyTaskManager.Manager.GetCurrentDayIntoStreak();

        if (daysComplete > 0)
        {
            // Unlike the later tabs, TabA when not complete is always shown as today, whatever
            // currentDay is.
            TabA.SetAsComplete((currentDay == 0) ? "TODAY" : "DAY 1");
        }
        else
        {
            TabA.SetAsTodayIncomplete();
            m_TargetGlintTransform = TabA.IconSprite.transform;
        }

        if (daysComplete > 1)
        {
            TabB.SetAsComplete((currentDay == 1) ? "TODAY" : "DAY 2");
        }
        else if (currentDay == 1)
        {
            TabB.SetAsTodayIncomplete();
            m_TargetGlintTransform = TabB.IconSprite.transform;
        }
        else
        {
            TabB.SetAsIncomplete("DAY 2");
        }

        if (daysComplete > 2)
        {
            TabC.SetAsComplete((currentDay == 2) ? "TODAY" : "DAY 3");
        }
        else if (currentDay == 2)
        {
            TabC.SetAsTodayIncomplete();
            m_TargetGlintTransform = TabC.IconSprite.transform;
        }
        else
        {
            TabC.SetAsIncomplete("DAY 3");
        }

        if (daysComplete > 3)
        {
            TabD.SetAsComplete((currentDay == 3) ? "TODAY" : "DAY 4");
        }
        else if (currentDay == 3)
        {
            TabD.SetAsTodayIncomplete();
            m_TargetGlintTransform = TabD.IconSprite.transform;
        }
        else
        {
            TabD.SetAsIncomplete("DAY 4");
        }

        if (daysComplete > 4)
        {
            TabE.SetAsComplete((currentDay == 4) ? "TODAY" : "DAY 5");
        }
        else if (currentDay == 4)
        {
            TabE.SetAsTodayIncomplete();
            m_TargetGlintTransform = TabE.IconSprite.transform;
        }
        else
        {
            TabE.SetAsIncomplete("DAY 5");
        }
    }

    private void ConstructWord()
    {
        // The first GetNumLettersCollected letters are coloured gold and the rest grey by
        // inserting NGUI colour tags. Each tag is added at most once, before the first letter of
        // its run; with "WORD" and two letters collected the label reads "[FFBA00]WO[555555]RD".
        string currentWord = DailyTaskManager.Manager.GetCurrentWord().ToUpper();

        string word = string.Empty;

        bool openedCollectedTag = false;
        bool openedNotCollectedTag = false;

        for (int i = 0; i < currentWord.Length; ++i)
        {
            if (i < DailyTaskManager.Manager.GetNumLettersCollected())
            {
                if (openedCollectedTag == false)
                {
                    openedCollectedTag = true;
                    word += "[FFBA00]";
                }
            }
            else
            {
                if (openedNotCollectedTag == false)
                {
                    openedNotCollectedTag = true;
                    word += "[555555]";
                }
            }

            word += currentWord[i];
        }

        LettersLabel.text = word;
    }

    private void BackButtonOnClick(object sender, EventArgs e)
    {
        // Ignoring input mid-animation stops a double press from starting two hides and popping
        // the menu twice.
        if (AnimatingMenu == false)
        {
            AudioManager.PlayMenuBack();
            StartCoroutine(AnimatedHide(delegate { NMenuManager.Manager.PopMenu(); }));
        }
    }

    public override void OnBackButtonPressed()
    {
        // The system back action takes the same path as the on-screen button, passing null sender
        // and args, which BackButtonOnClick never reads.
        BackButtonOnClick(null, null);
    }

    public override string ToString()
    {
        return string.Format("Daily Task");
    }

    /// <summary>
    /// One day tab, with its parts assigned in the inspector. Each setter swaps the background
    /// sprite for its state (panel3 complete, panel2 today, panel1 pending), resizes it to the new
    /// art with MakePixelPerfect and sets the day label.
    /// </summary>
    [System.Serializable]
    public class RewardTab
    {
        public GameObject ParentObject;
        public UISprite TabBackSprite;
        public UISprite IconSprite;
        public UILabel TabCostLabel;
        public UILabel TabDayLabel;

        public void SetAsComplete(string day)
        {
            TabBackSprite.spriteName = "daily-panel3";
            TabBackSprite.MakePixelPerfect();
            TabDayLabel.text = day;
        }

        public void SetAsTodayIncomplete()
        {
            TabBackSprite.spriteName = "daily-panel2";
            TabBackSprite.MakePixelPerfect();
            TabDayLabel.text = "TODAY";
        }

        public void SetAsIncomplete(string day)
        {
            TabBackSprite.spriteName = "daily-panel1";
            TabBackSprite.MakePixelPerfect();
            TabDayLabel.text = day;
        }
    }
}
