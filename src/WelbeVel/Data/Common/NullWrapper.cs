/*
 * DataFactory returns this fallback wrapper for an unmatched DataType. Every member throws
 * NotImplementedException, so an unsupported format shows up at the first read or write, not when
 * the wrapper is fetched.
 */
using System;

namespace WelbeVel.Data.Common
{
    public class NullWrapper : IReadable, IWrapper, IWritable
    {
        public NullWrapper()
        {
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            throw new NotImplementedException("NullWrapper Write is not Implemented");
        }

        public T Read<T>(string filePath) where T : new()
        {
            throw new NotImplementedException("NullWrapper Read is not Implemented");
        }

        public object Read(string filePath, Type type)
        {
            throw new NotImplementedException("NullWrapper Read is not Implemented");
        }
    }
}
