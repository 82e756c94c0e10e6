/*
 * Timer event that carries a TimeSpan, which it passes unchanged to TimerEvent.
 */
using System;

public class StoppedTimerEvent : TimerEvent
{
    public StoppedTimerEvent(TimeSpan timeSpan)
        : base(timeSpan)
    {
    }
}
