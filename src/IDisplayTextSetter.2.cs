/// <summary>
/// Implemented by anything that can display a text it is given.
/// </summary>
public interface IDisplayTextSetter
{
    void SetDisplay(string text);
}
