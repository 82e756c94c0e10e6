/*
 * Optionally fixes the application's target frame rate at startup to 30 or 60, chosen by the
 * Target enum.
 */
using UnityEngine;

public class FrameRateHandler : MonoBehaviour
{
    public enum TargetFrameRate
    {
        Target_30,
        Target_60
    }

    [Header("Should this handler do something?")]
    public bool IsEnabled;

    [Header("Is only used when IsEnabled = true")]
    public TargetFrameRate Target;

    private void Awake()
    {
        // When IsEnabled is false Awake changes nothing, so any existing targetFrameRate setting
        // stands.
        if (IsEnabled)
        {
            switch (Target)
            {
                case TargetFrameRate.Target_30:
                    Application.targetFrameRate = 30;
                    break;
                case TargetFrameRate.Target_60:
                    Application.targetFrameRate = 60;
                    break;
            }
        }
    }
}
