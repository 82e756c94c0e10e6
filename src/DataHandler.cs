using WelbeVel.Data.Common;
using WelbeVel.Data.JSON;

/// <summary>
/// Reads and writes settings files as JSON.
/// </summary>
public static class DataHandler
{
    private static readonly IModifiable _modifiable = new DataModifiable(new JSONWrapper());

    public static T Read<T>(string path) where T : new()
    {
        return _modifiable.Read<T>(path);
    }

    public static void Write<T>(T data, string path) where T : new()
    {
        _modifiable.Write(path, data);
    }
}
