/*
 * Applies the same camera settings as its base class but leaves the camera's position and rotation
 * as they are, only setting the anchor as its target.
 */
using UnityEngine;

public class CraneCamerasConfig : CarCamerasConfig
{
    public override void SetCameraData()
    {
        var cam = Camera.main;

        if (!cam)
        {
            return;
        }

        var carCameras = cam.GetComponent<CarCameras>();

        if (carCameras != null)
        {
            carCameras.StationarySettings = StationarySettings;
            carCameras.MovingSettings = MovingSettings;
            carCameras.SwitchSpeed = SwitchCameraSpeed;
            carCameras.SwitchCameraAtVelocity = SwitchCameraPosVelocity;
            carCameras.VehicleRigidBody = GetComponent<Rigidbody>();
            carCameras.Target = CameraPos;
        }
    }
}
