/// <summary>
/// Contract for showing good, bad or neutral states, each taking any number of untyped arguments.
/// </summary>
public interface IBaseStateShow
{
    void GoodState(params object[] parameters);
    void BadState(params object[] parameters);
    void NoneState(params object[] parameters);
}
