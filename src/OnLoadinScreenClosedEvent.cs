/*
 * Empty event raised by LoadingScreenEvents.LoadingScreenClosed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnLoadinScreenClosedEvent : BaseEvent
{
}
