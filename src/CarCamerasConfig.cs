/*
 * Listens for control-type change events and, when an event names this vehicle's type and grants
 * control, copies this object's camera anchor, switch speed and camera settings onto the
 * CarCameras component of the main camera. Listening starts in OnEnable and stops in OnDisable.
 */
using UnityEngine;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class CarCamerasConfig : EventController
{
    public Transform CameraPos;
    public CameraSettings StationarySettings;
    public CameraSettings MovingSettings;
    public float SwitchCameraPosVelocity = 2;
    public float SwitchCameraSpeed = 1.5f;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnEnable()
    {
        AddListener<ChangeControlTypeEvent>(OnControlTypeChanged);
    }
    
    private void OnDisable()
    {
        RemoveListener<ChangeControlTypeEvent>(OnControlTypeChanged);
    }

    protected virtual void OnControlTypeChanged(ChangeControlTypeEvent e)
    {
        // The vehicle type's name is compared with the event ID as strings, and a NotControllable
        // event for this vehicle leaves the camera unchanged.
        if (GetComponent<VehicleControllerBase>().VehicleType.ToString() == e.ID && e.ControlType != VehicleControlType.NotControllable)
            SetCameraData();   
    }


    public virtual void SetCameraData()
    {
        var cam = Camera.main;

        if (!cam)
        {
            return;
        }

        // With no main camera, or no CarCameras on it, nothing is applied.
        var carCameras = cam.GetComponent<CarCameras>();

        if (carCameras != null)
        {
            carCameras.transform.position = CameraPos.position;
            carCameras.transform.rotation = CameraPos.rotation;

            carCameras.SwitchSpeed = SwitchCameraSpeed;
            carCameras.StationarySettings = StationarySettings;
            carCameras.MovingSettings = MovingSettings;
            carCameras.SwitchCameraAtVelocity = SwitchCameraPosVelocity;
            carCameras.VehicleRigidBody = GetComponent<Rigidbody>();
            carCameras.Target = CameraPos;
            
        }
    }
}
