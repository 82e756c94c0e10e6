/*
 * Raises ChangeControlTypeEvent on the bus with the given control type and null in place of a
 * vehicle type name.
 */
using UnityEngine; 
using WelbeVel.Events.Impl; 
using WelbeVel.Events.Api;

public class VehicleChangeEvents : EventController
{
    public void ChangeControlType(VehicleControlType controlType)
    {
        RaiseEvent(new ChangeControlTypeEvent(controlType, null));
    }
}
