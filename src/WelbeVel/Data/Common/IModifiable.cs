/*
 * Reads and writes typed objects at file paths, with optional appending, and lets the format
 * wrapper be replaced.
 */
using System;

namespace WelbeVel.Data.Common
{
    public interface IModifiable
    {
        void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new();
        T Read<T>(string filePath) where T : new();
        object Read(string filePath, Type type);

        void ChangeDataTypeWrapper(IWrapper wrapper);
    }
}
