/*
 * Connects the event bus to scene wiring for a cement step. Incoming CementStartEvent and
 * CementEndEvent are forwarded to the CementStart and CementEnd UnityEvents set in the inspector.
 * Going the other way, the public methods turn a progress value, a completion or a control-type
 * change into events raised on the bus. Bus listeners are added in OnEnable and removed in
 * OnDisable, so the object reacts only while it is enabled.
 */
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using UnityEngine.Events;
using UnityEngine;

public class CementObjectiveEvents : EventController
{

    public UnityEvent CementStart;
    public UnityEvent CementEnd;

    protected override void OnEnable()
    {
        AddListener<CementStartEvent>(OnCementStartEvent);
        AddListener<CementEndEvent>(OnCementEndEvent);
    }

    void OnDisable()
    {
        RemoveListener<CementStartEvent>(OnCementStartEvent);
        RemoveListener<CementEndEvent>(OnCementEndEvent);
    }

    public void OnCementStartEvent(CementStartEvent e)
    {
        if (CementStart != null)
        {
            CementStart.Invoke();
        }
    }

    public void OnCementEndEvent(CementEndEvent e)
    {
        if (CementEnd != null)
        {
            CementEnd.Invoke();
        }
    }

    /// <summary>
    /// The float is wrapped unchanged, and DumpCementUIEvents writes it straight into a Slider
    /// value. Callers should therefore pass a value in that slider's range.
    /// </summary>
    public void OnCementProgressEvent(float cementProgress)
    {
        RaiseEvent(new CementProgressEvent(cementProgress));
    }

    public void OnCementCompleteEvent()
    {
        RaiseEvent(new CementCompleteEvent());
    }

    public void ChangeControlType(VehicleControlType controlType)
    {
        // The second argument of the control-type event is always passed as null from here.
        RaiseEvent(new ChangeControlTypeEvent(controlType, null));
    }
}

/// <summary>
/// Carries the cement progress value that DumpCementUIEvents reads in its progress handler.
/// </summary>
public class CementProgressEvent : BaseEvent
{
    public readonly float CementProgress;

    public CementProgressEvent(float cementProgress)
    {
        CementProgress = cementProgress;
    }
}

public class CementCompleteEvent : BaseEvent
{
    public CementCompleteEvent()
    {
    }
}
