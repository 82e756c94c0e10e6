/*
 * Relays two failure events from the event bus to UnityEvents wired in the inspector. A
 * ModifierFailedEvent or BonusObjectiveFailedEvent that arrives while this component is enabled is
 * unwrapped, and its BoolGate is passed to ModifierFailed or BonusFailed.
 */
using UnityEngine;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class BinderEvents : EventController
{
    [Space(15)] public OnModifierFailedEvent ModifierFailed;
    [Space(15)] public OnBonusObjectiveFailedEvent BonusFailed;


    [System.Serializable] public class OnModifierFailedEvent : UnityEngine.Events.UnityEvent<BoolGateBase> { }

    [System.Serializable] public class OnBonusObjectiveFailedEvent : UnityEngine.Events.UnityEvent<BoolGateBase> { }


    protected override void OnEnable()
    {
        AddListener<ModifierFailedEvent>(OnModifierFailed);
        AddListener<BonusObjectiveFailedEvent>(OnBonusFailed);
    }

    /// <summary>
    /// Removes the handlers OnEnable added, so a disabled binder stops relaying failures.
    /// </summary>
    protected virtual void OnDisable()
    {
        RemoveListener<ModifierFailedEvent>(OnModifierFailed);
        RemoveListener<BonusObjectiveFailedEvent>(OnBonusFailed);
    }


    /// <summary>
    /// The gate handed on is the one the raiser stored in the event, such as the gate that
    /// MissionModifierEvents.OnModifierFailed wraps.
    /// </summary>
    private void OnModifierFailed(ModifierFailedEvent e)
    {
        if (ModifierFailed != null)
            ModifierFailed.Invoke(e.BoolGate);
    }

    private void OnBonusFailed(BonusObjectiveFailedEvent e)
    {
        if (BonusFailed != null)
            BonusFailed.Invoke(e.BoolGate);
    }

}
