// Options for Line System
public enum LineMovementState
{
    // Object is moving
    Moving,
    // Object is not moving
    Stationary,
    // Objet is broken
    Broken
}
