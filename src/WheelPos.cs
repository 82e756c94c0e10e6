/// <summary>
/// Names the four wheel corners: front or rear, left or right.
/// </summary>
public enum WheelPos
{
    FRONT_LEFT,
    FRONT_RIGHT,
    REAR_LEFT,
    REAR_RIGHT
}
