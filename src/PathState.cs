/// <summary>
/// Describes the current state of a path in the pathfinding pipeline.
/// \ingroup utils
/// </summary>
public enum PathState
{
    /// <summary>
    /// Values follow the pipeline order, from Created through Returned.
    /// </summary>
    Created, // No state
    PathQueue, // Waiting to be calculated
    Processing, // Currently being calculated
    ReturnQueue, // Waiting to be returned to the script that asked for it
    Returned // Has been returned
}
