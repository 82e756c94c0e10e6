/*
 * Returns an IWrapper chosen by the requested DataType.
 */
namespace WelbeVel.Data.Common
{
    public interface IDataFactory
    {
        IWrapper GetWrapper(DataType dataType);
    }
}
