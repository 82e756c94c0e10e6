/*
 * Logs a Level event with action Start when the component is enabled and Stop when it is disabled,
 * using the inspector label and value 0.
 */
using UnityEngine;

namespace WelbeVel.Analytics
{
    public class LogLevel : AnalyticsHelper
    {
        private const string StartAction = "Start";
        private const string StopAction = "Stop";

        [SerializeField] private string label;
        private string category = "Level";

        protected override void OnEnable()
        {
            AnalyticsHandler.LogEvent(category, StartAction, label, 0);
        }

        protected override void OnDisable()
        {
            AnalyticsHandler.LogEvent(category, StopAction, label, 0);
        }

        private void Reset()
        {
            Type = LogType.Event;
        }
    }
}
