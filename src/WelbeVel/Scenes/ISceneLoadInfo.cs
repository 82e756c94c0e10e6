/*
 * Contract for a named entry that loads and unloads scenes through a supplied ISceneLoader.
 */
namespace WelbeVel.Scenes
{
	public interface ISceneLoadInfo
    {
        string Name { get; }
        void Load(ISceneLoader sceneLoader);
        void UnLoad(ISceneLoader sceneLoader);
    }
}
