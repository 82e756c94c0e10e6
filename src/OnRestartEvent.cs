/*
 * Empty event raised by HudEvents.RestartButtonPressed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnRestartEvent : BaseEvent
{
}
