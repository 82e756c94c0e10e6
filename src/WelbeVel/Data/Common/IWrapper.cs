namespace WelbeVel.Data.Common
{
    /// <summary>
    /// One file format's reader and writer, as DataFactory hands them out.
    /// </summary>
    public interface IWrapper : IReadable, IWritable
    {
    }
}
