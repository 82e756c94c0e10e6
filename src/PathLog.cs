/// <summary>
/// Controls where logs are displayed
/// \ingroup utils
/// </summary>
public enum PathLog
{
    /// <summary>
    /// Logs are not displayed
    /// </summary>
    None,

    /// <summary>
    /// Logs are displayed as normal log messages.
    /// </summary>
    Normal,

    /// <summary>
    /// Unity stores enums as numbers, so inserting or reordering entries shifts saved settings.
    /// </summary>
    Heavy,

    /// <summary>
    /// Display logs in-game.
    /// </summary>
    InGame,

    /// <summary>
    /// Same as Normal, but will only display errors and warnings.
    /// </summary>
    OnlyErrors
}
