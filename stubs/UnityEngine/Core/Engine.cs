// Stand-in only: plays the engine's part. It keeps the live objects, calls the lifecycle methods by name as Unity does,
// runs coroutines, Invoke and delayed Destroy, and advances one frame at a time through Frame(deltaTime).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> MethodCache = new Dictionary<string, MethodInfo>();

        /// <summary>Runs before each frame's Start and Update; stand-ins that work over frames (scene loading, tweens) hook in here.</summary>
        public static event Action BeforeFrame;

        /// <summary>Runs one frame of deltaTime seconds: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            BeforeFrame?.Invoke();
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b._started && b._awoken && b.isActiveAndEnabled && !b._destroyed)
                {
                    b._started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, with the frame's deltaTime, whereas
            // Unity runs it zero or more times per frame on its own fixed timestep.
            CallEnabled("FixedUpdate");
            CallEnabled("Update");
            RunInvokes();
            StepCoroutines(false);
            CallEnabled("LateUpdate");
            StepCoroutines(true);
            RunDestroyQueue(false);
        }

        /// <summary>Runs frames until the given seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Empties the world: every object, coroutine, invoke and scene goes; time starts again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            GameObjects.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            DestroyQueue.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.QuitRequested = false;
            Application.LastOpenedUrl = null;
            SceneManagement.SceneManager.Reset();
        }

        internal static void Register(GameObject go)
        {
            GameObjects.Add(go);
        }

        private static IEnumerable<Behaviour> LiveBehaviours()
        {
            return GameObjects.ToArray().SelectMany(g => g.Components.ToArray()).OfType<Behaviour>();
        }

        private static void CallEnabled(string method)
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b._started && b.isActiveAndEnabled && !b._destroyed)
                {
                    Call(b, method);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            string key = type.FullName + ":" + name + ":" + argumentCount;
            MethodInfo found;
            if (MethodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentCount && !m.IsGenericMethodDefinition);
            }
            MethodCache[key] = found;
            return found;
        }

        /// <summary>Calls a lifecycle method by name, private ones included; a method that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(Component c, string method)
        {
            MethodInfo m = FindMethod(c.GetType(), method, 0);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(c, null);
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine, method);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static object Invoke(Component c, string method, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null)
            {
                throw new MissingMethodException(c.GetType().Name, method);
            }
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool CallWithArgument(Component c, string method, object value)
        {
            MethodInfo m = FindMethod(c.GetType(), method, 1);
            if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                RunMessage(c, m, new[] { value });
                return true;
            }
            m = FindMethod(c.GetType(), method, 0);
            if (m != null)
            {
                RunMessage(c, m, null);
                return true;
            }
            return false;
        }

        private static void RunMessage(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine, m.Name);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>A component on an active object wakes: Awake once, then OnEnable if it is enabled.</summary>
        internal static void Awaken(Component c)
        {
            var b = c as Behaviour;
            if (b == null)
            {
                return;
            }
            if (!b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy && !b._destroyed)
            {
                Call(b, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.Components.ToArray())
            {
                if (active)
                {
                    Awaken(c);
                }
                else if (c is Behaviour b && b._awoken && b.enabled)
                {
                    Call(b, "OnDisable");
                    StopCoroutines(b as MonoBehaviour, r => true);
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.Children.ToArray())
            {
                foreach (GameObject g in Subtree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj._destroyPending && delay > 0f)
            {
                return;
            }
            if (delay <= 0f)
            {
                obj._destroyPending = true;
            }
            DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroyQueue(bool all)
        {
            foreach (KeyValuePair<Object, float> entry in DestroyQueue.ToArray())
            {
                if (all || entry.Value <= Time.time + 1e-5f)
                {
                    DestroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (GameObject g in Subtree(go).Reverse().ToArray())
                {
                    foreach (Component c in g.Components.ToArray())
                    {
                        EndComponent(c, active && g.activeInHierarchy);
                    }
                    g._destroyed = true;
                    GameObjects.Remove(g);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.Children.Remove(go.transform);
                }
            }
            else if (obj is Component c)
            {
                EndComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.Components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void EndComponent(Component c, bool active)
        {
            if (c is Behaviour b && b._awoken)
            {
                if (active && b.enabled)
                {
                    Call(b, "OnDisable");
                }
                Call(b, "OnDestroy");
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
                CancelInvoke(mb, null);
            }
            c._destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine(owner, routine, methodName);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return coroutine;
            }
            Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.Owner == owner && match(c))
                {
                    c.Finish();
                    Coroutines.Remove(c);
                }
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.Done || c.StartedFrame == Time.frameCount && !endOfFrame)
                {
                    continue;
                }
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
            Coroutines.RemoveAll(c => c.Done);
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            Invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return Invokes.Any(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in Invokes.OrderBy(i => i.Due).ToArray())
            {
                if (entry.Due > Time.time + 1e-5f || !Invokes.Contains(entry))
                {
                    continue;
                }
                if (entry.Repeat > 0f)
                {
                    entry.Due += entry.Repeat;
                }
                else
                {
                    Invokes.Remove(entry);
                }
                if (entry.Owner._destroyed)
                {
                    Invokes.Remove(entry);
                    continue;
                }
                MethodInfo m = FindMethod(entry.Owner.GetType(), entry.Method, 0);
                if (m != null)
                {
                    RunMessage(entry.Owner, m, null);
                }
            }
        }

        private class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
        }

        /// <summary>Unity's serializer creates the serialized fields' values: empty strings, one-dimensional arrays and lists, and [Serializable] classes such as UnityEvents.</summary>
        internal static void InitSerializedFields(object target)
        {
            InitSerializedFields(target, 0);
        }

        private static void InitSerializedFields(object target, int depth)
        {
            // Nesting stops past depth 7, which is shallower than Unity's serialization depth
            // limit of 10.
            if (depth > 7)
            {
                return;
            }
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.GetValue(target) != null)
                    {
                        continue;
                    }
                    object value = CreateSerializedValue(f.FieldType);
                    if (value != null)
                    {
                        f.SetValue(target, value);
                        if (!(value is string) && !f.FieldType.IsArray && !(value is IList))
                        {
                            InitSerializedFields(value, depth + 1);
                        }
                    }
                }
            }
        }

        private static object CreateSerializedValue(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        /// <summary>Instantiate: clones a GameObject with its children and components; references into the original point into the clone.</summary>
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(sourceGo, map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    RemapFields(c, map);
                }
            }
            Transform t = clone.transform;
            if (parent != null)
            {
                t.SetParent(parent, worldPositionStays && position == null);
            }
            if (position != null)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            if (clone.activeInHierarchy)
            {
                ActivationChanged(clone, true);
            }
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            foreach (Component c in source.Components)
            {
                var copy = (Component)c.ShallowCopy();
                if (copy is Behaviour b)
                {
                    b._awoken = false;
                    b._started = false;
                }
                if (copy is Transform tc)
                {
                    typeof(Transform).GetField("_parent", AnyInstance).SetValue(tc, null);
                    typeof(Transform).GetField("Children", AnyInstance).SetValue(tc, new List<Transform>());
                }
                go.AttachClone(copy);
                map[c] = copy;
            }
            // Deactivated once its Transform is in place.
            if (!source.activeSelf)
            {
                go.SetActive(false);
            }
            foreach (Transform child in source.transform.Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static void RemapFields(object target, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (!f.IsInitOnly && !f.IsLiteral)
                    {
                        // Every instance field is remapped here, serialized or not, whereas
                        // Unity's Instantiate carries over only serialized fields.
                        f.SetValue(target, CopyValue(f.GetValue(target), map, depth));
                    }
                }
            }
        }

        /// <summary>What a clone holds: references into the original point into the clone; arrays, lists and
        /// [Serializable] values are its own copies; UnityEvents keep no listeners added in code.</summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            Object mapped;
            if (value is Object o)
            {
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                if (array.Rank > 1 || array.GetType().GetElementType().IsValueType)
                {
                    return copy;
                }
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (value is Events.UnityEventBase)
            {
                return Activator.CreateInstance(value.GetType());
            }
            if (value != null && depth < 7 && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && !(value is string))
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                RemapFields(copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
