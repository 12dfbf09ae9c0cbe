/*
 * Static facade over GoogleAnalytics.Instance: Event forwards to LogEvent and echoes the same
 * fields to the Unity console, with the label defaulting to empty and the value to zero.
 */
using UnityEngine;

public class GA
{

    public static void Init()
    {
        GoogleAnalytics.Instance.OnStart();
    }

    public static void Event(string category, string action, string opt_label = "", long opt_value = 0)
    {
        GoogleAnalytics.Instance.LogEvent(category, action, opt_label, opt_value);
        Debug.Log("Google Analytics:  " + category + ", " + action + ", " + opt_label + ", " + opt_value);
    }
}
