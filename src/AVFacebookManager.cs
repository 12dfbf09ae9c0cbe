/*
 * A Unity component that wraps the Facebook SDK for one game scene. Start initialises the SDK, and
 * every successful login, whether restored at init or granted by a prompt, runs LoggedIn, which
 * requests the player's friends and the app's score list. Both responses are merged by user ID
 * into the shared facebookFriends list, and each entry's profile picture is filled in later by a
 * download coroutine. Score results are sorted by descending score before scoresEvent fires. Awake
 * sets the static instance and the API path prefix, so Instance() and API_VERSION are ready before
 * any Start runs.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System;
using Facebook;

public class AVFacebookManager : MonoBehaviour
{
    protected const string FbPageId = "YOUR_FACEBOOK_PAGE_ID";
    public static string AppID = "YOUR_FACEBOOK_APP_ID";

    protected const string LoggedInWithLikePermissionsKey = "fb_liwlpk";

    /// <summary>
    /// Each Awake overwrites this, so with several managers in a scene the last one to wake is
    /// returned.
    /// </summary>
    public static AVFacebookManager managerInstance;

    [HideInInspector]
    public string API_VERSION;

    [HideInInspector]
    public List<AVFacebookFriend> facebookFriends = new List<AVFacebookFriend>();

    [HideInInspector]
    public string hasLoggedIn = string.Empty;

    [HideInInspector]
    public string myFacebookID = string.Empty;

    [HideInInspector]
    public bool hasInitilized = false;

    /// <summary>
    /// Limits the publish-permission prompt to one attempt for the lifetime of this object.
    /// </summary>
    bool hasAttemptedPublished = false;

    private void Awake()
    {
        API_VERSION = "v2.2/";
        managerInstance = this;
    }

    

    public void Start()
    {
        // SupportedPlatforms returns true, so init runs on every platform.
        if (SupportedPlatforms()) { CallFBInit(); }
    }

    #region Events
    

    public delegate void LoggedInEvent();
    public event LoggedInEvent loggedInEvent;
    /// <summary>
    /// The event is null when nothing has subscribed, hence the check before invoking it.
    /// </summary>
    protected virtual void OnLoggedIn()
    {
        if (loggedInEvent != null)
        {
            loggedInEvent();
        }
    }


    public delegate void ScoresEvent();
    public event ScoresEvent scoresEvent;
    protected virtual void OnScores()
    {
        if (scoresEvent != null)
        {
            scoresEvent();
        }
    }

    /// <summary>
    /// This method provides the reward to the player and saves the new status.
    /// </summary>
    protected void OnGivenFacebookLoginReward()
    {
        PlayerData.Coins += 1000;
        AudioManager.PlayShopUpgrade();
        NMenuManager.Manager.UpdateMenuCoinDisplay();
        AVMsgBox.Show("Facebook", "Thank you for signing into Facebook. Here's 1000 free coins!");
        PlayerData.SaveAll();
    }

    #endregion

    /// <summary>
    /// Logs an error when unassigned but still returns null, so callers must check the result.
    /// </summary>
    public static AVFacebookManager Instance()
    {
        if (managerInstance == null)
        {
            Debug.LogError("Havn't Assigned AVFacebookManager");
        }
        return managerInstance;
    }


    public bool HasRecievedFacebookReward()
    {
        // The reward counts as received only when the stored value is exactly 1.
        return PlayerData.FacebookLiked == 1;
    }

    protected void SetRecievedFacebookReward()
    {
        PlayerData.FacebookLiked = 1;
    }

    public string GetBitlyLink()
    {
        return "https://www.facebook.com/AngryGranRun";
    }

    #region Login / out

	/// <summary>
	/// Static, so the count is shared by all instances. The post-increment means the first call
	/// logs 0.
	/// </summary>
	static int loggedInCount = 0;
    /// <summary>
    /// Reached from OnInitComplete, LoginCallback and LoginCallbackPublish. QueryScores ignores
    /// repeat calls while a query is pending, but RequestFriends does not. Overlapping friend
    /// responses still merge by ID and do not duplicate entries.
    /// </summary>
    public void LoggedIn()
    {
        Debug.Log("LoggedIn() call count: "+(loggedInCount++));
        // Stored so that PublishScore and GetMeID can find the player's own entry in
        // facebookFriends.
        myFacebookID = FB.UserId;
        
        hasLoggedIn = "Login was successful!";
        OnLoggedIn();
        RequestFriends();
        QueryScores();
    }


    public void CallFBLogin()
    {
        FB.Login("public_profile,user_friends", LoginCallback);
    }

    void LoginCallback(FBResult result)
    {
        string newState = string.Empty;

        // An error is checked first. A response with no error but no session is treated as a
        // cancel.
        if (result.Error != null)
            newState = "Error Occurred, Please Try Again";
        else if (!FB.IsLoggedIn)
            newState = "Login Cancelled";
        else
        {
            newState = "Login Successful!";
            LoggedIn();
        }

        hasLoggedIn = newState;
    }


    private void CallFBLoginForPublish()
    {
        print("FB: Called Publish Actions");
        // GetInt returns 0 when the key is absent, so the prompt is shown once per session until
        // permission has been saved.
        if (!hasAttemptedPublished && PlayerPrefs.GetInt("HasPublishPermission")==0)
        {
            hasAttemptedPublished = true;
            // The login is asynchronous. PublishScore posts its score straight after this call and
            // does not wait for the result.
            FB.Login("publish_actions", LoginCallbackPublish);            
        }
    }

    void LoginCallbackPublish(FBResult result)
    {
        string newState = string.Empty;

        if (result.Error != null)
            newState = "Error Occurred, Please Try Again";
        else if (!FB.IsLoggedIn)
            newState = "Login Cancelled";
        else
        {
            // The flag is saved only on success, so a refused request is asked again in a later
            // session.
            PlayerPrefs.SetInt("HasPublishPermission",1);
            PlayerPrefs.Save();
            LoggedIn();
            newState = "Login Successful!";
        }
    }
    #endregion

    #region Init
    private void CallFBInit()
    {
        // OnInitComplete runs once the SDK is ready. OnHideUnity runs when the SDK shows or hides
        // the game.
        FB.Init(OnInitComplete, OnHideUnity);
    }

    private void OnInitComplete()
    {
        hasInitilized = true;

        // Restores an existing session, so LoggedIn runs without showing a login prompt.
        if (FB.IsLoggedIn)
        {
            LoggedIn();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        TorriRo.Debug.Trace("AVFacebookManager", "Is game showing? " + isGameShown);
    }
    #endregion

    #region Friends
    /// <summary>
    /// Linear search by ID. It returns the shared entry object, so changes to it show up in the
    /// list, or null when no entry matches.
    /// </summary>
    public AVFacebookFriend ContainFriend(string friendID)
    {
        for (int f = 0; f < facebookFriends.Count; f++)
        {
            if (facebookFriends[f].ID == friendID)
            {
                return facebookFriends[f];
            }
        }
        return null;
    }

    public void RequestFriends()
    {
        // Asks for the installed flag, id, name and picture of each friend.
        FB.API(API_VERSION+"me/friends?fields=installed,id,name,picture", HttpMethod.GET, FriendsCallback, null);
    }

    void FriendsCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("FB: "+result.Error);
            return;
        }

        SimpleJSON.JSONNode friendsJSON = SimpleJSON.JSON.Parse(result.Text)["data"];


        foreach (SimpleJSON.JSONNode jsonNode in friendsJSON.Childs)
        {
            string installed = jsonNode["installed"].Value;

            string id = jsonNode["id"].Value;
            string name = jsonNode["name"].Value;
            string url = jsonNode["picture"]["data"]["url"].Value;

            // Installed is compared as the text "true". Friends without the app are skipped.
            if (installed == "true")
            {
                AVFacebookFriend containedFriend = ContainFriend(id);

                // The new object is dropped when an entry already exists. The existing object is
                // updated in place and keeps its Score and picture.
                AVFacebookFriend thisFriend = new AVFacebookFriend();

                if (containedFriend != null)
                {
                    thisFriend = containedFriend;
                }
                thisFriend.Name = name;
                thisFriend.ID = id;
                thisFriend.ProfileURL = url;
                // A picture download starts for every installed friend on each response, including
                // friends already in the list.
                StartCoroutine(GetProfilePic(thisFriend, url));

                if (containedFriend == null)
                {
                    facebookFriends.Add(thisFriend);
                }
            }
        }
    }

    /// <summary>
    /// Posts only when the player's own entry exists and the new score is strictly higher. For
    /// example, with a stored 120, a score of 150 posts and updates the entry, while 120 does
    /// nothing. The local Score changes before the post completes.
    /// </summary>
    public void PublishScore(int newScore)
    {
        if (FB.IsLoggedIn)
        {
            for (int f = 0; f < facebookFriends.Count; f++)
            {
                if (facebookFriends[f].ID == myFacebookID)
                {
                    if (newScore > facebookFriends[f].Score)
                    {
                        CallFBLoginForPublish();
                        facebookFriends[f].Score = newScore;
                        var parameters = new Dictionary<string, string>();
                        parameters["score"] = newScore.ToString();
                        FB.API("/me/scores", HttpMethod.POST, PostedScoreCallback, parameters);
                    }
                }
            }

        }
    }

    void PostedScoreCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
    }

    /// <summary>
    /// Returns the player's index in facebookFriends, not the ID, or -1 if absent. The index
    /// changes after each SortedFriendScores.
    /// </summary>
    public int GetMeID()
    {
        for (int f = 0; f < facebookFriends.Count; f++)
        {
            if (facebookFriends[f].ID == myFacebookID)
            {
                return f;
            }
        }
        return -1;
    }

    public void PostWall(string wallText)
    {
        FB.Feed(
            toId: "",
            link: "http://games.example/a/redirect/Angry_Gran_Run",
            linkName: "Angry Gran Run",
            linkCaption: "",
            linkDescription: wallText,
            picture: "http://games.example/a/uploads/frontend/games/icons/28.png",
            mediaSource: "",
            actionName: "",
            actionLink: "",
            reference: "",
            properties: null,
            callback: PostedWallCallback
            );
    }

    void PostedWallCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
    }

    public void CompletedMissionSet(int missionID)
    {
        // The mission number is appended to build a per-mission page, e.g. 3 gives
        // ".../missions/3.html".
        string missionURL = "http://cdn.games.example/mobile/angrygranrun/fb/missions/" + missionID + ".html";
        var parameters = new Dictionary<string, string>();
        parameters["mission_set"] = missionURL;
        FB.API(API_VERSION + "me/angrygranrun:complete", HttpMethod.POST, MissionCallback, parameters);
    }


    void MissionCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
    }


    public void SendAchivement(string achivementName)
    {
        // The achievement name is used as the page name without escaping, e.g. "first" gives
        // ".../ach/first.html".
        string achivementURL = "http://cdn.games.example/mobile/angrygranrun/fb/ach/" + achivementName + ".html";
        var parameters = new Dictionary<string, string>();
        parameters["achievement"] = achivementURL;
        FB.API(API_VERSION + "me/achievements", HttpMethod.POST, AchivementCallback, parameters);

    }

    void AchivementCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
    }

    /// <summary>
    /// Guards against overlapping score queries. It is cleared first thing in ScoresCallback,
    /// including on error, so a failed query does not block later ones.
    /// </summary>
    bool gettingScores = false;
    public void QueryScores()
    {
        if (!gettingScores)
        {
            gettingScores = true;
            // Asks for score and user fields, at most 20 users.
            FB.API(API_VERSION + "app/scores?fields=score,user.limit(20)", HttpMethod.GET, ScoresCallback, null);
        }

    }

    void ScoresCallback(FBResult result)
    {
        gettingScores = false;
        if (result.Error != null)
        {
            Debug.LogError("FB: "+result.Error);
            return;
        }

        SimpleJSON.JSONNode friendsJSON = SimpleJSON.JSON.Parse(result.Text)["data"];


        foreach (SimpleJSON.JSONNode jsonNode in friendsJSON.Childs)
        {
            string score = jsonNode["score"].Value;
            string id = jsonNode["user"]["id"].Value;
            string name = jsonNode["user"]["name"].Value;
            string url =  jsonNode["picture"]["data"]["url"].Value;



            AVFacebookFriend containedFriend = ContainFriend(id);

            AVFacebookFriend thisFriend = new AVFacebookFriend();

            if (containedFriend != null)
            {
                thisFriend = containedFriend;
            }
            thisFriend.Name = name;
            thisFriend.ID = id;
            // int.Parse throws on empty or non-numeric text. That ends the loop and skips both the
            // sort and OnScores.
            thisFriend.Score = int.Parse(score);
            // An entry with no picture keeps the URL and picture the friends list gave.
            if (!string.IsNullOrEmpty(url))
            {
                thisFriend.ProfileURL = url;
                StartCoroutine(GetProfilePic(thisFriend, url));
            }

            if (containedFriend == null)
            {
                facebookFriends.Add(thisFriend);
            }
        }
        // Sorts before raising the event so listeners see the list in ranked order. The return
        // value is not needed because the sort is in place.
        SortedFriendScores();
        OnScores();

    }

    /// <summary>
    /// Sorts the shared facebookFriends list in place by descending Score, and returns it.
    /// List.Sort is unstable, so equal scores may swap places.
    /// </summary>
    public List<AVFacebookFriend> SortedFriendScores()
    {
        facebookFriends.Sort(delegate(AVFacebookFriend p1, AVFacebookFriend p2)
        {
            return p2.Score.CompareTo(p1.Score);
        });

        return facebookFriends;
    }
    #endregion

    public bool IsLoggedIn()
    {
        // Both are needed: hasInitilized is false until OnInitComplete, whatever FB reports.
        return ((hasInitilized) && (FB.IsLoggedIn));
    }


    #region ProfilePics


    /// <summary>
    /// Retries only entries that have no picture, at most twice each, tracked by ProfileTimes.
    /// Downloads started from the two callbacks do not count toward that limit.
    /// </summary>
    public void DownloadProfilePics()
    {
        for (int f = 0; f < facebookFriends.Count; f++)
        {
            if (facebookFriends[f].ProfilePicture == null)
            {
                if (facebookFriends[f].ProfileTimes < 2)
                {
                    facebookFriends[f].ProfileTimes++;
                    StartCoroutine(GetProfilePic(facebookFriends[f], facebookFriends[f].ProfileURL));
                }
            }
        }
    }

    /// <summary>
    /// The texture is created before the download. 128x128 is only its initial size, because
    /// LoadImageIntoTexture replaces it with the image's own size.
    /// </summary>
    public IEnumerator GetProfilePic(AVFacebookFriend facebookFriend, string picURL)
    {
        WWW www = new WWW(picURL);

        Texture2D tempPic = new Texture2D(128, 128, TextureFormat.RGBA32, false);

        yield return www;

        if ((www.isDone) && (string.IsNullOrEmpty(www.error)))
        {
            www.LoadImageIntoTexture(tempPic);

            // Assigned to the shared friend object, so every holder of that entry sees the
            // picture.
            facebookFriend.ProfilePicture = tempPic;
        }
        else
        {
            // Destroyed on failure so the unused texture is freed.
            Destroy(tempPic);
        }
    }
    #endregion


    /// <summary>
    /// Returns true on every platform, so Start always initialises the SDK.
    /// </summary>
    public bool SupportedPlatforms()
    {
        return true;
    }
}
