/*
 * Writes an object to a file path, optionally appending to it.
 */
namespace WelbeVel.Data.Common
{
    public interface IWritable
    {
        void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new();
    }
}
