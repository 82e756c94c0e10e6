/*
 * Shared base for load entries. It stores the inspector-set Name that SceneControllerSettings
 * matches on and leaves Load and UnLoad to subclasses.
 */
namespace WelbeVel.Scenes
{
    using UnityEngine;

    public abstract class SceneLoadInfoAbstract : ScriptableObject, ISceneLoadInfo
    {
        [SerializeField]
        private string _name;

        public string Name
        {
            get { return _name; }
        }

        public abstract void Load(ISceneLoader sceneLoader);

        public abstract void UnLoad(ISceneLoader sceneLoader);
    }
}
