// Stand-in for the Google Analytics v4 plug-in's component: it records the calls it is given instead of sending them,
// and like the plug-in it keeps its tracker across scene loads.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    /// <summary>Stand-in only: the calls received, one line each.</summary>
    public readonly List<string> Calls = new List<string>();

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static GoogleAnalyticsV4 getInstance()
    {
        return instance;
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Calls.Add("Event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }

    public void LogScreen(string title)
    {
        Calls.Add("Screen " + title);
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        Calls.Add("Exception " + exceptionDescription + "/" + isFatal);
    }

    public void StartSession()
    {
        Calls.Add("StartSession");
    }

    public void StopSession()
    {
        Calls.Add("StopSession");
    }
}
