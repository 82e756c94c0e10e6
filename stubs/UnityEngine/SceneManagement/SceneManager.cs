// Stand-in for Unity's SceneManager, Scene and AsyncOperation (UnityEngine.SceneManagement): scene names by build index
// from Resources/BuildScenes.txt, loads that complete over frames, and Single loads that destroy the scene they replace.
// A scene holds no content: whoever plays the engine's part creates it, for example on sceneLoaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public int handle { get; private set; }

        public string name { get; private set; }

        public int buildIndex { get; private set; }

        public string path
        {
            // The path is always a fixed folder plus the name; Unity reports the scene asset's
            // actual path in the project.
            get { return name == null ? null : "Assets/Scenes/" + name + ".unity"; }
        }

        public bool isLoaded
        {
            get
            {
                int h = handle;
                return SceneManager.Loaded.Any(s => s.handle == h);
            }
        }

        public bool IsValid()
        {
            return handle != 0;
        }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Engine.GameObjects.Where(g => g.transform.parent == null && g._sceneHandle == h).ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.handle == b.handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.handle != b.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s.handle == handle;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;
        internal static readonly List<Scene> Loaded = new List<Scene>();
        private static readonly List<SceneOperation> Pending = new List<SceneOperation>();
        private static string[] _buildScenes;
        private static int _nextHandle = 1;
        private static int _activeHandle;

        static SceneManager()
        {
            Engine.BeforeFrame += Advance;
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static string[] BuildScenes
        {
            get
            {
                if (_buildScenes == null)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", "BuildScenes.txt");
                    // Scene names come from this file, one trimmed non-blank line each, or are
                    // just "Boot" when the file is absent; Unity takes them from the build
                    // settings.
                    _buildScenes = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new[] { "Boot" };
                }
                return _buildScenes;
            }
        }

        public static int sceneCount
        {
            get { EnsureBoot(); return Loaded.Count; }
        }

        public static int sceneCountInBuildSettings
        {
            get { return BuildScenes.Length; }
        }

        private static void EnsureBoot()
        {
            // The first build scene is created lazily on the first query here, not at startup as
            // in Unity.
            if (Loaded.Count == 0)
            {
                var boot = new Scene(_nextHandle++, BuildScenes[0], 0);
                Loaded.Add(boot);
                _activeHandle = boot.handle;
            }
        }

        internal static void Reset()
        {
            Loaded.Clear();
            Pending.Clear();
            _activeHandle = 0;
        }

        public static Scene GetActiveScene()
        {
            EnsureBoot();
            return GetSceneByHandle(_activeHandle);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            Scene previous = GetActiveScene();
            _activeHandle = scene.handle;
            activeSceneChanged?.Invoke(previous, scene);
            return true;
        }

        internal static Scene GetSceneByHandle(int handle)
        {
            if (handle == DontDestroyOnLoadHandle)
            {
                return new Scene(DontDestroyOnLoadHandle, "DontDestroyOnLoad", -1);
            }
            return Loaded.FirstOrDefault(s => s.handle == handle);
        }

        public static Scene GetSceneAt(int index)
        {
            EnsureBoot();
            return Loaded[index];
        }

        public static Scene GetSceneByName(string name)
        {
            EnsureBoot();
            // Only the exact name matches here; Unity also accepts a path or the trailing part of
            // a build-settings name.
            return Loaded.FirstOrDefault(s => s.name == name);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            EnsureBoot();
            return Loaded.FirstOrDefault(s => s.buildIndex == buildIndex);
        }

        private static int IndexOf(string sceneName)
        {
            int index = Array.IndexOf(BuildScenes, sceneName);
            if (index < 0)
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
            return index;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(IndexOf(sceneName), LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadScene(IndexOf(sceneName), mode);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        /// <summary>As in Unity, the load completes at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            AsyncOperation op = LoadSceneAsync(sceneBuildIndex, mode);
            op.Immediate = true;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(IndexOf(sceneName), LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return LoadSceneAsync(IndexOf(sceneName), mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            EnsureBoot();
            if (sceneBuildIndex < 0 || sceneBuildIndex >= BuildScenes.Length)
            {
                throw new ArgumentException("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
            }
            var op = new AsyncOperation();
            Pending.Add(new SceneOperation { Operation = op, BuildIndex = sceneBuildIndex, Mode = mode });
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            return Unload(GetSceneByName(sceneName));
        }

        public static bool UnloadScene(int sceneBuildIndex)
        {
            return Unload(GetSceneByBuildIndex(sceneBuildIndex));
        }

        public static bool UnloadScene(Scene scene)
        {
            return Unload(scene);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Done(Unload(GetSceneByName(sceneName)));
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            return Done(Unload(GetSceneByBuildIndex(sceneBuildIndex)));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            return Done(Unload(scene));
        }

        private static AsyncOperation Done(bool unloaded)
        {
            if (!unloaded)
            {
                return null;
            }
            // Unloading has already finished when this returns, so the operation is done at once;
            // in Unity it completes over later frames.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        private static bool Unload(Scene scene)
        {
            if (!scene.IsValid() || !scene.isLoaded || Loaded.Count == 1)
            {
                return false;
            }
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                Engine.DestroyNow(root);
            }
            Loaded.RemoveAll(s => s.handle == scene.handle);
            if (_activeHandle == scene.handle)
            {
                _activeHandle = Loaded[0].handle;
            }
            sceneUnloaded?.Invoke(scene);
            return true;
        }

        /// <summary>Each frame the first pending load moves on: progress climbs to 0.9, then the scene activates once allowed.</summary>
        private static void Advance()
        {
            if (Pending.Count == 0)
            {
                return;
            }
            SceneOperation head = Pending[0];
            AsyncOperation op = head.Operation;
            // Progress rises by 0.3 a frame up to the 0.9 cap, reaching it on the third frame
            // (0.3, 0.6, 0.9), or at once for LoadScene; in Unity it follows the real loading.
            op.progress = op.Immediate ? 0.9f : Mathf.Min(0.9f, op.progress + 0.3f);
            if (op.progress < 0.9f || !op.allowSceneActivation)
            {
                return;
            }
            Pending.RemoveAt(0);
            Activate(head.BuildIndex, head.Mode);
            op.Complete();
        }

        private static void Activate(int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.GameObjects.ToArray())
                {
                    if (go.transform.parent == null && go._sceneHandle != DontDestroyOnLoadHandle)
                    {
                        Engine.DestroyNow(go);
                    }
                }
                Scene[] old = Loaded.ToArray();
                Loaded.Clear();
                foreach (Scene s in old)
                {
                    sceneUnloaded?.Invoke(s);
                }
            }
            var scene = new Scene(_nextHandle++, BuildScenes[buildIndex], buildIndex);
            Loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                // The new scene becomes active without raising activeSceneChanged, which Unity
                // raises on a Single load.
                _activeHandle = scene.handle;
                Time.LevelLoadTime = Time.time;
            }
            sceneLoaded?.Invoke(scene, mode);
        }

        private class SceneOperation
        {
            public AsyncOperation Operation;
            public int BuildIndex;
            public LoadSceneMode Mode;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool Immediate;

        public bool isDone { get; private set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>
        /// Priority is stored but ignored, so pending loads run in request order whatever their
        /// priority, unlike in Unity.
        /// </summary>
        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
