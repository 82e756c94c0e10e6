/*
 * Analytics backend contract: starting and stopping a session, and logging screens, categorized
 * events with a numeric value, and exceptions.
 */
namespace WelbeVel.Analytics
{
    public interface IAnalyticsProvider
    {
        void StartSession();
        void StopSession();

        void LogScreen(string screenTitle);
        void LogEvent(string eventCategory, string eventAction, string eventlabel, long value);
        void LogException(string exeptionDescription, bool isFatal);
    }
}
