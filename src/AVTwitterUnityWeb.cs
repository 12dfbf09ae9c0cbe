using UnityEngine;
using System;

public class AVTwitterUnityWeb : AVTwitterUnity
{
    public override void Login()
    {
    }

    public override bool IsLoggedIn()
    {
        return false;
    }

    /// <summary>
    /// Same link as on Android, e.g. "Run now", "x", ["a","b"] gives text=Run+now+x+&amp;hashtags=a,b.
    /// completionHandler is never called.
    /// </summary>
    public override bool PostMessage(string msg, string url, string[] hashtags, Action completionHandler)
    {
        string modifiedMsg = string.Empty;

        if (msg != null)
        {
            // Escaped for the query string, so '&' or '#' in msg stay part of the text.
            modifiedMsg += WWW.EscapeURL(msg);
        }

        if (url != null)
        {
            modifiedMsg += WWW.EscapeURL(" " + url);
        }

        if (hashtags != null && hashtags.Length > 0)
        {
            modifiedMsg += "+&hashtags=" + hashtags[0];
            for (int i = 1; i < hashtags.Length; i++)
            {
                modifiedMsg += "," + hashtags[i];
            }
        }

        // Opening the browser is the whole post, and the result is always false.
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + modifiedMsg);

        return false;
    }

    public override bool FollowUser(string user, Action<string> completionHandler)
    {
        Application.OpenURL("https://twitter.com/intent/user?screen_name=" + user);
        return false;
    }
}
