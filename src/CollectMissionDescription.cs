/*
 * When Show is called, reads the current mission's description and passes it to
 * OnDescriptionCollected listeners, sending an empty string when there is no mission data.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class CollectMissionDescription : MonoBehaviour
{
    [System.Serializable]
    public class OnSendMessageEvent : UnityEvent<string>
    {
    }

    public OnSendMessageEvent OnDescriptionCollected;

    public void Show()
    {
        MissionData data = MissionInfoHandler.CurrentMissionData;

        string description = string.Empty;

        if (data!=null)
            description = data.MissionDescription;

        if (OnDescriptionCollected != null)
            OnDescriptionCollected.Invoke(description);
    }
}
