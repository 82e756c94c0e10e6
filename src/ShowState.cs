/// <summary>
/// Three display states: None as the zero default, Good or Bad.
/// </summary>
public enum ShowState
{
    None,
    Good,
    Bad
}
