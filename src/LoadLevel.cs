/*
 * Switches scenes by name for menu buttons: one method opens the main menu and one opens the game
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    /// <summary>
    /// Scene names used with SceneManager, so each must match a scene listed in the build settings.
    /// </summary>
    public const string MainMenu = "Menu";
    public const string Game = "UISetup";

    public void LoadMainMenu()
    {
        LoadScene(MainMenu);
    }
    
    public void LoadGame()
    {
        LoadScene(Game);
    }
    
    private void LoadScene(string level)
    {
        // Loads in single mode, so the current scenes unload and the named one replaces them.
        SceneManager.LoadScene(level);
    }
}
