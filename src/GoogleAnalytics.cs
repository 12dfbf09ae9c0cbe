/*
 * Abstract analytics backend with a lazily created singleton: Instance builds a
 * GoogleAnalyticsAndroid on first access and returns that same object afterwards, whatever
 * platform runs.
 */
using UnityEngine;

public abstract class GoogleAnalytics
{
    public abstract void OnStart();
    public abstract void LogEvent(string category, string action, string opt_label, long opt_value);
    public abstract void LogPageView(string page);

    private static GoogleAnalytics m_Instance;
    public static GoogleAnalytics Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GoogleAnalyticsAndroid();
            }
            return m_Instance;
        }
    }
}
