/*
 * Reads cross-platform buttons every frame and passes them to an AxisCarController on the same
 * GameObject. Driving commands only go through while the control type includes the Drivable bits.
 * Start caches the car controller and UI switcher, then applies the current control type so the
 * car's drivable state and the switcher match the serialized setting. Update polls input first,
 * which refreshes _isDriving, and then fires OnControlStateChanged only when the combined
 * controlling-or-driving state differs from the stored one. ReleaseControls zeroes every axis and
 * releases both sides whatever the control type is.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class VehicleCommonControls : VehicleControllerBase
{
    private AxisCarController carController;
    private UISwitcher uiSwitcher;

    protected virtual void Start()
    {
        carController = GetComponent<AxisCarController>();
        uiSwitcher = GetComponent<UISwitcher>();
        // This runs after caching because ControlTypeChanged uses carController and uiSwitcher and
        // skips them while they are null. It also fires OnControlTypeChanged once at startup.
        ControlTypeChanged();
    }

    protected virtual void Update()
    {
        PollInputs();

        var isControllingOrDriving = CheckIfIsControllingOrDriving();
        // The event fires on changes only. Holding throttle fires once with true on the first
        // frame and again with false on the frame it is released.
        if (isControllingOrDriving != _isControllingOrDriving)
        {
            _isControllingOrDriving = isControllingOrDriving;
            if (OnControlStateChanged != null)
            {
                OnControlStateChanged.Invoke(_vehicleType.ToString(), _isControllingOrDriving);
            }
        }
    }

    public virtual void ReleaseControls()
    {
        // There is no CheckAllowedControl here, so controls are released even when the vehicle is
        // not drivable.
        if (carController == null) { return; }
        carController.SetSteering(0);
        carController.SetBrake(0);
        carController.SetThrottle(0);
        carController.LeftUp();
        carController.RightUp();
    }

    public virtual void TurnLeft()
    {
        // This passes only when every bit of Drivable is set in _controlType. A control type that
        // merely overlaps it is rejected.
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetSteering(-1);
        }
    }

    public virtual void TurnRight()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetSteering(1);
        }
    }

    public virtual void Brake()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetBrake(1);
        }
    }

    public virtual void Throttle()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetThrottle(1);
        }
    }

    public virtual void LeftDown()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.LeftDown();
        }
    }

    public virtual void RightDown()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.RightDown();
        }
    }

    public virtual void LeftUp()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.LeftUp();
        }
    }

    public virtual void RightUp()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.RightUp();
        }
    }

    protected override void ControlTypeChanged()
    {
        base.ControlTypeChanged();
        if (carController != null)
        {
            // The car's drivable flag follows the control type each time it changes.
            carController.SetDrivable(CheckAllowedControl(VehicleControlType.Drivable));
        }

        SetSwitcherControlType();
    }

    void SetSwitcherControlType()
    {
        // NotControllable is not forwarded, so the switcher keeps showing the last control type it
        // was given.
        if (uiSwitcher != null && _controlType != VehicleControlType.NotControllable)
        {
            uiSwitcher.SetControlType(_controlType);
        }
    }

    void PollInputs()
    {
        // Press and release edges are handled before the held-button states in the same frame.
        var inputLeftDown = CrossPlatformInputManager.GetButtonDown(VehicleInputs.Left.ToString());
        if (inputLeftDown) { LeftDown(); }
        var inputRightDown = CrossPlatformInputManager.GetButtonDown(VehicleInputs.Right.ToString());
        if (inputRightDown) { RightDown(); }
        var inputLeftUp = CrossPlatformInputManager.GetButtonUp(VehicleInputs.Left.ToString());
        if (inputLeftUp) { LeftUp(); }
        var inputRightUp = CrossPlatformInputManager.GetButtonUp(VehicleInputs.Right.ToString());
        if (inputRightUp) { RightUp(); }

        var inputLeft = CrossPlatformInputManager.GetButton(VehicleInputs.Left.ToString());
        var inputRight = CrossPlatformInputManager.GetButton(VehicleInputs.Right.ToString());
        var inputThrottle = CrossPlatformInputManager.GetButton(VehicleInputs.Throttle.ToString());
        var inputBrake = CrossPlatformInputManager.GetButton(VehicleInputs.Brake.ToString());
        if (inputLeft) { TurnLeft(); }
        if (inputRight) { TurnRight(); }
        // When the button is up the axis is zeroed directly, without the Drivable check. When it
        // is held but driving is not allowed, Throttle and Brake return early and the axis keeps
        // its previous value. Steering has no such reset in this method.
        if (inputThrottle) { Throttle(); } else if (carController != null) { carController.SetThrottle(0); }
        if (inputBrake) { Brake(); } else if (carController != null) { carController.SetBrake(0); }

        // This counts held buttons even when driving is not allowed, so the controlling-or-driving
        // state can still turn true.
        _isDriving = (inputLeft || inputRight || inputThrottle || inputBrake);
    }
}
