/// <summary>
/// Number of threads to use for pathfinding.
/// </summary>
public enum ThreadCount
{
    /// <summary>
    /// Negative values select automatic modes; zero and above are literal thread counts.
    /// </summary>
    AutomaticLowLoad = -1,

    AutomaticHighLoad = -2,

    /// <summary>Calculate paths when requested. No multithreading will be used.</summary>
    None = 0,

    One = 1,
    Two = 2,
    Three = 3,
    Four = 4,
    Five = 5,
    Six = 6,
    Seven = 7,
    Eight = 8
}
