/*
 * Serializes objects to and from XML files with XmlSerializer, and each call opens and closes its
 * own stream; the generic Read hands off to the Type-based one and casts its result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.XML
{
    public class XMLWrapper : IReadable, IWrapper, IWritable
    {
        public XMLWrapper()
        {
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            // With append the new document goes after the file's existing bytes; otherwise the
            // file is created or emptied.
            using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
            {
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(stream, objectToWrite);
            }
        }

        public T Read<T>(string filePath) where T : new()
        {
            return (T)this.Read(filePath, typeof(T));
        }

        public object Read(string filePath, Type type)
        {
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var serializer = new XmlSerializer(type);
                return serializer.Deserialize(stream);
            }
        }
    }
}
