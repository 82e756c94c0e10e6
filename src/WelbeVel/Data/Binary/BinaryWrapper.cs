/*
 * Reads and writes one object per call with BinaryFormatter. Reads go through
 * VersionDeserializationBinder so that stored type names resolve against the running assembly.
 * Each method sets the MONO_REFLECTION_SERIALIZER environment variable before serializing.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Binary
{
    public class BinaryWrapper : IReadable, IWrapper, IWritable
    {
        public BinaryWrapper()
        {
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            // With append true the new object graph is added after the existing bytes, but Read
            // deserializes from the start of the file, so it returns the first object written.
            using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
            {
                SetEnvironmentVariables();
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }

        public T Read<T>(string filePath) where T : new()
        {
            SetEnvironmentVariables();
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter { Binder = new VersionDeserializationBinder() };
                // The cast throws InvalidCastException when the file holds a type other than T.
                return (T)binaryFormatter.Deserialize(stream);
            }
        }

        public object Read(string filePath, Type type)
        {
            SetEnvironmentVariables();
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter { Binder = new VersionDeserializationBinder() };
                return binaryFormatter.Deserialize(stream);
            }
        }

        private void SetEnvironmentVariables()
        {
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        }
    }
}
