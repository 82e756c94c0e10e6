using WelbeVel.Events.Api;

/// <summary>
/// Marker event with no data: the mission's quest information has been shown.
/// </summary>
public class OnMissionQuestInformationCompleteEvent : BaseEvent
{
}
