/*
 * Editor Twitter component that only traces its login, post and follow calls; IsLoggedIn,
 * PostMessage and FollowUser return false, and no completion handler is invoked.
 */
using UnityEngine;
using System;

public class AVTwitterEditor : AVTwitterUnity
{

    public override void Login()
    {
        TorriRo.Debug.Trace("AVTwitterEditor", "Twitter Logging In");
    }

    public override bool IsLoggedIn()
    {
        return false;
    }

    public override bool PostMessage(string msg, string url, string[] hashtags, Action completionHandler)
    {
        TorriRo.Debug.Trace("AVTwitterEditor", "Twitter posting message: " + msg);
        return false;
    }

    public override bool FollowUser(string user, Action<string> completionHandler)
    {
        TorriRo.Debug.Trace("AVTwitterEditor", "Twitter follow user: " + user);
        return false;
    }
}
