// Stand-in for UnityCar's Wheel (global namespace): holds the physic material of the ground under the wheel; no vehicle physics.
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public PhysicMaterial physicMaterial;
}
