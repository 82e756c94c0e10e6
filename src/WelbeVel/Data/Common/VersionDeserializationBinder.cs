/*
 * Resolves each type named in a binary stream against the currently executing assembly, replacing
 * the assembly name the stream recorded. When the names are empty or the type is not found, it
 * returns null, which leaves the formatter's default binding in charge.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace WelbeVel.Data.Common
{
    internal sealed class VersionDeserializationBinder : SerializationBinder
    {
        public VersionDeserializationBinder()
        {
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                assemblyName = Assembly.GetExecutingAssembly().FullName;
                return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }

            return null;
        }
    }
}
