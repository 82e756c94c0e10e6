/*
 * Empty event raised by HudEvents.NextButtonPressed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnNextEvent : BaseEvent
{
}
