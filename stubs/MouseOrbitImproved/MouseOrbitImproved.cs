// Stand-in for the MouseOrbitImproved camera script (global namespace): keeps its object at distance behind its target plus offset, looking at that point.
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
    public Transform target;
    public float distance = 5f;
    public float distanceMin = 0.5f;
    public float distanceMax = 15f;
    public Vector3 offset;

    /// <summary>The orbit angle is the object's own rotation, so whatever turns the camera turns the orbit.</summary>
    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (distanceMax >= distanceMin)
        {
            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
        }
        Vector3 focus = target.position + offset;
        transform.position = focus - transform.rotation * Vector3.forward * distance;
        transform.LookAt(focus);
    }
}
