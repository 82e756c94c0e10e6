// Stand-in for Unity's ScriptableObject (UnityEngine): CreateInstance makes the object with its serialized fields
// initialised as Unity's serializer does, then calls Awake and OnEnable by name, private ones included.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            return Create(type, null);
        }

        /// <summary>Creates the instance, lets fill set its serialized fields (as an asset load does), then wakes it.</summary>
        internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject or is abstract.");
                return null;
            }
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.InitSerializedFields(instance);
            fill?.Invoke(instance);
            Wake(instance, "Awake");
            Wake(instance, "OnEnable");
            return instance;
        }

        private static void Wake(ScriptableObject instance, string method)
        {
            MethodInfo m = Engine.FindMethod(instance.GetType(), method, 0);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(instance, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
