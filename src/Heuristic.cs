/// <summary>
/// Heuristic used for the pathfinding.
/// The heuristic is what guides the pathfinding algorithm to make educated guesses on which node to process next.
/// </summary>
public enum Heuristic
{
    /// <summary>
    /// Manhattan is value 0, so an unset field defaults to it.
    /// </summary>
    Manhattan,
    DiagonalManhattan,
    Euclidean,
    None
}
