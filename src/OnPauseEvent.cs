/*
 * Empty event raised by HudEvents.PauseButtonPressed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnPauseEvent : BaseEvent
{
}
