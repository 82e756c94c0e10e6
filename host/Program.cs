using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the boot scene: creates its objects with the real Initialization and a Slider,
/// runs frames at a fixed step and prints what the player would see, until build index 1 is the active scene.
/// </summary>
public static class Program
{
    public static int Main()
    {
        new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        var boot = new GameObject("Initialization");
        boot.SetActive(false);
        var initialization = boot.AddComponent<Initialization>();
        initialization.logoTime = 3f;
        Slider slider = new GameObject("Slider").AddComponent<Slider>();
        initialization.slider = slider;
        slider.onValueChanged.AddListener(value => Console.WriteLine("slider " + value.ToString("0.00")));
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name + " loaded");
        boot.SetActive(true);

        for (int frame = 1; frame <= 1000; frame++)
        {
            Engine.Frame(0.1f);
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
                return 0;
            }
        }
        Console.WriteLine("The menu scene never became active.");
        return 1;
    }
}
