/*
 * Connects game events to the CarCameras on the same object. Control-type changes decide whether
 * the orbit camera may be reset, control-state changes turn zoom on or off, and a reset-button
 * event invokes ResetButtonPressed. OnResetNeeded raises the event that makes OrbitResetButton
 * show itself.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

[RequireComponent(typeof(CarCameras))]
public class OrbitCameraResetHandler : EventController
{
    public UnityEvent ResetButtonPressed;

    private CarCameras _carCameras;

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_carCameras == null)
        {
            _carCameras = GetComponent<CarCameras>();
        }

        AddListener<ControTypeChangedEvent>(OnControlTypeChanged);
        AddListener<ControlStateChangedEvent>(OnControlStateChanged);
        AddListener<OnResetButtonPressedEvent>(OnResetButtonPressed);
    }

    private void OnDisable()
    {
        RemoveListener<ControTypeChangedEvent>(OnControlTypeChanged);
        RemoveListener<ControlStateChangedEvent>(OnControlStateChanged);
        RemoveListener<OnResetButtonPressedEvent>(OnResetButtonPressed);
    }

    public void OnControlTypeChanged(ControTypeChangedEvent e)
    {
        // Enum.Parse throws when the ID is not a VehicleType name. A Loader is never resettable;
        // any other vehicle is resettable only when the Drivable flag is set in its control type.
        VehicleType vehicleType = (VehicleType)System.Enum.Parse(typeof(VehicleType), e.ID);

        if (vehicleType == VehicleType.Loader)
        {
            _carCameras.IsOrbitResetable = false;
            return;
        }

        bool isDrivableControlled = (e.ControlType & VehicleControlType.Drivable) == VehicleControlType.Drivable;
        _carCameras.IsOrbitResetable = isDrivableControlled;
    }

    public void OnControlStateChanged(ControlStateChangedEvent e)
    {
        // Zoom is on only while the player is neither controlling nor driving.
        _carCameras.SetZoomEnabled(!e.IsControllingOrDriving);
    }

    public void OnResetNeeded()
    {
        RaiseEvent(new OnResetNeededEvent());
    }

    private void OnResetButtonPressed(OnResetButtonPressedEvent e)
    {
        if (ResetButtonPressed != null)
        {
            ResetButtonPressed.Invoke();
        }
    }

    private bool IsVehicleIDCorrect(string id, VehicleType type)
    {
        return (id == null || type.ToString() == id ? true : false);
    }
}

public class OnResetNeededEvent : WelbeVel.Events.Api.BaseEvent
{
}

public class OnResetButtonPressedEvent : WelbeVel.Events.Api.BaseEvent
{
}
