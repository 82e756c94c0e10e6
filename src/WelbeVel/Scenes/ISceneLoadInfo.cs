namespace WelbeVel.Scenes
{
	/// <summary>
	/// A load profile that loads and unloads its scenes through a given loader.
	/// </summary>
	public interface ISceneLoadInfo
    {
        void Load(ISceneLoader sceneLoader);
        void UnLoad(ISceneLoader sceneLoader);
    }
}
