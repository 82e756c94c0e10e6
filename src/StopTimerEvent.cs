using WelbeVel.Events.Api;

/// <summary>
/// Empty event whose type is the whole message, since it has no payload.
/// </summary>
public class StopTimerEvent : BaseEvent
{
}
