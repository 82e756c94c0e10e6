/*
 * Base behaviour that holds a vehicle's control-type bit mask, its vehicle type and its
 * controlling and driving flags. It exposes UnityEvents for control-state changes, control-type
 * changes and collisions. Control-type changes made through SetControlType and ToggleControlType
 * end in the virtual ControlTypeChanged, so subclasses can react and OnControlTypeChanged
 * listeners are notified. The editor context-menu entries go through those same two methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class VehicleControllerBase : MonoBehaviour
{
    [SerializeField]
    protected VehicleControlType _controlType;
    [SerializeField]
    protected VehicleType _vehicleType;
    [SerializeField]
    protected bool _isControllingOrDriving;
    [SerializeField]
    protected bool _isControlling;
    [SerializeField]
    protected bool _isDriving;

    /// <summary>
    /// This nested class shadows the global ControlStateChangedEvent inside this type and its
    /// subclasses, where that name means this UnityEvent.
    /// </summary>
    [Serializable]
    public class ControlStateChangedEvent : UnityEvent<string, bool> { }
    [Space(15f)]
    public ControlStateChangedEvent OnControlStateChanged;

    [Serializable]
    public class ControlTypeChangedEvent : UnityEvent<VehicleControlType> { }
    [Space(15f)]
    public ControlTypeChangedEvent OnControlTypeChanged;

    [Serializable]
    public class OnCollisionEnterEvent : UnityEvent<Collision> { }
    [Space(15f)]
    public OnCollisionEnterEvent OnCollision;

    public VehicleType VehicleType { get { return _vehicleType; } }

    public void SetControlType(VehicleControlType controlType)
    {
        _controlType = controlType;
        ControlTypeChanged();
    }

    public void ToggleControlType(VehicleControlType controlType)
    {
        // XOR flips only the given bits. With _controlType at Drivable, toggling Opperatable adds
        // that bit, and toggling it again removes it.
        _controlType ^= controlType;
        ControlTypeChanged();
    }

    /// <summary>
    /// Overrides must call base, or OnControlTypeChanged listeners stop being notified.
    /// </summary>
    protected virtual void ControlTypeChanged()
    {
        if (OnControlTypeChanged != null)
        {
            OnControlTypeChanged.Invoke(_controlType);
        }
    }

    protected virtual void OnCollisionEnter(Collision col)
    {
        if (OnCollision != null)
        {
            OnCollision.Invoke(col);
        }
    }

    protected bool CheckIfIsControllingOrDriving()
    {
        return (_isControlling || _isDriving);
    }

    protected bool CheckAllowedControl(VehicleControlType controlType)
    {
        // All bits of controlType must be present. A partial overlap returns false.
        return (_controlType & controlType) == controlType;
    }

    #region Editor
    [ContextMenu("SetToNonControllable")]
    protected void SetToNonControllable()
    {
        SetControlType(VehicleControlType.NotControllable);
    }

    [ContextMenu("SetToDrivable")]
    protected void SetToDrivable()
    {
        SetControlType(VehicleControlType.Drivable);
    }

    [ContextMenu("SetToOpperatable")]
    protected void SetToOpperatable()
    {
        SetControlType(VehicleControlType.Opperatable);
    }

    [ContextMenu("SetToDrivableAndOpperatable")]
    protected void SetToDrivableAndOpperatable()
    {
        SetControlType(VehicleControlType.DrivableAndOpperatable);
    }

    [ContextMenu("ToggleDrivable")]
    protected void ToggleDrivable()
    {
        ToggleControlType(VehicleControlType.Drivable);
    }

    [ContextMenu("ToggleOpperatable")]
    protected void ToggleOpperatable()
    {
        ToggleControlType(VehicleControlType.Opperatable);
    }
    #endregion
}
