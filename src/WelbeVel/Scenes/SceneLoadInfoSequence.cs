/*
 * Loads a list of scene types in order, resolving each to a SceneInfo through the settings asset.
 * A type whose text is Mission picks the entry named after the current mission; every other type
 * picks the default entry. Handled scenes are recorded, so the next Load first unloads that batch
 * and UnLoad walks the record. Whether a scene is loaded again depends on its IsLoaded,
 * ShouldReload and LoadMode flags.
 */
namespace WelbeVel.Scenes
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    [CreateAssetMenu(fileName = "SceneSequence", menuName = "WelbeVel/Scenes/SceneSequence")]
    public class SceneLoadInfoSequence : SceneLoadInfoAbstract, ISceneLoadInfo
    {
        [SerializeField]
        private List<SceneType> _loadOrder = new List<SceneType>();

        private SceneControllerSettings _settings;
        private List<SceneInfo> _loadedScenes;

        public List<SceneType> Loadorder
        {
            get { return _loadOrder; }
        }

        public override void Load(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new ArgumentNullException("sceneLoader");
            }

            // A repeat Load unloads every scene from the previous call before resolving the new
            // list. On the first call the record is null, so nothing is unloaded.
            if (_loadedScenes != null)
            {
                UnLoad(sceneLoader);
            }

            _loadedScenes = new List<SceneInfo>();
            // Settings are re-read from Resources on every Load rather than kept between calls.
            _settings = SceneControllerSettings.GetSettings();

            var missionInfo = MissionInfoHandler.CurrentMissionData;

            for (int i = 0; i < _loadOrder.Count; i++)
            {
                var sceneType = _loadOrder[i];
                SceneInfo sceneInfo = null;

                if(sceneType != null)
                {
                    // The two checks exclude each other, so each type resolves once; a null Type
                    // string takes the default branch.
                    if(sceneType.Type != "Mission")
                    {
                        sceneInfo = _settings.GetSceneInfoByType(sceneType, SceneControllerSettings.Default);
                    }
                    if (sceneType.Type == "Mission")
                    {
                        // When no entry carries the mission's name, NullSceneInfo comes back and
                        // goes through the same load steps as any non-null result.
                        sceneInfo = _settings.GetSceneInfoByType(sceneType, missionInfo.MissionName);
                    }
                }

                if (sceneInfo != null)
                {
                    // A scene already loaded is unloaded and loaded again only when ShouldReload
                    // is set; otherwise an additive load keeps it as it is, while a single load
                    // still replaces every scene.
                    if (sceneInfo.IsLoaded && sceneInfo.ShouldReload)
                    {
                        sceneLoader.UnloadScene(sceneInfo.SceneName);
                        sceneInfo.SetIsLoaded(false);
                    }

                    if (!sceneInfo.IsLoaded || sceneInfo.LoadMode == LoadSceneMode.Single)
                    {
                        sceneLoader.LoadScene(sceneInfo.SceneName, sceneInfo.LoadMode);
                        sceneInfo.SetIsLoaded(true);
                    }

                    if (_loadedScenes != null)
                    {
                        // Every resolved scene is recorded, even one skipped because it was
                        // already loaded, so a later UnLoad unloads that one too.
                        _loadedScenes.Add(sceneInfo);
                    }
                }
            }
        }

        public override void UnLoad(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new ArgumentNullException("sceneLoader");
            }

            if (_loadedScenes == null)
            {
                throw new NullReferenceException("_loadedScenes");
            }

            foreach (SceneInfo sceneInfo in _loadedScenes)
            {
                sceneLoader.UnloadScene(sceneInfo.SceneName);
                sceneInfo.SetIsLoaded(false);
            }
        }
    }
}
