/*
 * Spawns the vehicle prefab selected by vehicleType at this object's position and rotation, then
 * announces its control type through events. Input starts disabled and the type is reported as not
 * controllable until a MissionStartEvent arrives. At that point isControllable and
 * activeControlType are applied. The listener is added on enable and removed on disable.
 */
using UnityEngine;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class VehicleSpawn : EventController {

	public VehicleType vehicleType;
	public VehicleControlType activeControlType;
	public GameObject[] vehiclePrefabs;
	public bool isControllable = true;
	bool waitForMissionStart = true;
	private GameObject vehicle;

	protected override void OnEnable () {
		this.AddListener<MissionStartEvent>(SetControlType);
	}

	void OnDisable () {
		this.RemoveListener<MissionStartEvent>(SetControlType);
	}

	void Start () {
		// The enum's integer value indexes vehiclePrefabs, so the array order must follow
		// VehicleType; for example, value 2 picks the third prefab.
		vehicle = Instantiate (vehiclePrefabs [(int)vehicleType], this.transform.position, this.transform.rotation);

		if (waitForMissionStart == true) {
			vehicle.GetComponent<AxisCarController> ().inputEnabled = false;
			RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, vehicleType.ToString()));
		} else {
			vehicle.GetComponent<AxisCarController> ().inputEnabled = isControllable;
			RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
		}
	}

	void SetControlType (MissionStartEvent e) {
		if (waitForMissionStart == true) {
			vehicle.GetComponent<AxisCarController> ().inputEnabled = isControllable;
			RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
		}
	}

	protected virtual void OnDrawGizmos ()
	{
		Gizmos.DrawIcon(new Vector3(transform.position.x, (transform.position.y + 1), transform.position.z), "icon_playerspawn.png", true);
	}
}
