using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the boot scene: creates its objects with the real Initialization and a Slider,
/// runs frames and prints what the player would see, until the menu scene is active.
/// </summary>
public static class Program
{
    public static int Main()
    {
        new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        var boot = new GameObject("Initialization");
        boot.SetActive(false);
        var initialization = boot.AddComponent<Initialization>();
        initialization.logoTime = 1f;
        initialization.slider = new GameObject("Slider").AddComponent<Slider>();
        boot.SetActive(true);

        for (int frame = 1; frame <= 500; frame++)
        {
            Engine.Frame(0.1f);
            string scene = SceneManager.GetActiveScene().name;
            Console.WriteLine("frame " + frame + ": slider " + (initialization ? initialization.slider.value.ToString("0.00") : "-") + ", scene " + scene);
            if (scene == "Menu")
            {
                Console.WriteLine("Menu scene active.");
                return 0;
            }
        }
        Console.WriteLine("The menu scene never became active.");
        return 1;
    }
}
