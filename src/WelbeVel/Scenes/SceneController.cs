/*
 * Turns menu and mission requests into scene loads. Each public method looks up an ISceneLoadInfo
 * by name in the settings asset from Resources, raises OnStartLoading, then passes the settings'
 * ISceneLoader to that info's Load. Setup runs in both Awake and OnEnable, so settings and loader
 * are in place before any load.
 */
namespace WelbeVel.Scenes
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;

    public class SceneController : MonoBehaviour
    {
        public UnityEvent OnStartLoading;
        public UnityEvent OnEndLoading;

        private SceneControllerSettings _settings;
        private ISceneLoader _sceneLoader;
        private AsyncOperation _async;

        public void LoadCurrentMission()
        {
            Load(_settings.GetSceneLoadInfoByName("Game"));
        }

        public void LoadNextMission()
        {
            // The mission pointer advances before loading, so a sequence that reads
            // MissionInfoHandler.CurrentMissionData picks up the next mission.
            MissionInfoHandler.SetCurrentMissionToNextMission();
            LoadCurrentMission();
        }

        public void LoadMenu()
        {
            Load(_settings.GetSceneLoadInfoByName("Menu"));
        }

        private void Awake()
        {
            Setup();
        }

        private void OnEnable()
        {
            Setup();
        }

        private void Setup()
        {
            if (_settings == null)
            {
                // Settings are fetched once; the loader reference is re-read on every enable.
                _settings = SceneControllerSettings.GetSettings();
            }
            _sceneLoader = _settings.SceneLoader;
        }

        private void Load(ISceneLoadInfo info)
        {
            if(info == null)
            {
                // An unknown name from GetSceneLoadInfoByName arrives here as null and is rejected
                // before OnStartLoading fires.
                throw new ArgumentNullException("info");
            }

            StartLoading();
            info.Load(_sceneLoader);
        }

        private void StartLoading()
        {
            if (OnStartLoading != null)
            {
                OnStartLoading.Invoke();
            }
        }

        private void EndLoading()
        {
            if (OnEndLoading != null)
            {
                OnEndLoading.Invoke();
            }
        }
    }
}
