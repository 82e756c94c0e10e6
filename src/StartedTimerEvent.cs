/*
 * Timer event that carries a TimeSpan, which it passes unchanged to TimerEvent.
 */
using System;

public class StartedTimerEvent : TimerEvent
{
    public StartedTimerEvent(TimeSpan timeSpan)
        : base(timeSpan)
    {
    }
}
