/*
 * Runs the gacha capsule screen. Show resets the view and waits for a token tap, TokenClick starts
 * the ball animation and a timed wait, and Update ends that wait on a tap or a timeout by calling
 * CompletedAnimation. CompletedAnimation draws a reward, first from the sheet's scripted list,
 * indexed by a counter saved in PlayerPrefs, and then from weighted random rolls over the sheet's
 * rarity tiers. It hands the reward to GiveReward, which credits PlayerData, fills the labels,
 * saves and shows the close button. CloseClick replays with the fast animation until timesPlayed
 * reaches boughtAmount, then pops the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;

public class MenuMysteryBox : IMenu
{
    private const int NumTests = 500;
    /// <summary>
    /// characterNames, characterTypes and characterAmounts are parallel arrays indexed by a 1-based
    /// character ID minus one. characterAmounts holds the token total at which that character
    /// unlocks, so ID 3 needs 100 tokens.
    /// </summary>
    public static string[] characterNames = new string[] { "Zappers", "Belts", "Ketchup Bottles", "Wheels" };
    public static GranRunCharacters.CharacterNames[] characterTypes = new GranRunCharacters.CharacterNames[] { GranRunCharacters.CharacterNames.Alien, GranRunCharacters.CharacterNames.JudoGirl, GranRunCharacters.CharacterNames.HotDogGuy, GranRunCharacters.CharacterNames.GoKarter };       // Be careful when messing with this, they are links to the skins
    public static int[] characterAmounts = new int[] { 25, 50, 100, 200 };

    /// <summary>
    /// The last drawn reward. CompletedAnimation or WorkOutRandomReward writes it, and GiveReward
    /// consumes it and may rewrite it to 1000 coins.
    /// </summary>
    public RewardType currentReward;
    public int currentRewardValue;
    /// <summary>
    /// 1-based and used only for Characters rewards, where it selects characterTokenObjects[ID - 1]
    /// and the "CharacterToken" save key.
    /// </summary>
    public int currentCharacterID;

    /// <summary>
    /// Indexed by (int)RewardType, so its order has to follow the enum, including the Coins2 slot
    /// at index 8.
    /// </summary>
    public GameObject[] rewardObject;
    public GameObject[] characterTokenObjects;

    public UILabel rewardLabel;
    public UILabel collectableLabel;
    public AudioSource mysteryAudio;
    private bool isWaitingForComplete = false;
    /// <summary>
    /// Time.time at which the current wait began; completeTime is the wait's length in seconds.
    /// </summary>
    private double lastCompleteTime;
    private float completeTime;

    public MysterySpreadsheet mysterySheet;

    public GameObject popupScreen;

    public GameObject ScaleParent;

    public Animation ballObject;

    public ScaleUp sparkle;

    private float timeSinceStart;
    private float timeSinceLastBought;
    /// <summary>
    /// Running average of the seconds between Show calls, updated only in Show.
    /// </summary>
    private float averageTimeBought;
    private int boxesBought;

    [HideInInspector]
    public int timesPlayed = 0;
    /// <summary>
    /// Number of balls to open this visit. CloseClick replays until timesPlayed reaches it, then
    /// resets it to 1.
    /// </summary>
    public int boughtAmount = 0;

    /// <summary>
    /// Affects only the next menu pop, because CloseClick sets the backing field back to true
    /// afterwards.
    /// </summary>
    public bool ShouldLoadPreviousMenu
    {
        set { _shouldLoadPreviousMenu = value; }
    }

    public ButtonEventHandler closeScreen;
    public ButtonEventHandler tokenButton;
    /// <summary>
    /// True for the follow-up balls of a multi-ball opening, where Update uses the shorter audio
    /// timing.
    /// </summary>
    private bool isDoubleBalls;
    private bool _shouldLoadPreviousMenu = true;
    StringBuilder sb = new StringBuilder();

    /// <summary>
    /// Reset in Show and set by GiveReward, so they describe the current opening only.
    /// </summary>
    private bool m_HasBoughtThisOpen = false;
    private int m_TimesBoughtThisOpen = 0;
    /// <summary>
    /// Guards LoadNewCommon so the common list is refilled at most once per instance.
    /// </summary>
    private bool hasLoadedSheet = false;
    /// <summary>
    /// Reward counts by name. Only TestRandomRewards creates it, and AddTestResult ignores calls
    /// while it is null.
    /// </summary>
    public Dictionary<string, int> m_TestRewards;
    private int m_TotalTests;

    void Start()
    {
        timeSinceStart = Time.time;
        timeSinceLastBought = Time.time;
        closeScreen.onTouchUpInside += CloseClick;
        tokenButton.onTouchUpInside += TokenClick;
        ballObject["Play"].speed = 1.2f;
        ballObject["FastPlay"].speed = 1.2f;
    }

    /// <summary>
    /// Restarts the shared clip and jumps 4.5 seconds into it, at pitch 1.2 and the sound option's
    /// volume.
    /// </summary>
    void PlaySparkleSound()
    {
        mysteryAudio.Play();
        mysteryAudio.volume = GameData.OptionSoundVolume;
        mysteryAudio.pitch = 1.2f;
        mysteryAudio.time = 4.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isWaitingForComplete)
        {
            // Follow-up balls start the sparkle part after 1.9 s, while the first ball plays the
            // clip from its start after 2.5 s. The isPlaying check prevents a restart every frame,
            // but it restarts the clip if the clip ends before the wait does.
            if(isDoubleBalls)
            {
                if(Time.time - lastCompleteTime > 1.9f && !mysteryAudio.isPlaying)
                {
                    PlaySparkleSound();
                }
            }
            else
            {
                if (Time.time - lastCompleteTime > 2.5f && !mysteryAudio.isPlaying)
                {
                    mysteryAudio.Play();
                    mysteryAudio.pitch = 1.2f;
                    mysteryAudio.time = 0.0f;
                }
            }

            // A tap skips the rest of the wait, and both branches do the same steps. Clearing the
            // flag last stops the next frame from drawing a second reward.
            if (Input.GetMouseButtonDown(0))
            {
                mysteryAudio.Stop();
                PlaySparkleSound();
                CompletedAnimation();
                isWaitingForComplete = false;
            }
            else if (Time.time - lastCompleteTime > completeTime)
            {
                mysteryAudio.Stop();
                PlaySparkleSound();
                CompletedAnimation();
                isWaitingForComplete = false;
            }
        }
    }

    /// <summary>
    /// Arms Update to finish after waitTime seconds; TokenClick passes 6.8 s and multi-ball replays
    /// pass 2.0 s.
    /// </summary>
    public void StartWait(float waitTime)
    {
        completeTime = waitTime;
        lastCompleteTime = Time.time;
        isWaitingForComplete = true;
    }

    /// <summary>
    /// Weighted pick that returns an index into chancesList, where each entry's integer weight sets
    /// its share of the roll.
    /// </summary>
    int RandomValue(List<int> chancesList)
    {
        // Add them all together
        int totalAmount = 0;

        for (int c = 0; c < chancesList.Count; c++)
        {
            // Only index 3 is scaled, and only in the total. The scan below uses raw weights, so
            // the extra range falls through to the last index. With weights 50,30,15,5 and
            // multiplier 2 the total is 110, and rolls 96-100 and 101-110 both give 3, which is 15
            // of 111 outcomes.
            if (c == 3 && AGDailyEvents.Instance.IsEventActive() && AGDailyEvents.Instance.CurrentEvent.Type == AGEventType.JackpotChanceIncrease)
            {
                totalAmount += (int)(chancesList[c] * AGDailyEvents.Instance.CurrentEvent.Multiplier);
            }
            else
            {
                totalAmount += chancesList[c];
            }
        }

        // Generate random number
        int ranAmount = UnityEngine.Random.Range(0, totalAmount + 1);

        int totalCount = 0;
        // Loop through arrays to see which one has the correct random value
        for (int c = 0; c < chancesList.Count; c++)
        {
            totalCount += (chancesList[c]);

            // The comparison is inclusive, so a roll of 0 lands on index 0.
            if (ranAmount <= totalCount)
            {
                return c;
            }
        }

        return chancesList.Count - 1;
    }

    /// <summary>
    /// Unlocks and selects the skin only while it is still locked, then refreshes the costume
    /// menu's current-skin selection.
    /// </summary>
    void GiveCostume(GranRunCharacters.CharacterNames characterIDToUnlock)
    {
        MenuCostume costumes = NMenuManager.Manager.GetCostumeMenu();

        if (costumes.Characters.IsCharacterLocked(characterIDToUnlock))
        {
            costumes.Characters.UnlockSkinAndSelect(characterIDToUnlock);
            costumes.DetectCurrentSkinForCharacterSelect();
        }
    }

    /// <summary>
    /// Credits the current reward to PlayerData, writes the labels, saves, and then ends the draw
    /// through FinalBit.
    /// </summary>
    void GiveReward()
    {
        switch (currentReward)
        {
            case RewardType.Coins:
            case RewardType.Coins2:
                PlayerData.Coins += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Coins";
                break;
            case RewardType.Characters:

                // Doubling happens before the token total and the labels are computed, so both
                // show the doubled amount.
                if (AGDailyEvents.Instance.CurrentEvent != null && AGDailyEvents.Instance.CurrentEvent.Type == AGEventType.DoubleGachaCharacterTokens)
                {
                    currentRewardValue *= 2;
                }

                string characterTokenName = "CharacterToken" + currentCharacterID;
                int characterArrayID = currentCharacterID - 1;

                MenuCostume _costumeMenu = NMenuManager.Manager.GetCostumeMenu();

                // Tokens accumulate only for a locked character. For example, ID 2 is index 1 with
                // a threshold of 50; with 40 saved and 5 won, the save becomes 45 and the label
                // asks for 5 more.
                if (_costumeMenu.Characters.IsCharacterLocked(characterTypes[characterArrayID]))
                {
                    int currentAmount = PlayerData.GetCharacterTokenUnlocked("CharacterToken" + currentCharacterID);

                    PlayerData.SetCharacterTokenUnlocked(characterTokenName, currentAmount + currentRewardValue);

                    if (currentAmount + currentRewardValue >= characterAmounts[characterArrayID])
                    {
                        GiveCostume(characterTypes[characterArrayID]);
                    }

                    if (characterArrayID < characterNames.Length)
                    {
                        rewardLabel.text = currentRewardValue.ToString() + "x " + characterNames[characterArrayID];
                    }
                    else
                    {
                        rewardLabel.text = currentRewardValue.ToString() + "x Collectables";
                    }

                    string characterName = AGCharacterData.GetDataForType(characterTypes[characterArrayID]).Name;

                    collectableLabel.gameObject.SetActive(true);

                    if ((characterAmounts[characterArrayID]) - (currentAmount + currentRewardValue) > 0)
                    {
                        collectableLabel.text = "Collect " + ((characterAmounts[characterArrayID]) - (currentAmount + currentRewardValue)).ToString() + " More to Unlock \n" + characterName;
                    }
                    else
                    {
                        collectableLabel.text = characterName + " Unlocked!";
                    }
                }
                else
                {
                    // A character that is already unlocked becomes a flat 1000 coins, and the
                    // shown model switches from the token to the coins object.
                    currentReward = RewardType.Coins;
                    currentRewardValue = 1000;
                    characterTokenObjects[characterArrayID].SetActive(false);
                    rewardObject[(int)currentReward].SetActive(true);
                    PlayerData.Coins += 1000;
                    rewardLabel.text = currentRewardValue.ToString() + "x Coins";
                }
                break;
            case RewardType.Gems:
                PlayerData.Gems += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Gems";
                break;
            case RewardType.Resurrections:
                PlayerData.Resurrection += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Resurrections";
                break;
            case RewardType.DoubleJump:
                PlayerData.DoubleJump += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Double Jumps";
                break;
            case RewardType.Boost:
                PlayerData.Boost += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Boosts";
                break;
            case RewardType.SuperBoost:
                PlayerData.SuperBoost += currentRewardValue;
                GameData.SuperBoostQuantity += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Super Boosts";
                break;
            case RewardType.SuperResurrections:
                PlayerData.SuperResurrection += currentRewardValue;
                GameData.SuperResurrectionQuantity += currentRewardValue;
                rewardLabel.text = currentRewardValue.ToString() + "x Super Resurrections";
                break;
        }

        // Drops the last character to make the label singular, so "1x Coins" becomes "1x Coin".
        // This works because every label set above ends in a plural s.
        if (currentRewardValue <= 1)
        {
            rewardLabel.text = rewardLabel.text.Substring(0, rewardLabel.text.Length - 1);
        }

        // After saving, the new balances are copied into GameData's spendable totals.
        PlayerData.SaveAll();
        GameData.CoinsToSpend = PlayerData.Coins;
        GameData.GemsToSpend = PlayerData.Gems;
        m_HasBoughtThisOpen = true;
        m_TimesBoughtThisOpen++;

        FinalBit();
    }

    /// <summary>
    /// Ends a draw by showing the close button and the result popup and hiding the ball.
    /// </summary>
    void FinalBit()
    {
        closeScreen.gameObject.SetActive(true);
        ballObject.gameObject.SetActive(false);

        popupScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Turns a double jump, super boost or boost the player already owns permanently into a single
    /// resurrection. It also marks coins from the rare tier (rarity 2) as Coins2, so
    /// rewardObject[8] is shown instead of rewardObject[0].
    /// </summary>
    void GetRewardPerma(ref RewardType objectType, ref int objectValue, int rarityBox)
    {
        // If it's perma and you still get max out, give you one resurrect instead
        if (objectType == RewardType.DoubleJump && PlayerData.PermaDoubleJump >= 1)
        {
            objectType = RewardType.Resurrections;
            objectValue = 1;
        }

        if (objectType == RewardType.SuperBoost && PlayerData.PermaSuperBoost >= 1)
        {
            objectType = RewardType.Resurrections;
            objectValue = 1;
        }

        if (objectType == RewardType.Boost && PlayerData.PermaBoost >= 1)
        {
            objectType = RewardType.Resurrections;
            objectValue = 1;
        }

        if (objectType == RewardType.Coins && rarityBox == 2)
        {
            objectType = RewardType.Coins2;
        }
    }

    void CompletedAnimation()
    {
        // Index into the scripted list. It persists in PlayerPrefs, so the scripted order
        // continues across sessions and each entry is handed out only once.
        int currentBox = PlayerPrefs.GetInt("CurrentMysteryBox", 0);

        // If we have exceeded the execoded list of objects to get, work out an outcome using the sheet and random values
        if (currentBox >= mysterySheet.initalObjectType.Count)
        {
            WorkOutRandomReward();
        }
        else
        {
            int currentArraySpace = currentBox;

            currentReward = (RewardType)mysterySheet.initalObjectType[currentArraySpace];
            currentRewardValue = mysterySheet.initalObjectValue[currentArraySpace];
            currentCharacterID = mysterySheet.initalCharacterIDs[currentArraySpace];
            // Scripted draws pass rarity 0, so they never become Coins2.
            GetRewardPerma(ref currentReward, ref currentRewardValue, 0);

            currentBox++;
            PlayerPrefs.SetInt("CurrentMysteryBox", currentBox);
            PlayerPrefs.Save();
        }

        rewardLabel.gameObject.SetActive(true);

        sparkle.gameObject.SetActive(true);
        sparkle.ActivateScale();

        // Hides every model before showing the one for this reward: character tokens use ID - 1,
        // and all other rewards use the enum value.
        for (int c = 0; c < rewardObject.Length; c++)
        {
            rewardObject[c].SetActive(false);
        }

        for (int c = 0; c < characterTokenObjects.Length; c++)
        {
            characterTokenObjects[c].SetActive(false);
        }


        if (currentReward == RewardType.Characters)
        {
            characterTokenObjects[currentCharacterID - 1].SetActive(true);
        }
        else
        {
            rewardObject[(int)currentReward].SetActive(true);
        }

        // GiveReward can still switch the shown model if the character turns out to be unlocked
        // already.
        GiveReward();
    }

    /// <summary>
    /// Runs NumTests random draws and writes each recorded result's share of all recorded draws
    /// into sb as sorted "name: (xx.xx%)" lines; for example, 40 of 500 gives 8.00%. These draws
    /// overwrite the current reward fields and can prune the common list, just like real draws.
    /// </summary>
    public void TestRandomRewards()
    {
        if (m_TestRewards == null)
        {
            m_TestRewards = new Dictionary<string, int>();
        }

        for (int i = 0; i < NumTests; i++)
        {
            WorkOutRandomReward();
        }

        List<string> keys = m_TestRewards.Keys.ToList();
        keys.Sort();
        sb = new StringBuilder();

        foreach (var testResult in keys)
        {
            float percentage = (100f / m_TotalTests) * m_TestRewards[testResult];
            sb.AppendLine(testResult + ": (" + percentage.ToString("N2") + "%)");
        }
    }

    /// <summary>
    /// Calls to this method are compiled out of builds where UNITY_EDITOR is not defined.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void AddTestResult(string name)
    {
        if (m_TestRewards != null)
        {
            if (m_TestRewards.ContainsKey(name))
            {
                m_TestRewards[name] = ++m_TestRewards[name];
            }
            else
            {
                m_TestRewards.Add(name, 1);
            }

            m_TotalTests++;
        }
    }

    /// <summary>
    /// Rolls a tier from boxChances (0 common, 1 uncommon, 2 rare, 3 jackpot), then rolls an entry
    /// within that tier and writes the current reward fields. Only the common tier removes entries
    /// for characters already unlocked.
    /// </summary>
    void WorkOutRandomReward()
    {
        int boxRarity = RandomValue(mysterySheet.boxChances);

        if (boxRarity == 0)
        {
            for (int i = 0; i < mysterySheet.commonObjectType.Count; i++)
            {
                // Type 1 is RewardType.Characters. Removal edits all four parallel lists of the
                // shared sheet together, and i-- re-checks the entry that shifts into slot i.
                if (mysterySheet.commonObjectType[i] == 1)
                {
                    var characterArrayID = mysterySheet.commonCharacterIDs[i] - 1;
                    MenuCostume _costumeMenu = NMenuManager.Manager.GetCostumeMenu();

                    if (!_costumeMenu.Characters.IsCharacterLocked(characterTypes[characterArrayID]))
                    {
                        mysterySheet.commonObjectType.RemoveAt(i);
                        mysterySheet.commonObjectValue.RemoveAt(i);
                        mysterySheet.commonObjectChance.RemoveAt(i);
                        mysterySheet.commonCharacterIDs.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Refills the common list once when pruning empties it; later empty lists are not
            // reloaded.
            if (mysterySheet.commonObjectType.Count <= 0  && !hasLoadedSheet)
            {
                hasLoadedSheet = true;
                mysterySheet.LoadNewCommon();
            }

            int commonRarity = RandomValue(mysterySheet.commonObjectChance);

            currentReward = (RewardType)mysterySheet.commonObjectType[commonRarity];
            currentRewardValue = mysterySheet.commonObjectValue[commonRarity];
            currentCharacterID = mysterySheet.commonCharacterIDs[commonRarity];
            GetRewardPerma(ref currentReward, ref currentRewardValue, boxRarity);
        }


        if (boxRarity == 1)
        {
            int unCommonRarity = RandomValue(mysterySheet.uncommonObjectChance);

            currentReward = (RewardType)mysterySheet.uncommonObjectType[unCommonRarity];
            currentRewardValue = mysterySheet.uncommonObjectValue[unCommonRarity];
            currentCharacterID = mysterySheet.uncommonCharacterIDs[unCommonRarity];
            GetRewardPerma(ref currentReward, ref currentRewardValue, boxRarity);
        }

        if (boxRarity == 2)
        {
            int rareRarity = RandomValue(mysterySheet.rareObjectChance);

            currentReward = (RewardType)mysterySheet.rareObjectType[rareRarity];
            currentRewardValue = mysterySheet.rareObjectValue[rareRarity];
            currentCharacterID = mysterySheet.rareCharacterIDs[rareRarity];
            GetRewardPerma(ref currentReward, ref currentRewardValue, boxRarity);
        }

        if (boxRarity == 3)
        {
            int jackpotRarity = RandomValue(mysterySheet.jackPotObjectChance);

            currentReward = (RewardType)mysterySheet.jackPotObjectType[jackpotRarity];
            currentRewardValue = mysterySheet.jackPotObjectValue[jackpotRarity];
            currentCharacterID = mysterySheet.jackPotCharacterIDs[jackpotRarity];
            GetRewardPerma(ref currentReward, ref currentRewardValue, boxRarity);
        }

        if (currentReward == RewardType.Characters)
        {
        }
    }

    /// <summary>
    /// Starts the first ball by playing the long animation, then waits 6.8 s or until a tap before
    /// the reward is drawn.
    /// </summary>
    void TokenClick(object sender, EventArgs e)
    {
        mysteryAudio.Stop();
        ballObject.Play("Play");
        tokenButton.gameObject.SetActive(false);
        StartWait(6.8f);
    }

    /// <summary>
    /// Each close counts one ball. Remaining balls replay at once in fast mode, and the last close
    /// resets the counters to a single ball and leaves the menu.
    /// </summary>
    void CloseClick(object sender, EventArgs e)
    {
        timesPlayed++;

        if (timesPlayed < boughtAmount)
        {
            SetupGacha(true);
        }
        else
        {
            timesPlayed = 0;
            boughtAmount = 1;
            // AnimatedHide runs the action immediately, so the menu pops within this call.
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.PopMenu(_shouldLoadPreviousMenu);
                _shouldLoadPreviousMenu = true;
            }));
        }
    }

    /// <summary>
    /// Called by name through Invoke from SetupGacha, so renaming it breaks that string lookup.
    /// </summary>
    public void ShowGacha()
    {
        ballObject.gameObject.SetActive(true);
        ballObject.Play("Idle");
    }

    /// <summary>
    /// Resets the screen for one ball. The first ball waits for a token tap, while multi-ball
    /// replays skip the button and go straight to the fast animation with a 2 s wait.
    /// </summary>
    public void SetupGacha(bool isMultiBall)
    {
        mysteryAudio.Stop();

        if (!isMultiBall)
        {
            ballObject.gameObject.SetActive(false);
            Invoke("ShowGacha", TWEEN_POSITION_TIME);
            tokenButton.gameObject.SetActive(true);
        }
        else
        {
            ballObject.gameObject.SetActive(true);
            tokenButton.gameObject.SetActive(false);
            ballObject.Play("FastPlay");
            StartWait(2.0f);
        }

        isDoubleBalls = isMultiBall;
        popupScreen.gameObject.SetActive(false);
        collectableLabel.gameObject.SetActive(false);
        rewardLabel.gameObject.SetActive(false);

        for (int c = 0; c < rewardObject.Length; c++)
        {
            rewardObject[c].SetActive(false);
        }

        for (int c = 0; c < characterTokenObjects.Length; c++)
        {
            characterTokenObjects[c].SetActive(false);
        }

        sparkle.gameObject.SetActive(false);
        closeScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sheet entries store these as ints and rewardObject is indexed by them, so reordering the
    /// enum changes both meanings.
    /// </summary>
    public enum RewardType
    {
        Coins,
        Characters,
        Gems,
        Resurrections,
        DoubleJump,
        Boost,
        SuperBoost,
        SuperResurrections,
        Coins2
    }


    public override void Show()
    {
        base.Show();
        boxesBought++;
        isWaitingForComplete = false;

        // Only gaps under 12 hours (43200 s) update the average, which moves halfway toward each
        // new gap: an average of 0 and a 60 s gap give 30.
        if (Time.time - timeSinceLastBought < 12.0f * 3600.0f)
        {
            averageTimeBought = (averageTimeBought + (Time.time - timeSinceLastBought)) / 2.0f;
        }

        timeSinceLastBought = Time.time;

        // Sets the persistent flag the first time this screen is shown.
        if (PlayerPrefs.GetInt("HasBoughtMysteryToken") == 0)
        {
            PlayerPrefs.SetInt("HasBoughtMysteryToken", 1);
            PlayerPrefs.Save();
        }

        SetupGacha(false);

        StartCoroutine(AnimatedShow());

        AVAdwhirlManager.Instance.HideAdvert();

        m_HasBoughtThisOpen = false;
        m_TimesBoughtThisOpen = 0;
    }

    public override void Hide()
    {
        base.Hide();

        if (m_HasBoughtThisOpen)
        {
        }
    }

    /// <summary>
    /// Grows the panel from quarter size to full size over 0.75 s with ease-out; the wait only
    /// keeps the coroutine alive for the tween's length.
    /// </summary>
    private IEnumerator AnimatedShow()
    {
        ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

        TweenScale tween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        tween.method = UITweener.Method.EaseOut;

        yield return new WaitForSeconds(0.75f);
    }

    /// <summary>
    /// There is no hide animation: the finish action runs at once.
    /// </summary>
    private IEnumerator AnimatedHide(System.Action finishAction)
    {
        finishAction();
        yield break;
    }

    public override string ToString()
    {
        return string.Format("Character Advertisement");
    }
}
