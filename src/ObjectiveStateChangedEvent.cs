using WelbeVel.Events.Api;

/// <summary>
/// Raised by a MissionObjective on each change of its state.
/// </summary>
public class ObjectiveStateChangedEvent : BaseEvent
{
    public readonly MissionObjectiveState ObjectiveState;

    public ObjectiveStateChangedEvent(MissionObjectiveState objectiveState)
    {
        ObjectiveState = objectiveState;
    }
}
