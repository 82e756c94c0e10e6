using System;

/// <summary>
/// How one vehicle part reads its input: the play data it moves (Index), how fast, whether its
/// time wraps, and which virtual axis or pair of buttons drives it. In arcade mode the part moves
/// once the shared timeline has passed ArcadeTime.
/// </summary>
[Serializable]
public class AnimationInputData
{
    public int Index;
    public float Speed = 1f;
    public bool Looping;
    public bool UseAxis;
    public float ArcadeTime;
    public VehicleInputs PositiveInput = VehicleInputs.None;
    public VehicleInputs NegativeInput = VehicleInputs.None;
}
