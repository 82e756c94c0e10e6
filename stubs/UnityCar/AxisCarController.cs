// Stand-in for UnityCar's AxisCarController (global namespace): keeps the driving inputs it is given, readable back; no vehicle physics.
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
    public bool inputEnabled = true;

    /// <summary>Stand-in only: the last steering given, -1 (left) to 1 (right).</summary>
    public float Steering { get; private set; }

    /// <summary>Stand-in only: the last throttle given.</summary>
    public float Throttle { get; private set; }

    /// <summary>Stand-in only: the last brake given.</summary>
    public float Brake { get; private set; }

    /// <summary>Stand-in only: whether the left button is held.</summary>
    public bool LeftHeld { get; private set; }

    /// <summary>Stand-in only: whether the right button is held.</summary>
    public bool RightHeld { get; private set; }

    /// <summary>Stand-in only: whether the car may be driven.</summary>
    public bool Drivable { get; private set; }

    public void SetSteering(float steering)
    {
        Steering = steering;
    }

    public void SetThrottle(float throttle)
    {
        Throttle = throttle;
    }

    public void SetBrake(float brake)
    {
        Brake = brake;
    }

    public void LeftDown()
    {
        LeftHeld = true;
    }

    public void LeftUp()
    {
        LeftHeld = false;
    }

    public void RightDown()
    {
        RightHeld = true;
    }

    public void RightUp()
    {
        RightHeld = false;
    }

    public void SetDrivable(bool drivable)
    {
        Drivable = drivable;
    }
}
