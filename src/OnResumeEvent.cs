/*
 * Empty event raised by HudEvents.ResumeButtonPressed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnResumeEvent : BaseEvent
{
}
