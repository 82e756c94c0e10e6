namespace WelbeVel.Scenes
{
    public interface ISceneLoadInfo
    {
        string Name { get; }
        /// <summary>
        /// The loader is passed on each call, so one info can be used with different loaders.
        /// </summary>
        void Load(ISceneLoader sceneLoader);
        void UnLoad(ISceneLoader sceneLoader);
    }
}
