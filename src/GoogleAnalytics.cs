using UnityEngine;

public abstract class GoogleAnalytics
{
    public abstract void OnStart();
    public abstract void LogEvent(string category, string action, string opt_label, long opt_value);
    public abstract void LogPageView(string page);

    private static GoogleAnalytics m_Instance;
    /// <summary>
    /// Created lazily on first access, as the implementation of the platform built for.
    /// </summary>
    public static GoogleAnalytics Instance
    {
        get
        {
            if (m_Instance == null)
            {
#if UNITY_IPHONE
                m_Instance = new GoogleAnalyticsiOS();
#elif UNITY_WP8 || UNITY_METRO
                m_Instance = new GoogleAnalyticsWin();
#else
                m_Instance = new GoogleAnalyticsAndroid();
#endif
            }
            return m_Instance;
        }
    }
}
