/*
 * Loads scenes by build index or by name, either directly or asynchronously through a returned
 * AsyncOperation, each optionally with Unity's LoadSceneMode to replace the open scenes or add to
 * them. Unloading by index or name returns a bool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.Scenes
{
    public interface ISceneLoader
    {
        void LoadScene(int sceneBuildIndex);
        void LoadScene(int sceneBuildIndex, LoadSceneMode mode);
        void LoadScene(string sceneName);
        void LoadScene(string sceneName, LoadSceneMode mode);

        AsyncOperation LoadSceneAsync(int sceneBuildIndex);
        AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode);
        AsyncOperation LoadSceneAsync(string sceneName);
        AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode);

        bool UnloadScene(int sceneBuildIndex);
        bool UnloadScene(string sceneName);
    }
}
