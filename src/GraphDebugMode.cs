/// <summary>
/// Various modes for coloring nodes in the scene view.
/// </summary>
public enum GraphDebugMode
{
    /// <summary>
    /// Areas is value 0 and is the default mode. Every other mode colors nodes by one per-node
    /// value.
    /// </summary>
    Areas,

    /// <summary>Shows Traversal cost of nodes.</summary>
    G,

    /// <summary>Shows Heuristic cost of nodes.</summary>
    H,

    /// <summary>Shows F cost of nodes.</summary>
    F,

    /// <summary>Shows Penalty values of nodes.</summary>
    Penalty,

    /// <summary>Shows which nodes are connected to eachother</summary>
    Connections,

    /// <summary>Shows the tag of each node</summary>
    Tags
}
