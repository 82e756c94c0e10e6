/// <summary>
/// Contract for anything that yields a single float result.
/// </summary>
public interface IResultGetter
{
    float GetResult();
}
