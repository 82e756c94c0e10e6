/*
 * Moves along a SplineController by changing its speed in discrete steps. Accelerate and Brake
 * change velocity and keep it between 0 and TopSpeed. Release hands the body back to physics.
 */
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;

[RequireComponent(typeof(SplineController))]
public class CurvyLineFollow : MonoBehaviour, IMover {
    public float TopSpeed = 10;
    public float Acceleration;
    public float BrakeAcceleration;

    private float velocity;
    private SplineController sc;
    private Rigidbody rb;
    private DebtCollector dc;

    public LineMovementState State { get; set; }

    public float Speed
    {
        get
        {
            return velocity;
        }
    }

    /// <summary>
    /// Each call is one step, with no scaling by frame time. With Acceleration 2 and TopSpeed 10, a
    /// velocity of 9 becomes 11 and is clamped to 10.
    /// </summary>
    public void Accelerate(float multiplier = 1)
    {
        velocity += Acceleration * multiplier;
        velocity = Mathf.Clamp(velocity, 0, TopSpeed);

        sc.Speed = velocity;
    }

    public void Brake(float multiplier = 1)
    {
        velocity -= BrakeAcceleration * multiplier;
        velocity = Mathf.Clamp(velocity, 0, TopSpeed);
        sc.Speed = velocity;
    }

    public void Stop(float multiplier = 1)
    {
        sc.Speed = velocity = 0;
    }

    void Start () {
        sc = GetComponent<SplineController>();
        State = LineMovementState.Moving;

        rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.useGravity = false;
        }

    }

    /// <summary>
    /// Turns gravity back on and disables the controller, so the spline no longer moves the object.
    /// </summary>
    public void Release()
    {
        if (rb != null)
        {
            rb.useGravity = true;
        }

        sc.enabled = false;
    }
}
