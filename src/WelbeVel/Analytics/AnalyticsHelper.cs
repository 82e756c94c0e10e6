/*
 * Base component for the analytics loggers that stores which LogType a subclass records and offers
 * empty enable and disable hooks to override.
 */
using UnityEngine;

namespace WelbeVel.Analytics
{
    public class AnalyticsHelper : MonoBehaviour
    {
        public LogType Type;

        protected virtual void OnEnable()
        {

        }

        protected virtual void OnDisable()
        {

        }

        public enum LogType
        {
            Event,
            Exception,
            Screen,
            Session
        }
    }
}
