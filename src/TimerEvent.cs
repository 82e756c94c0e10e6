/*
 * Base class for timer events; it holds a TimeSpan that is fixed once the event is constructed.
 */
using System;
using WelbeVel.Events.Api;

public class TimerEvent : BaseEvent
{
    public readonly TimeSpan Time;

    public TimerEvent(TimeSpan timeSpan)
    {
        this.Time = timeSpan;
    }
}
