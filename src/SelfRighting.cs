using UnityEngine;

/// <summary>
/// Pushes a tipped vehicle back upright each physics step, reading roll (Z) then pitch (X).
/// </summary>
public class SelfRighting : MonoBehaviour
{

    public float force = 5;

    public float offset = 1;

    private Vector3 currentAngle;

    private Rigidbody body;


    private float minAngle = 40;
    private float maxForceAngle = 90;
    private float upsideDownAngle = 170;

    private void Start()
    {
        body = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {


        currentAngle = transform.eulerAngles;
        // when car is upside down on all four wheels but not on its side, apply force at one wheel to flip it around
        if (currentAngle.z > upsideDownAngle && currentAngle.z < 360 - upsideDownAngle)
        {
            Vector3 worldPos = transform.TransformPoint(offset * Vector3.up);
            body.AddForceAtPosition(force * Vector3.right, worldPos);
        }
        else // increase force depending on angle of Z axis
        {
            if (currentAngle.z > minAngle && currentAngle.z <= 180)
            {
                Vector3 worldPos = transform.TransformPoint(offset * Vector3.up);
                // Force grows linearly from 0 at 40 degrees to full at 90; at 65 degrees it is
                // half of force.
                float zForce = force * ((currentAngle.z - minAngle) / (maxForceAngle - minAngle));
                body.AddForceAtPosition(zForce * Vector3.up, worldPos);
            }
            else if (currentAngle.z < 360 - minAngle && currentAngle.z > 180)
            {
                Vector3 worldPos = transform.TransformPoint(offset * Vector3.up);
                // Same ramp mirrored for negative tilt; 295 degrees gives 360-295-40 = 25, which
                // is half force.
                float zForce = force * ((360 - currentAngle.z - minAngle) / (maxForceAngle - minAngle));
                body.AddForceAtPosition(zForce * Vector3.up, worldPos);
            }
        }


        currentAngle = transform.eulerAngles;
        // when car is upside down on all four wheels but not on its side, apply force at one wheel to flip it around
        if (currentAngle.x > upsideDownAngle && currentAngle.x < 360 - upsideDownAngle)
        {
            Vector3 worldPos = transform.TransformPoint(offset * Vector3.up);
            body.AddForceAtPosition(force * Vector3.right, worldPos);
        }
        else // increase force depending on angle of X axis
        {
            if (currentAngle.x > minAngle && currentAngle.x <= 180)
            {
                Vector3 worldPos = transform.TransformPoint(offset * Vector3.up);
                float zForce = force * ((currentAngle.x - minAngle) / (maxForceAngle - minAngle));
                body.AddForceAtPosition(zForce * Vector3.up, worldPos);
            }
            else if (currentAngle.x < 360 - minAngle && currentAngle.x > 180)
            {
                Vector3 worldPos = transform.TransformPoint(offset * Vector3.up);
                float zForce = force * ((360 - currentAngle.x - minAngle) / (maxForceAngle - minAngle));
                body.AddForceAtPosition(zForce * Vector3.up, worldPos);
            }
        }
    }
}
