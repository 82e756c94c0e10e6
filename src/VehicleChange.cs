/*
 * Spawns the mission's vehicle and switches its control through ChangeControlTypeEvent on the bus.
 * Awake creates the vehicle from the vehicles array at spawnPos and makes it uncontrollable. The
 * MissionObjective on the same object then grants activeControlType when it starts and, if
 * disableOnComplete is set, removes control when it finishes.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
using WelbeVel.Events.Api; 
using WelbeVel.Events.Impl;

public class VehicleChange : EventController
{
    public VehicleType vehicleType;
    public VehicleControlType activeControlType; // Active Control Type
    public bool disableOnComplete;

    public GameObject[] vehicles;
    public Transform spawnPos;


    protected override void Awake()
    {
        base.Awake();
        // The vehicles array is indexed by the VehicleType value, so its order must follow that
        // enum.
        Instantiate(vehicles[(int) vehicleType], spawnPos.position, spawnPos.rotation); 
        RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, vehicleType.ToString())); 
    }

    protected override void OnEnable()
    {
        // Needs a MissionObjective on the same object, because GetComponent's result is used
        // without a null check.
        GetComponent<MissionObjective>().StartHandler += SetActive;
        GetComponent<MissionObjective>().FinishHandler += SetInactive;

    }
    
    private void OnDisable()
    {
        GetComponent<MissionObjective>().StartHandler -= SetActive;
        GetComponent<MissionObjective>().FinishHandler -= SetInactive;

    }

    private void SetActive()
    {
        RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
    }

    private IEnumerator SetActiveCoroutine()
    {
        yield return null;
        RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
    }

    private void SetInactive()
    {
        if (disableOnComplete)
        {
            RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, vehicleType.ToString()));
        }
    }
}
