/*
 * Connects a VehicleControllerBase on the same GameObject to the event system. Incoming change and
 * toggle control-type events are applied to the controller when their id is null or equals the
 * vehicle type's name. Public handlers take the controller's UnityEvent arguments and re-raise
 * them as events. Listeners are added in OnEnable and removed in OnDisable, so events only arrive
 * while the component is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class VehicleControllerEvents : EventController
{
    public static event Action<int> OnToggleArcadeControls;

    VehicleControllerBase _controller;
    public UnityEvent OnControlReleased;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The controller is looked up once and reused when the component is re-enabled.
        if (_controller == null)
        {
            _controller = GetComponent<VehicleControllerBase>();
        }

        AddListener<ChangeControlTypeEvent>(OnChangeControlTypeEvent);
        AddListener<ToggleControlTypeEvent>(OnToggleControlTypeEvent);
        AddListener<ReleaseControlsEvent>(OnReleaseControls);
    }

    void OnDisable()
    {
        RemoveListener<ChangeControlTypeEvent>(OnChangeControlTypeEvent);
        RemoveListener<ToggleControlTypeEvent>(OnToggleControlTypeEvent);
        RemoveListener<ReleaseControlsEvent>(OnReleaseControls);
    }

    public void ReleaseControls()
    {
        // The release reaches OnReleaseControls through the listener added in OnEnable, with no id
        // filtering.
        RaiseEvent(new ReleaseControlsEvent());
    }

    public void OnControlTypeChanged(VehicleControlType controlType)
    {
        // Unlike the handlers below, this dereferences _controller without a null check.
        OnControlTypeChanged(controlType, _controller.VehicleType.ToString());
    }

    public void OnControlTypeChanged(VehicleControlType controlType, string id)
    {
        RaiseEvent(new ControTypeChangedEvent(controlType, id));
    }

    public void OnControlStateChangedEvent(string id, bool isControlling)
    {
        if (IsVehicleIDCorrect(id, _controller.VehicleType))
        {
            // Here the name resolves to the global event class, because this type does not derive
            // from VehicleControllerBase. The id is not included in the raised event.
            RaiseEvent(new ControlStateChangedEvent(isControlling));
        }
    }

    public void OnCollisionEnterEvent(Collision col)
    {
        RaiseEvent(new OnCollisionEvent(col));
    }

    public void OnChangeControlTypeEvent(ChangeControlTypeEvent e)
    {
        if (_controller != null && IsVehicleIDCorrect(e.ID, _controller.VehicleType))
        {
            _controller.SetControlType(e.ControlType);
        }
    }

    public void OnToggleControlTypeEvent(ToggleControlTypeEvent e)
    {
        if (_controller != null && IsVehicleIDCorrect(e.ID, _controller.VehicleType))
        {
            _controller.ToggleControlType(e.ControlType);
        }
    }

    bool IsVehicleIDCorrect(string id, VehicleType type)
    {
        // A null id matches any vehicle
        return (id == null || type.ToString() == id) ? true : false;
    }

    void OnReleaseControls(ReleaseControlsEvent e)
    {
        if (OnControlReleased != null)
        {
            OnControlReleased.Invoke();
        }
    }

    /// <summary>
    /// Static: every subscriber receives the setting, whichever instance exists.
    /// </summary>
    public static void ToggleArcadeControls(int arcadeSetting)
    {
        if (OnToggleArcadeControls != null)
        {
            OnToggleArcadeControls.Invoke(arcadeSetting);
        }
    }
}
