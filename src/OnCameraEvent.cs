/*
 * Empty event raised by HudEvents.CameraButtonPressed; it carries no data.
 */
using WelbeVel.Events.Api;

public class OnCameraEvent : BaseEvent
{
}
