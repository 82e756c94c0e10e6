/*
 * Sends gameplay analytics to two destinations. Events and screen views go to the
 * GoogleAnalyticsV4 instance when one exists, and events, purchases and user demographics go to
 * Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Common;
using UnityEngine.Analytics;

public class AnalyticsManager : Singleton<AnalyticsManager> {

    public void CreateEvent(string Category, string Name)
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent(Category, Name, string.Empty, 0);
        }

        // Unity Analytics receives the event even when no GoogleAnalyticsV4 instance exists. The
        // category serves as both the event name and the dictionary key.
        Analytics.CustomEvent(Category, new Dictionary<string, object>{ {Category, Name} });
    }

    public void Transaction(string productID, decimal amount, string currency)
    {
        Analytics.Transaction(productID, amount, currency);
    }

    public void Transaction(Gender gender)
    {
        Analytics.SetUserGender(gender);
    }

    public void SetUserBirthYear(int birthYear)
    {
        Analytics.SetUserBirthYear(birthYear);
    }

    public void CreateScreen(string Name)
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogScreen(Name);
        }
    }
}
