/*
 * On start, hands UnloadLevel to the loading screen's fake load as a callback; that callback
 * unloads the named scene and then hides the screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartFakeLoading : MonoBehaviour
{
    public string levelName = "FakeLoading";

    public StartFakeLoading()
    {
    }

    void Start()
    {
        WelnoliaLoadingScreen.LoadingScreen.Instance.LoadFake(UnloadLevel, true);
    }

    void UnloadLevel()
    {
        Debug.Log("StartFakeLoading - UnLoadLevel");
        // levelName must match the name of a loaded scene.
        SceneManager.UnloadScene(levelName);
        WelnoliaLoadingScreen.LoadingScreen.Instance.HideLoadingScreen();
    }
}
