/*
 * Reports one screen view in Start: ScreenType None sends the free-text Title, and any other value
 * sends its enum name, so Menu sends "Menu".
 */
using UnityEngine;

namespace WelbeVel.Analytics
{
    public class LogScreen : AnalyticsHelper
    {
        public ScreenType ScreenTitleType;
        public string Title;

        public enum ScreenType
        {
            None,
            Startup,
            Menu,
            Level
        }

        private void Start()
        {
            AnalyticsHandler.LogScreen(ScreenTitleType == ScreenType.None ? Title : ScreenTitleType.ToString());
        }
        private void Reset()
        {
            Type = LogType.Screen;
        }
    }
}
