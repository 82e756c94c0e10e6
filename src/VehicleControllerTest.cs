/*
 * Exposes editor context-menu commands that drive a VehicleControllerBase on the same GameObject,
 * which is looked up once in Awake.
 */
using UnityEngine;

public class VehicleControllerTest : MonoBehaviour 
{
	private VehicleControllerBase _vehicleController;

    public VehicleControllerTest()
    {
    }

	private void Awake () 
    {
		// GetComponent yields null when no controller is attached, so each command below checks
		// for null before calling it.
		_vehicleController = GetComponent<VehicleControllerBase>();
    }

    public void OnControlTypeChanged(VehicleControlType controlType)
    {
        
    }

    [ContextMenu("ToggleDrivable")]
    public void ToggleDrivable()
    {
        if (_vehicleController != null)
        {
            _vehicleController.ToggleControlType(VehicleControlType.Drivable);
        }
    }

    [ContextMenu("ToggleOpperatable")]
    public void ToggleOpperatable()
    {
        if (_vehicleController != null)
        {
            _vehicleController.ToggleControlType(VehicleControlType.Opperatable);
        }
    }

    /// <summary>
    /// Unlike the two toggles above, this sets the control type through SetControlType.
    /// </summary>
    [ContextMenu("SetToNotControllable")]
    public void SetToNotControllable()
    {
        if (_vehicleController != null)
        {
            _vehicleController.SetControlType(VehicleControlType.NotControllable);
        }
    }
}
