/*
 * Fills a tagged vehicle UI panel with control panels for a control type: the drive panel, the
 * operate panel, or both. SetControlType clears the panel's children, stores the type, and
 * instantiates each panel whose flag bits are all set in that type. The panel is looked up by tag
 * on first use and then cached.
 */
using UnityEngine;
using UnityEngine.Events;

public class UISwitcher : MonoBehaviour
{
	private VehicleControlType controlType;

	public GameObject drivePanel;
	public GameObject operatePanel;

	private Transform vehicleUIPanel;

	private void SetDriveControls()
	{
		GameObject go = Instantiate(drivePanel);
		// Passing false keeps the prefab's local layout under the panel instead of preserving its
		// world position.
		go.transform.SetParent(vehicleUIPanel, false);
	}

	private void SetOperateControls()
	{
		GameObject go = Instantiate(operatePanel);
		go.transform.SetParent(vehicleUIPanel, false);
	}

	public void SetControlType(VehicleControlType _controlType)
	{
        Clear();

        if (vehicleUIPanel == null)
        {
            vehicleUIPanel = GameObject.FindGameObjectWithTag("VehicleUIPanel").transform;
        }

        controlType = _controlType;

		if (CheckAllowedControl(VehicleControlType.Drivable))
		{
			SetDriveControls();
		}
		if (CheckAllowedControl(VehicleControlType.Opperatable))
		{
			SetOperateControls();
		}
	}

	public void Clear()
    {
        if(vehicleUIPanel == null)
		{
            vehicleUIPanel = GameObject.FindGameObjectWithTag("VehicleUIPanel").transform;
        }

        foreach(Transform child in vehicleUIPanel)
        {
            // Destroy takes effect at the end of the frame, so old children still exist while the
            // new panels are added.
            Destroy(child.gameObject);
        }
    }

	private bool CheckAllowedControl(VehicleControlType _controlType)
	{
		// Passes only when every bit of the requested flag is set in the stored type.
		return (controlType & _controlType) == _controlType;
	}

	[ContextMenu("Set To Driveable")]
	public void Test1()
	{
		SetControlType(VehicleControlType.Drivable);
	}

	[ContextMenu("Set To Oppperatable")]
	public void Test2()
	{
		SetControlType(VehicleControlType.Opperatable);
	}

	[ContextMenu("Set To Driveable and Opperatable")]
	public void Test3()
	{
		SetControlType(VehicleControlType.DrivableAndOpperatable);
	}
}
