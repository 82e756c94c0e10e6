using System;
using UnityEngine;

/// <summary>
/// How the vehicle camera follows its target: Offset from the target in the target's own space,
/// and how quickly it catches up (Damping, per second).
/// </summary>
[Serializable]
public class CameraSettings
{
    public Vector3 Offset;
    public float Damping = 5f;
}
