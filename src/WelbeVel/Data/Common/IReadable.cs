/*
 * Reads an object from a file path, by generic or runtime type.
 */
using System;

namespace WelbeVel.Data.Common
{
    public interface IReadable
    {
		T Read<T>(string filePath)  where T : new();
        object Read(string filePath, Type type);
    }
}
