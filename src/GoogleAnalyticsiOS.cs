/*
 * iOS backend whose three overrides have empty bodies, so calls on it have no effect.
 */
using UnityEngine;

public class GoogleAnalyticsiOS : GoogleAnalytics
{
    public override void OnStart()
    {
    }
    
    public override void LogEvent(string category, string action, string opt_label, long opt_value)
    {
    }

    public override void LogPageView(string page)
    {
    }
}
