/*
 * Connects mission events on the event bus to UnityEvents wired in the inspector, and raises
 * mission start and mission completion on the bus. An objective initialization is forwarded with
 * its MissionObjective, and quest information completion is forwarded without arguments. An
 * objective state change is forwarded only when the new state is Complete.
 */
using UnityEngine;
using UnityEngine.Events;

using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;

public class MissionManagerEvents : EventController {

    [Space(15)]
    public MissionObjectiveInitializedEvent OnObjectiveInitialize;

    public UnityEvent OnObjectiveStateChanged;
    public UnityEvent QuestInformationComplete;

    [System.Serializable] public class MissionObjectiveInitializedEvent : UnityEngine.Events.UnityEvent<MissionObjective> { }

    /// <summary>
    /// Listeners are added in OnEnable and removed in OnDisable, so re-enabling the component adds
    /// them back.
    /// </summary>
    protected override void OnEnable()
    {
        AddListener<MissionObjectiveInitializeEvent>(OnObjectiveInitializeEvent);
        AddListener<ObjectiveStateChangedEvent>(OnObjectiveStateChangedEvent);
        AddListener<OnMissionQuestInformationCompleteEvent>(OnQuestInformationComplete);
    }

    void OnDisable()
    {
        RemoveListener<MissionObjectiveInitializeEvent>(OnObjectiveInitializeEvent);
        RemoveListener<ObjectiveStateChangedEvent>(OnObjectiveStateChangedEvent);
        RemoveListener<OnMissionQuestInformationCompleteEvent>(OnQuestInformationComplete);
    }

    private void OnObjectiveInitializeEvent(MissionObjectiveInitializeEvent e)
    {
        if (OnObjectiveInitialize != null)
            OnObjectiveInitialize.Invoke(e.Objective);
    }

    private void OnQuestInformationComplete(OnMissionQuestInformationCompleteEvent e)
    {
        if(QuestInformationComplete != null)
        {
            QuestInformationComplete.Invoke();
        }
    }

    private void OnObjectiveStateChangedEvent(ObjectiveStateChangedEvent e)
    {
        // Other states, such as Active or Inactive, are dropped here, so listeners on
        // OnObjectiveStateChanged hear only about completions and receive no objective.
        if (e.ObjectiveState == MissionObjectiveState.Complete)
        {
            Debug.Log("MissionManager Objective Complete");
            if (OnObjectiveStateChanged != null)
                OnObjectiveStateChanged.Invoke();
        }
    }

    //Raising
    public void OnMissionComplete()
    {
        // The raised event carries no data, so listeners learn only that it happened.
        RaiseEvent(new MissionCompleteEvent());
    }

    public void StartMission()
    {
        Debug.Log("Start Raised");
        RaiseEvent(new MissionStartEvent());
    }

}

/// <summary>
/// Bus events with no payload, raised by OnMissionComplete and StartMission.
/// </summary>
public class MissionCompleteEvent : BaseEvent { }

public class MissionStartEvent : BaseEvent { }
