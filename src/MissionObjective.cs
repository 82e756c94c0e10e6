using System;
using UnityEngine;
using WelbeVel.Events.Impl;

/// <summary>
/// One step of a mission. It announces itself at Start so MissionManagerEvents can hand it to the
/// MissionManager, which activates the objectives by objectiveOrder (global ones at mission start).
/// Each state change of an ordered (not global) objective goes out as an ObjectiveStateChangedEvent.
/// </summary>
public abstract class MissionObjective : BoolGateBase
{
    public int objectiveOrder;
    public bool GlobalObjective;

    public event Action StartHandler;
    public event Action FinishHandler;

    protected string _objectiveDescription;

    /// <summary>
    /// Stays true unless a subclass sets it false, for example when a bonus star is lost.
    /// </summary>
    protected bool result = true;

    private MissionObjectiveState _objectiveState = MissionObjectiveState.Inactive;
    private EventController _events;

    public MissionObjectiveState ObjectiveState
    {
        get { return _objectiveState; }
    }

    public virtual void Awake()
    {
        SetDescription();
    }

    protected virtual void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
        Events.RaiseEvent(new MissionObjectiveInitializeEvent(this));
    }

    protected abstract void SetDescription();

    public void SetObjectiveState(MissionObjectiveState state)
    {
        _objectiveState = state;

        switch (state)
        {
            case MissionObjectiveState.Active:
                ObjectiveActive();
                break;
            case MissionObjectiveState.Complete:
                ObjectiveComplete();
                break;
            default:
                ObjectiveInactive();
                break;
        }

        if (!GlobalObjective)
        {
            Events.RaiseEvent(new ObjectiveStateChangedEvent(state));
        }
    }

    /// <summary>
    /// Only an active objective completes, so a completion reached before its turn, or a second
    /// one, is ignored.
    /// </summary>
    protected void SetToComplete()
    {
        if (_objectiveState == MissionObjectiveState.Active)
        {
            SetObjectiveState(MissionObjectiveState.Complete);
        }
    }

    protected virtual void ObjectiveActive()
    {
        _Active = true;
        if (StartHandler != null)
        {
            StartHandler();
        }
    }

    protected virtual void ObjectiveInactive()
    {
        _Active = false;
    }

    protected virtual void ObjectiveComplete()
    {
        _Active = false;
        if (FinishHandler != null)
        {
            FinishHandler();
        }
    }

    /// <summary>
    /// Reports this objective's bonus star as lost; BinderEvents passes the gate on.
    /// </summary>
    protected void OnBonusFailed()
    {
        result = false;
        Events.RaiseEvent(new BonusObjectiveFailedEvent(this));
    }

    public override bool Validate()
    {
        return result;
    }

    public override int Mask()
    {
        return 0;
    }

    /// <summary>
    /// The bus is shared, so any controller on this object can raise; one is added if none is there.
    /// </summary>
    private EventController Events
    {
        get
        {
            if (_events == null)
            {
                _events = GetComponent<EventController>();
            }
            if (_events == null)
            {
                _events = gameObject.AddComponent<EventController>();
            }
            return _events;
        }
    }
}
