/*
 * Raises an event that switches vehicle control to NotControllable when SetUncontrollable is
 * called.
 */
using UnityEngine;
using WelbeVel.Events.Impl;
public class SetVehiclesUncontrollable : EventController
{   
    public void SetUncontrollable()
    {
        RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, null));
    }
}
