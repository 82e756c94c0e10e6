/*
 * Gives scene wiring entry points that raise a DumpTargetReached event, or a DumpingProgressEvent
 * carrying the given amount, on the event bus.
 */
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using UnityEngine;

public class DumpEvents : EventController
{

    public void OnDumpTargetReached()
    {
        RaiseEvent(new DumpTargetReached());
    }

    public void OnDumpingSand(float amount)
    {
        RaiseEvent(new DumpingProgressEvent(amount));
    }
}

public class DumpTargetReached:BaseEvent
{
    public DumpTargetReached()
    {
    }
}
