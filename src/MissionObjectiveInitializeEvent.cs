using WelbeVel.Events.Api;

/// <summary>
/// Raised by a MissionObjective to announce itself; MissionManagerEvents hands it to the manager.
/// </summary>
public class MissionObjectiveInitializeEvent : BaseEvent
{
    public readonly MissionObjective Objective;

    public MissionObjectiveInitializeEvent(MissionObjective objective)
    {
        Objective = objective;
    }
}
