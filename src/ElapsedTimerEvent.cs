/*
 * Timer event that reports the elapsed time as a TimeSpan.
 */
using System;

public class ElapsedTimerEvent : TimerEvent
{
    public ElapsedTimerEvent(TimeSpan timeSpan)
        : base(timeSpan)
    {
    }
}
