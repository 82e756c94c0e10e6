/*
 * Empty event raised by HudEvents.HideMissionCompleteScreen and handled by OnHideMissionComplete.
 */
using WelbeVel.Events.Api;

public class OnHideMissionCompleteEvent : BaseEvent
{

}
