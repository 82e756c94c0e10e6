/*
 * Connects the event bus to scene wiring for a dumping step. DumpingStartEvent and DumpingEndEvent
 * received from the bus are forwarded to the DumpingStart and DumpingEnd UnityEvents. In the other
 * direction, the public methods raise progress, completion and control-type events. Listeners are
 * added in OnEnable and removed in OnDisable.
 */
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using UnityEngine.Events;
using UnityEngine;

public class DumpObjectiveEvents : EventController {

    public UnityEvent DumpingStart;
    public UnityEvent DumpingEnd;

    protected override void OnEnable()
    {
        AddListener<DumpingStartEvent>(OnDumpingStartEvent);
        AddListener<DumpingEndEvent>(OnDumpingEndEvent);
    }

    void OnDisable()
    {
        RemoveListener<DumpingStartEvent>(OnDumpingStartEvent);
        RemoveListener<DumpingEndEvent>(OnDumpingEndEvent);
    }

    public void OnDumpingStartEvent(DumpingStartEvent e)
    {
        if (DumpingStart != null)
        {
            DumpingStart.Invoke();
        }
    }

    public void OnDumpingEndEvent(DumpingEndEvent e)
    {
        if (DumpingEnd != null)
        {
            DumpingEnd.Invoke();
        }
    }

    public void OnDumpingProgressEvent(float dumpProgress)
    {
        // The value is passed on as is. DumpCementUIEvents assigns it to its Slider, and
        // DumpObjective's DumpProgress reports it as a 0–1 fraction.
        RaiseEvent(new DumpingProgressEvent(dumpProgress));
    }

    public void OnDumpingCompleteEvent()
    {
        RaiseEvent(new DumpingCompleteEvent());
    }

    public void ChangeControlType(VehicleControlType controlType)
    {
        // The second argument of the control-type event is passed as null.
        RaiseEvent(new ChangeControlTypeEvent(controlType, null));
    }
}

/// <summary>
/// Carries the dump progress value that DumpCementUIEvents copies into its progress bar.
/// </summary>
public class DumpingProgressEvent : BaseEvent
{
    public readonly float DumpProgress;

    public DumpingProgressEvent(float dumpProgress)
    {
        DumpProgress = dumpProgress;
    }
}

public class DumpingCompleteEvent : BaseEvent
{
    public DumpingCompleteEvent()
    {
    }
}
