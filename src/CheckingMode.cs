/// <summary>
/// Chooses whether a check matches one tag, several tags or a layer.
/// </summary>
public enum CheckingMode
{
    Tag,
    MultipleTags,
    Layer
}
