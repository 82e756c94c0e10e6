// Stand-in for Unity Analytics (UnityEngine.Analytics): it records the calls it is given instead of sending them.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Male = 0,
        Female = 1,
        Unknown = 2
    }

    /// <summary>
    /// Only Ok here; Unity's AnalyticsResult also has failure values such as NotInitialized and
    /// TooManyItems, which this stub never returns.
    /// </summary>
    public enum AnalyticsResult
    {
        Ok = 0
    }

    public static class Analytics
    {
        /// <summary>Stand-in only: the calls received, one line each.</summary>
        public static readonly List<string> Calls = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Calls.Add("CustomEvent " + customEventName + " " + string.Join(",", pairs));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            Calls.Add("Transaction " + productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserGender(Gender gender)
        {
            Calls.Add("Gender " + gender);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            Calls.Add("BirthYear " + birthYear);
            return AnalyticsResult.Ok;
        }
    }
}
