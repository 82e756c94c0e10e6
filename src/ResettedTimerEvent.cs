/*
 * Empty event whose type is the whole message, since it has no payload.
 */
using WelbeVel.Events.Api;

public class ResettedTimerEvent : BaseEvent
{
}
