/*
 * Copies a UI slider's value into the cross-platform input axis named by vehicleInputs.ToString()
 * every time the slider's value changes.
 */
namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;
    using UnityEngine.UI;

    public class CustomAxisHandler : MonoBehaviour
    {
        public Slider testValue;
        public VehicleInputs vehicleInputs;

        // Use this for initialization
        void Start()
        {
            // The listener ignores the value passed to it and reads testValue.value again.
            testValue.onValueChanged.AddListener(delegate { AxisValueChanged(); });
        }

        public void AxisValueChanged()
        {
            CrossPlatformInputManager.SetAxis(vehicleInputs.ToString(), testValue.value);
        }
    }
}
