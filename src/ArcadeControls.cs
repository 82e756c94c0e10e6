/*
 * Turns an ArcadeSlider's centred value into a named cross-platform input axis, negated when
 * Invert is set, and zeroes that axis on disable so no input stays held.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(ArcadeSlider))]
public class ArcadeControls : MonoBehaviour
{
    public VehicleInputs horizontalAxisName;
    public bool Invert = true;

    protected ArcadeSlider arcadeSlider;

    protected void Awake()
    {
        arcadeSlider = GetComponent<ArcadeSlider>();
        arcadeSlider.OnValue01Changed.AddListener(OnValueChanged);
    }

    protected void OnValueChanged(float value)
    {
        // Invert defaults to true, so a slider at -1 writes +1 to the axis.
        var desiredValue = Invert ? -value : value;
        CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), desiredValue);
    }

    protected void OnDisable()
    {
        CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), 0);
    }
}
