/// <summary>
/// Selects Update, FixedUpdate or LateUpdate timing.
/// </summary>
public enum UpdateMode
{
    Update,
    FixedUpdate,
    LateUpdate
}
