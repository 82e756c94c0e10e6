using UnityEngine;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class OrbitCamConfig : EventController
{
	public Transform cameraPos;
	public Vector3 offset;
	public float distanceMin;
	public float distanceMax;
	public float distance = 10;
	protected override void Awake()
	{
	}

	protected override void OnEnable()
	{
		AddListener<ChangeControlTypeEvent>(OnControlTypeChanged);
	}

	private void OnDisable()
	{
		RemoveListener<ChangeControlTypeEvent>(OnControlTypeChanged);
	}

	/// <summary>
	/// Only reacts when the event ID matches this vehicle's type name and the control type is not
	/// NotControllable. A VehicleControllerBase must be on the same object.
	/// </summary>
	private void OnControlTypeChanged(ChangeControlTypeEvent e)
	{
		if (GetComponent<VehicleControllerBase>().VehicleType.ToString() == e.ID && e.ControlType != VehicleControlType.NotControllable)
		{
			SetCameraData();
		}
	}

	public void SetCameraData()
	{
		// Does nothing when there is no main camera or it lacks MouseOrbitImproved.
		if (!Camera.main)
		{
			return;
		}

		var cam = Camera.main.GetComponent<MouseOrbitImproved>();
		if (cam != null)
		{
			cam.transform.position = cameraPos.position;
			cam.transform.rotation = cameraPos.rotation;
			cam.offset = offset;

			cam.distanceMin = distanceMin;
			cam.distanceMax = distanceMax;
			cam.distance = distance;
			cam.target = transform;
		}
	}
}
