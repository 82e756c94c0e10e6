/*
 * Empty event raised by HudEvents.HelpButtonPressed; its type alone identifies it.
 */
using WelbeVel.Events.Api;

public class OnHelpEvent : BaseEvent
{
}
