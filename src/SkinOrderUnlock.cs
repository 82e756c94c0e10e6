/// <summary>
/// Hands out skins in a fixed order: the next unlock is the first of the order not yet unlocked.
/// </summary>
public class SkinOrderUnlock
{
    private readonly string[] _order;

    public SkinOrderUnlock(string[] order)
    {
        _order = order;
    }

    /// <summary>
    /// unlocked may be null when nothing is unlocked yet. Returns null when the whole order is
    /// unlocked.
    /// </summary>
    public string GetNextUnlock(string[] unlocked)
    {
        foreach (var id in _order)
        {
            if (unlocked == null || System.Array.IndexOf(unlocked, id) < 0)
            {
                return id;
            }
        }

        return null;
    }
}
