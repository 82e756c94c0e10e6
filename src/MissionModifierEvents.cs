/*
 * Connects modifiers to the event bus. An OnCollisionEvent from the bus is forwarded with its
 * Collision to the OnCollision UnityEvent. OnModifierFailed raises a ModifierFailedEvent carrying
 * the gate, which is the event BinderEvents turns back into its ModifierFailed UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;
public class MissionModifierEvents : EventController
{
    public OnCollisionUnityEvent OnCollision;

    [System.Serializable] public class OnCollisionUnityEvent : UnityEngine.Events.UnityEvent<UnityEngine.Collision> { }


    protected override void OnEnable()
    {
        base.OnEnable();
        AddListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    void OnDisable()
    {
        RemoveListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    public void OnModifierFailed(BoolGateBase boolGate)
    {
        RaiseEvent(new ModifierFailedEvent(boolGate));
    }
    
    private void OnCollisionEnterEvent(OnCollisionEvent e)
    {
        if (OnCollision != null)
            OnCollision.Invoke(e.Col);
    }

}

/// <summary>
/// Bus events that carry only a payload fixed at construction: the collision, or the failed gate.
/// </summary>
public class OnCollisionEvent : BaseEvent
{
    public readonly Collision Col;

    public OnCollisionEvent(Collision col)
    {
        Col = col;
    }
}

public class ModifierFailedEvent : BaseEvent
{
    public readonly BoolGateBase BoolGate;

    public ModifierFailedEvent(BoolGateBase boolGate)
    {
        BoolGate = boolGate;
    }
}
