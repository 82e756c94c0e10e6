/*
 * Spins its own transform by speed degrees every frame, but only while target is assigned.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
    public Transform target;
    public Vector3 speed;
    Transform myTransform;
    void Awake()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            myTransform.Rotate(speed);
        }
    }
}
