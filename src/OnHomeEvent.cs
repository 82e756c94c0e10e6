/*
 * Empty event raised by HudEvents.HomeButtonPressed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnHomeEvent : BaseEvent
{
}
