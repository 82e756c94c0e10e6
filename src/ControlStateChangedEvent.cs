/*
 * Event that carries one flag: whether the vehicle is now being controlled or driven.
 */
using WelbeVel.Events.Api;

public class ControlStateChangedEvent : BaseEvent
{
    public readonly bool IsControllingOrDriving;

    public ControlStateChangedEvent(bool isControllingOrDriving)
    {
        IsControllingOrDriving = isControllingOrDriving;
    }
}
