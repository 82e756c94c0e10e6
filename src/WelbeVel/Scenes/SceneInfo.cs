/*
 * Describes one loadable scene: its type, lookup name, the scene name passed to the loader, its
 * load mode and whether it should be reloaded, all set in the inspector and read-only in code.
 * IsLoaded is the only state code changes, through SetIsLoaded, and it lives on the shared asset,
 * so every holder of that asset sees the same flag.
 */
namespace WelbeVel.Scenes
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    [CreateAssetMenu(fileName = "SceneInfo", menuName = "WelbeVel/Scenes/SceneInfo")]
    public class SceneInfo : ScriptableObject
    {
        [SerializeField]
        private SceneType _sceneType;
        [SerializeField]
        private string _name;
        [SerializeField]
        private string _sceneName;
        [SerializeField]
        private LoadSceneMode _loadMode;
        [SerializeField]
        private bool _shouldReload;
        [SerializeField]
        private bool _isLoaded;

        public SceneType SceneType
        {
            get { return _sceneType; }
        }
        public string Name
        {
            get { return _name; }
        }
        public string SceneName
        {
            get { return _sceneName; }
        }
        public LoadSceneMode LoadMode
        {
            get { return _loadMode; }
        }
        public bool IsLoaded
        {
            get { return _isLoaded; }
        }
        public bool ShouldReload
        {
            get { return _shouldReload; }
        }

        public void SetIsLoaded(bool isLoaded)
        {
            _isLoaded = isLoaded;
        }
    }
}
