/*
 * Android backend that passes events and screen names straight to the native Android analytics
 * interface; OnStart does nothing.
 */
using UnityEngine;

public class GoogleAnalyticsAndroid : GoogleAnalytics
{

    public override void OnStart()
    {
    }
    
    public override void LogEvent(string category, string action, string opt_label, long opt_value)
    {
        AVAndroidInterface.GoogleAnalytics.SendEvent(category, action, opt_label, opt_value);
    }

    public override void LogPageView(string page)
    {
        AVAndroidInterface.GoogleAnalytics.SendCurrentScreenName(page);
    }
}
