/*
 * Static entry point for analytics. Each method first creates the shared AnalyticsProvider on
 * demand, then forwards its arguments unchanged. The provider's constructor already starts a
 * session, so the first call of any method begins one.
 */
namespace WelbeVel.Analytics
{
    public static class AnalyticsHandler
    {
        private static IAnalyticsProvider _provider;
        /// <summary>
        /// Setup sets this together with _provider, so the checks below create the provider once
        /// and reuse it afterwards.
        /// </summary>
        private static bool _instantiated;

        private static void Setup()
        {
            _provider = new AnalyticsProvider();
            _instantiated = true;
        }

        public static void LogEvent(string eventCategory, string eventAction, string eventlabel, long value)
        {
            if (!_instantiated)
                Setup();

            _provider.LogEvent(eventCategory, eventAction, eventlabel, value);
        }

        public static void LogException(string exeptionDescription, bool isFatal)
        {
            if (!_instantiated)
                Setup();

            _provider.LogException(exeptionDescription, isFatal);
        }

        public static void LogScreen(string screenTitle)
        {
            if (!_instantiated)
                Setup();

            _provider.LogScreen(screenTitle);
        }

        public static void StartSession()
        {
            if (!_instantiated)
                Setup();

            _provider.StartSession();
        }

        public static void StopSession()
        {
            if (!_instantiated)
                Setup();

            _provider.StopSession();
        }
    }
}
