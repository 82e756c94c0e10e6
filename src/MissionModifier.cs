/*
 * The base for mission modifiers: a gate with mask 0 that is switched on and off through
 * SetModifierActive and SetModifierInactive. It reports failure by invoking ModifierFailed with
 * itself.
 */
using UnityEngine;

public abstract class MissionModifier : BoolGateBase
{
    protected bool activeModifier;
    [Space(15)] public OnModifierFailedEvent ModifierFailed;

    [System.Serializable]
    public class OnModifierFailedEvent : UnityEngine.Events.UnityEvent<BoolGateBase> { }

    public void SetModifierActive()
    {
        base._Active = true;
        Debug.Log(this + " - SetModifierActive");
    }

    public void SetModifierInactive()
    {
        base._Active = false;
    }

    public override int Mask()
    {
        return 0;
    }

    protected virtual void OnModifierFailed()
    {
        if (ModifierFailed != null)
            ModifierFailed.Invoke(this);
    }


}
