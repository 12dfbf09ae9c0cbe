using UnityEngine;
using System;

public class AVTwitterUnityAndroid : AVTwitterUnity
{
    public override void Login()
    {
		AVAndroidInterface.Twitter.Login();
	}

    public override bool IsLoggedIn()
    {
		return AVAndroidInterface.Twitter.IsLoggedIn();
	}

    /// <summary>
    /// Builds a tweet intent link and opens it in the browser. completionHandler is never called,
    /// and the result is always false. Example: "Run now", "x", ["a","b"] gives
    /// text=Run+now+x+&amp;hashtags=a,b
    /// </summary>
    public override bool PostMessage(string msg, string url, string[] hashtags, Action completionHandler)
    {
        string modifiedMsg = string.Empty;

        if (msg != null)
        {
            // Escaped for the query string: spaces become '+', and '&', '#' and the like their
            // %xx codes.
            modifiedMsg += WWW.EscapeURL(msg);
        }

        if (url != null)
        {
            modifiedMsg += WWW.EscapeURL(" " + url);
        }

        if (hashtags != null && hashtags.Length > 0)
        {
            // The hashtags become a comma-separated query parameter that follows the text.
            modifiedMsg += "+&hashtags=" + hashtags[0];
            for (int i = 1; i < hashtags.Length; i++)
            {
                modifiedMsg += "," + hashtags[i];
            }
        }

        Application.OpenURL("https://twitter.com/intent/tweet?text=" + modifiedMsg);

        return false;
    }
	

    public override bool FollowUser(string user, Action<string> completionHandler)
    {
        // user goes into the query unescaped. Nothing is reported back.
        Application.OpenURL("https://twitter.com/intent/user?screen_name=" + user);
        return false;
    }
}
