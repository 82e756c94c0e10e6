/*
 * Carries no data; its type alone marks the event.
 */
using WelbeVel;
using WelbeVel.Events.Api;

public class ReleaseControlsEvent : BaseEvent
{

}
