/// <summary>
/// Contract pairing a bool-returning Validate check with an Apply action.
/// </summary>
public interface IBinder
{
    bool Validate();
    void Apply();
}
