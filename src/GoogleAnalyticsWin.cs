/*
 * Windows backend forwarding events and page views to the Windows plugin's analytics class.
 */
using UnityEngine;

public class GoogleAnalyticsWin : GoogleAnalytics
{

    public override void OnStart()
    {
    }

    public override void LogEvent(string category, string action, string opt_label, long opt_value)
    {
        // The long value is cast to int, so values beyond the int range do not arrive intact.
        TorriRo.WindowsPlugin.AVGoogleAnalytics.LogEvent(category, action, opt_label, (int)opt_value);
    }

    public override void LogPageView(string page)
    {
        TorriRo.WindowsPlugin.AVGoogleAnalytics.LogPageView(page);
    }
}
