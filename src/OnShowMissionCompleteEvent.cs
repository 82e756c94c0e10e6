/*
 * Event that carries the MissionComplete data, which HudEvents passes to
 * OnShowMissionCompleteScreen.
 */
using WelbeVel.Events.Api;

public class OnShowMissionCompleteEvent : BaseEvent
{
    public readonly MissionComplete MissionComplete;

    public OnShowMissionCompleteEvent(MissionComplete missionComplete)
    {
        this.MissionComplete = missionComplete;
    }
}
