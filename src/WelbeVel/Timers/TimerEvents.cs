/*
 * Declares serializable UnityEvent subclasses so timer callbacks can be wired in the inspector:
 * three carry a TimeSpan, one a formatted string, one no argument.
 */
namespace WelbeVel.Timers
{

    using UnityEngine.Events;

    using System;

    [Serializable]
    public class TimerStartedEvent : UnityEvent<TimeSpan> { }

    [Serializable]
    public class TimerStoppedEvent : UnityEvent<TimeSpan> { }

    [Serializable]
    public class TimerResetEvent : UnityEvent { }

    [Serializable]
    public class TimerElapsedTimeEvent : UnityEvent<TimeSpan> { }

    [Serializable]
    public class TimerFormattedElapsedTimeEvent : UnityEvent<string> { }
}
