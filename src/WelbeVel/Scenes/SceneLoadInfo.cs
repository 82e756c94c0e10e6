/*
 * Loads or unloads exactly one configured SceneInfo through a given ISceneLoader, keeping that
 * asset's IsLoaded flag in step. Both directions check the loader and the SceneInfo reference
 * before acting.
 */
namespace WelbeVel.Scenes
{
    using System;
    using UnityEngine;

    [CreateAssetMenu(fileName = "SceneLoadInfo", menuName = "WelbeVel/Scenes/SceneLoadInfo")]
    public class SceneLoadInfo : SceneLoadInfoAbstract, ISceneLoadInfo
    {
        [SerializeField]
        private SceneInfo _sceneInfo;
        public SceneInfo SceneInfo
        {
            get { return _sceneInfo; }
        }

        public override void Load(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new ArgumentNullException("sceneLoader");
            }

            if (_sceneInfo == null)
            {
                throw new NullReferenceException("_sceneInfo");
            }

            sceneLoader.LoadScene(_sceneInfo.SceneName, _sceneInfo.LoadMode);
            // The flag is set only after LoadScene returns, so a throwing loader leaves it
            // unchanged. Unity completes a LoadScene call on the next frame, not here.
            _sceneInfo.SetIsLoaded(true);
        }

        public override void UnLoad(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new ArgumentNullException("sceneLoader");
            }

            if (_sceneInfo == null)
            {
                throw new NullReferenceException("_sceneInfo");
            }

            sceneLoader.UnloadScene(_sceneInfo.SceneName);
            _sceneInfo.SetIsLoaded(false);
        }
    }
}
