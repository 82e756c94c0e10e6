/*
 * Implements ISceneLoader as thin pass-throughs to Unity's SceneManager, with build-index and
 * scene-name overloads for synchronous, asynchronous and unload calls. Without a mode argument,
 * SceneManager uses Single, which replaces all open scenes.
 */
namespace WelbeVel.Scenes
{
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class SceneLoader : ISceneLoader
	{
		public void LoadScene(int sceneBuildIndex)
		{
			SceneManager.LoadScene(sceneBuildIndex);
		}

		public void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneBuildIndex, mode);
		}

		public void LoadScene(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}

		public void LoadScene(string sceneName, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneName, mode);
		}

		public AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return SceneManager.LoadSceneAsync(sceneBuildIndex);
		}

		public AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			return SceneManager.LoadSceneAsync(sceneBuildIndex, mode);
		}

		public AsyncOperation LoadSceneAsync(string sceneName)
		{
			return SceneManager.LoadSceneAsync(sceneName);
		}

		public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return SceneManager.LoadSceneAsync(sceneName, mode);
		}

		public bool UnloadScene(int sceneBuildIndex)
		{
			// Calls SceneManager's synchronous unload and returns its bool result unchanged.
			return SceneManager.UnloadScene(sceneBuildIndex);
		}

		public bool UnloadScene(string sceneName)
		{
			return SceneManager.UnloadScene(sceneName);
		}

	}
}
