using WelbeVel.Events.Api;

/// <summary>
/// Raised by MissionObjective.OnBonusFailed with the failed gate, like ModifierFailedEvent.
/// </summary>
public class BonusObjectiveFailedEvent : BaseEvent
{
    public readonly BoolGateBase BoolGate;

    public BonusObjectiveFailedEvent(BoolGateBase boolGate)
    {
        BoolGate = boolGate;
    }
}
