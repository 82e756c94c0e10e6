using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The main camera's follow rig for the controlled vehicle. It follows Target with
/// StationarySettings, and blends to MovingSettings at SwitchSpeed while the vehicle goes faster
/// than SwitchCameraAtVelocity. The player can orbit it around the vehicle; while the orbit is
/// resetable, leaving the rest pose asks for the reset button and ResetOrbit returns to it.
/// </summary>
public class CarCameras : MonoBehaviour
{
    public Transform Target;
    public CameraSettings StationarySettings;
    public CameraSettings MovingSettings;
    public float SwitchSpeed = 1.5f;
    public float SwitchCameraAtVelocity = 2f;
    public Rigidbody VehicleRigidBody;
    public bool IsOrbitResetable;

    public UnityEvent OnResetNeeded;

    // 0 follows with the stationary settings, 1 with the moving ones.
    private float _moving;
    private float _orbitAngle;

    /// <summary>
    /// Turns pinch zoom on the camera on or off.
    /// </summary>
    public void SetZoomEnabled(bool isEnabled)
    {
        var zoom = GetComponent<PinchZoom>();
        if (zoom != null)
        {
            zoom.enabled = isEnabled;
        }
    }

    /// <summary>
    /// Turns the view around the vehicle's up axis by the given degrees (TouchCameraOrbit's
    /// horizontal value).
    /// </summary>
    public void Orbit(float degrees)
    {
        bool wasAtRest = _orbitAngle == 0f;
        _orbitAngle += degrees;

        if (wasAtRest && _orbitAngle != 0f && IsOrbitResetable && OnResetNeeded != null)
        {
            OnResetNeeded.Invoke();
        }
    }

    public void ResetOrbit()
    {
        _orbitAngle = 0f;
    }

    private void LateUpdate()
    {
        if (Target == null || StationarySettings == null || MovingSettings == null)
        {
            return;
        }

        bool isMoving = VehicleRigidBody != null && VehicleRigidBody.velocity.magnitude > SwitchCameraAtVelocity;
        _moving = Mathf.MoveTowards(_moving, isMoving ? 1f : 0f, SwitchSpeed * Time.deltaTime);

        Vector3 offset = Vector3.Lerp(StationarySettings.Offset, MovingSettings.Offset, _moving);
        float damping = Mathf.Lerp(StationarySettings.Damping, MovingSettings.Damping, _moving);

        // The orbit turns the followed pose around the vehicle, or around the target without one.
        Vector3 pivot = VehicleRigidBody != null ? VehicleRigidBody.transform.position : Target.position;
        Quaternion orbit = Quaternion.AngleAxis(_orbitAngle, Vector3.up);
        Vector3 position = pivot + orbit * (Target.TransformPoint(offset) - pivot);
        Quaternion rotation = orbit * Target.rotation;

        float t = Mathf.Clamp01(damping * Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position, position, t);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, t);
    }
}
