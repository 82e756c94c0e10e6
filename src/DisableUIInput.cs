/*
 * Overrides OnEnable with an empty body, so EventController's base OnEnable never runs.
 */
using UnityEngine.EventSystems;
using WelbeVel.Events.Impl;

public class DisableUIInput : EventController
{
    protected override void OnEnable()
    {
        
    }
}
