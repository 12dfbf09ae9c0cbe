/*
 * iOS Twitter component: Login and PostMessage do nothing, IsLoggedIn always reports true, and
 * FollowUser opens the user's Twitter intent page.
 */
using UnityEngine;
using System;

public class AVTwitterUnityIOS : AVTwitterUnity
{
    public override void Login()
    {
       
    }

    public override bool IsLoggedIn()
    {
        return true;
    }

    public override bool PostMessage(string msg, string url, string[] hashtags, Action completionHandler)
    {
        return false;
    }

    public override bool FollowUser(string user, Action<string> completionHandler)
    {
        Application.OpenURL("https://twitter.com/intent/user?screen_name=" + user);
        return false;
    }
}
