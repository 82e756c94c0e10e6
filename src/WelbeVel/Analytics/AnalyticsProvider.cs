/*
 * Forwards each analytics call to the GoogleAnalyticsV4 singleton, which the constructor fetches
 * once. A session starts on construction and stops in the finalizer, which runs only when the
 * garbage collector reclaims the provider. AnalyticsHandler keeps its instance in a static field,
 * so that instance stays reachable.
 */
namespace WelbeVel.Analytics
{
    public class AnalyticsProvider : IAnalyticsProvider
    {
        private GoogleAnalyticsV4 _instance;

        public AnalyticsProvider()
        {
            _instance = GoogleAnalyticsV4.getInstance();
            StartSession();
        }

        ~AnalyticsProvider()
        {
            StopSession();
        }

        public void LogEvent(string eventCategory, string eventAction, string eventlabel, long value)
        {
            _instance.LogEvent(eventCategory, eventAction, eventlabel, value);
        }

        public void LogException(string exeptionDescription, bool isFatal)
        {
            _instance.LogException(exeptionDescription, isFatal);
        }

        public void LogScreen(string screenTitle)
        {
            _instance.LogScreen(screenTitle);
        }

        public void StartSession()
        {
            _instance.StartSession();
        }

        public void StopSession()
        {
            _instance.StopSession();
        }
    }
}
