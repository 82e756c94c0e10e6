/*
 * Comparison conditions, including proximity, and a choice of internal or external data location.
 */
namespace WelbeVel.ItemEditor
{
    public enum Condition
    {
        Equal,

        LessThan,
        LessOrEqual,

        GreaterThan,
        GreaterOrEqual,

        NotEqual,

        Proximity
    }

    public enum DataLocation
    {
        Internal,
        External
    }
}
