/*
 * Shows a row of game icons on the death screen, each linking to an entry in gameSettings. Awake
 * fills every slot with a random icon; OpenDeathScreen hides them and, while the object is active,
 * a coroutine reveals them one by one with particles. Clicks are ignored until
 * hasFinishedAnimation is set. A click saves a PlayerPrefs flag, opens that entry's Android link
 * and swaps the slot's icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorriRo;
using Debug = TorriRo.Debug;

public class GameIcons : MonoBehaviour {

    //----------------------------------------
    // Classes
    //----------------------------------------
    [System.Serializable]
    public class GameIconSettings
    {
        /// <summary>
        /// PlayerPrefs key set to 1 when this entry's icon is clicked.
        /// </summary>
        public string saveName;
        public string iosURL;
        public string androidURL;
        public string amazonURL;
        public string windowsPhoneURL;
    }

    //----------------------------------------
    // Variables
    //----------------------------------------

    public GameIconSettings[] gameSettings;

    /// <summary>
    /// gameIcons, gameIconParticles and gameIconSettingID are indexed by the same slot number, so
    /// the last two need at least as many elements as gameIcons.
    /// </summary>
    public ButtonHandler[] gameIcons;
    public ParticleSystem[] gameIconParticles;
    /// <summary>
    /// Index into gameSettings of the entry each slot currently shows.
    /// </summary>
    public int[] gameIconSettingID;

    private int currentIcon;

    /// <summary>
    /// Gates GameIconClick so a click during the reveal animation does nothing.
    /// </summary>
    private bool hasFinishedAnimation = false;

    //----------------------------------------
    // Unity Functions
    //----------------------------------------

    void Awake()
    {
        for (int i = 0; i < gameIcons.Length; i++)
        {
            // The ID set here is the value GameIconClick receives.
            gameIcons[i].buttonHandlerID = i;
            gameIcons[i].buttonClickEventCustom += GameIconClick;
        }

        // On 3:2 screens the panel stays off, and OpenDeathScreen then skips the reveal.
        if (NGUIResolutionManager.CurrentRatioType == NGUIResolutionManager.RatioType.r3x2)
        {
            gameObject.SetActive(false);
        }

        for (int i = 0; i < gameIcons.Length; i++)
        {
            gameIcons[i].gameObject.SetActive(false);
            // Each earlier pick is excluded by UpdateScreen, so slots get distinct entries.
            UpdateScreen(i);
        }

        currentIcon = 0;
    }

    //----------------------------------------
    // User Functions
    //----------------------------------------
    private void GameIconClick(int buttonID)
    {
        if (hasFinishedAnimation)
        {
            PlayerPrefs.SetInt(gameSettings[gameIconSettingID[buttonID]].saveName, 1);
            Debug.Trace("Attempting Opening Link At: " + gameSettings[gameIconSettingID[buttonID]].androidURL);
            Application.OpenURL(gameSettings[gameIconSettingID[buttonID]].androidURL);

            UpdateScreen(buttonID);
        }
    }

    private void UpdateScreen(int buttonID)
    {
        hasFinishedAnimation = true;

        List<int> iconIDs = new List<int>();
        // Candidates are only entries that have an Android link.
        for (int i = 0; i < gameSettings.Length; i++)
        {
            if (!string.IsNullOrEmpty(gameSettings[i].androidURL))
            {
                iconIDs.Add(i);
            }
        }


        // Drops entries already shown in any slot.
        for (int i = 0; i < gameIconSettingID.Length; i++)
        {
            for (int j = 0; j < iconIDs.Count; j++)
            {
                if (iconIDs[j] == gameIconSettingID[i])
                {
                    iconIDs.RemoveAt(j);
                }
            }
        }

        // Example: with candidates {1, 4, 6}, Range(0, 3) returns 0 to 2, picking entry 1, 4 or 6.
        currentIcon = iconIDs[UnityEngine.Random.Range(0, iconIDs.Count)];

        // Texture is found by the entry index, e.g. entry 4 loads CycleGameIcons/Icon4.
        gameIcons[buttonID].transform.renderer.material.mainTexture = Resources.Load("CycleGameIcons/Icon" + currentIcon.ToString()) as Texture;
        gameIconSettingID[buttonID] = currentIcon;
    }

    //----------------------------------------
    // Public Functions
    //----------------------------------------

    public void OpenDeathScreen()
    {
        Debug.Trace(this, "OpenDeathScreen");
        for (int i = 0; i < gameIcons.Length;i++)
        {
            gameIcons[i].gameObject.SetActive(false);
        }

        hasFinishedAnimation = false;

        // Coroutines cannot start on an inactive object.
        if (this.gameObject.activeSelf)
            StartCoroutine(AnimateParticles());
    }

    public void HideDeathScreen()
    {
        Debug.Trace(this, "HideDeathScreen");
        for (int i = 0; i < gameIcons.Length; i++)
        {
            gameIcons[i].gameObject.SetActive(false);
        }
    }
    //----------------------------------------
    // Co Routines
    //----------------------------------------

    IEnumerator AnimateParticles()
    {
        // With three icons they appear at 0.5, 0.9 and 1.3 seconds, and clicks are enabled at 1.7
        // seconds.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < gameIcons.Length; i++)
        {
            gameIcons[i].gameObject.SetActive(true);
            gameIconParticles[i].Play();
            yield return new WaitForSeconds(0.4f);
        }

        hasFinishedAnimation = true;

        yield break;
    }
}
