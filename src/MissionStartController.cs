/*
 * Forwards each MissionStartEvent to the inspector-assigned OnMissionStarted UnityEvent, listening
 * only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class MissionStartController : WelbeVel.Events.Impl.EventController { 

    public UnityEvent OnMissionStarted;

    protected override void OnEnable () {
        base.OnEnable();
        AddListener<MissionStartEvent>(OnMissionStart);  
    }

    void OnDisable () {
        // Pairs with the AddListener in OnEnable, so a disabled controller stops receiving mission
        // starts.
        RemoveListener<MissionStartEvent>(OnMissionStart);
    }

    void OnMissionStart (MissionStartEvent e) {

        if(OnMissionStarted != null) {
            OnMissionStarted.Invoke();
        }
    }
}
