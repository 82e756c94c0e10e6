/*
 * Holds scene configuration as a ScriptableObject loaded from Resources under the name
 * SceneControllerSettings. It keeps a list of named load entries and a list pairing each SceneType
 * with its SceneInfo assets. Callers find a load entry by name, or resolve a SceneType plus an
 * optional name to one SceneInfo, getting NullSceneInfo when no name matches. Lookups return the
 * first match in list order, so later duplicates are shadowed.
 */
namespace WelbeVel.Scenes
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [CreateAssetMenu(fileName = "SceneControllerSettings", menuName = "WelbeVel/Scenes/SceneControllerSettings")]
    public class SceneControllerSettings : ScriptableObject
    {
        public const string NullName = "Null_Name";
        public const string NullSceneName = "Null_Scene";
        public const string Default = "Default";
        public const string MenuDefault = "Menu";
        public const string GameDefault = "Game";

        /// <summary>
        /// Returned when no entry matches, so callers get this asset rather than an exception; it
        /// is null if left unassigned.
        /// </summary>
        public SceneInfo NullSceneInfo;

        [SerializeField]
        private List<SceneLoadInfoAbstract> _sceneLoadInfos = new List<SceneLoadInfoAbstract>();
        /// <summary>
        /// Not serialized; the field initializer creates the loader when the asset object is
        /// constructed, and every caller of SceneLoader shares it.
        /// </summary>
        private ISceneLoader _sceneLoader = new SceneLoader();

        [SerializeField]
        private string _missionTypeName = "Mission";
        [SerializeField]
        private List<SceneInfoList> _sceneInfoList = new List<SceneInfoList>();

        public List<SceneInfoList> SceneInfoList
        {
            get { return _sceneInfoList; }
        }
        public string MissionTypeName
        {
            get { return _missionTypeName; }
        }

        public ISceneLoader SceneLoader
        {
            get { return _sceneLoader; }
        }


        public ISceneLoadInfo GetSceneLoadInfoByName(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (_sceneLoadInfos == null)
            {
                throw new NullReferenceException("_sceneLoadInfos");
            }

            // Scans with ordinal string equality; the first entry whose Name matches wins, and no
            // match returns null.
            foreach (var loadInfo in _sceneLoadInfos)
            {
                if (loadInfo.Name == name)
                {
                    return loadInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// With the Default name, slot 0 is returned if it is not null, even when its Name differs.
        /// Example: entries [A, B] with Default gives A, with "B" gives B, with "C" gives
        /// NullSceneInfo.
        /// </summary>
        public SceneInfo GetSceneInfoByType(SceneType type, string name = Default)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            var sceneInfos = GetSceneInfosByType(type);

            // An unknown type or an empty list throws here instead of falling back to
            // NullSceneInfo.
            if(sceneInfos == null || sceneInfos.Length == 0)
            {
                throw new NullReferenceException("sceneInfos");
            }

            for (int i = 0; i < sceneInfos.Length; i++)
            {
                var sceneInfo = sceneInfos[i];
                if (sceneInfo != null)
                {
                    if (sceneInfo.Name == name)
                    {
                        return sceneInfo;
                    }
                    else if (name == Default && i == 0)
                    {
                        return sceneInfo;
                    }
                }
            }
            return NullSceneInfo;
        }

        /// <summary>
        /// Matches on the type text rather than the asset, so two SceneType assets with the same
        /// Type string are treated alike, as in GetSceneInfosByType.
        /// </summary>
        public SceneInfo[] GetSceneInfoByName(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (_sceneInfoList == null)
            {
                throw new NullReferenceException("_sceneInfoList");
            }

            foreach (SceneInfoList sceneInfoList in _sceneInfoList)
            {
                if ((sceneInfoList.SceneType != null) && (sceneInfoList.SceneType.Type == name) && (sceneInfoList.SceneInfos != null))
                {
                    // ToArray returns a new array, so callers cannot add or remove entries in the
                    // configured list through the result.
                    return sceneInfoList.SceneInfos.ToArray();
                }
            }

            return null;
        }

        public SceneInfo[] GetSceneInfosByType(SceneType type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (_sceneInfoList == null)
            {
                throw new NullReferenceException("_sceneInfoList");
            }

            foreach (SceneInfoList sceneInfoList in _sceneInfoList)
            {
                if ((sceneInfoList.SceneType != null) && (sceneInfoList.SceneType.Type == type.Type) && (sceneInfoList.SceneInfos != null))
                {
                    return sceneInfoList.SceneInfos.ToArray();
                }
            }

            return null;
        }

        public static SceneControllerSettings GetSettings()
        {
            return Resources.Load<SceneControllerSettings>("SceneControllerSettings");
        }
    }

    [Serializable]
    public class SceneInfoList
    {
        public SceneType SceneType;
        public List<SceneInfo> SceneInfos = new List<SceneInfo>();
    }
}
