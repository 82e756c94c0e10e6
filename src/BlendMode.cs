/// <summary>
/// Names six modes, from Copy through Blend, that a caller can choose between.
/// </summary>
public enum BlendMode
{
    Copy,
    Multiply,
    MultiplyDouble,
    Add,
    AddSmoooth,
    Blend
}
