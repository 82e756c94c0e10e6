/*
 * Turns presses on this GameObject into button down and button up calls on
 * CrossPlatformInputManager, using vehicleInputs.ToString() as the key. When a UIButton is
 * present, presses come from its onDown and onUp events, and Start registers callbacks that set
 * the button's interactable state and label. Without a UIButton, the raw pointer events are used
 * instead.
 */
using WelbeVel.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;
    using UnityEngine.EventSystems;


    public class CustomButtonHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public VehicleInputs vehicleInputs;
        protected UIButton button;

        public void Start()
        {
            button = this.GetComponent<UIButton>();
            if (button != null)
            {
                button.onDown.AddListener(OnButtonDown);
                button.onUp.AddListener(OnnButtonUp);
                // The button starts non-interactable, and ButtonState is the only other place that
                // changes this.
                button.Interactable = false;
                CrossPlatformInputManager.GetActiveCallBack(this.vehicleInputs.ToString(), ButtonState);
                CrossPlatformInputManager.GetNameCallBack(this.vehicleInputs.ToString(), ButtonName);
            }
        }

        /// <summary>
        /// Registered only when button is not null, so button.Text can be read here without a
        /// check.
        /// </summary>
        protected void ButtonName(string value)
        {
            button.Text.text = value;
        }

        protected void ButtonState(bool value)
        {
            button.Interactable = value;
        }

        protected void OnButtonDown()
        {
            CrossPlatformInputManager.SetButtonDown(this.vehicleInputs.ToString());
        }

        protected void OnnButtonUp()
        {
            CrossPlatformInputManager.SetButtonUp(this.vehicleInputs.ToString());
        }

        /// <summary>
        /// Acts only when there is no UIButton, so each press is sent through one path, not both.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (button == null)
            {
                CrossPlatformInputManager.SetButtonDown(this.vehicleInputs.ToString());
            }
        }


        public void OnPointerUp(PointerEventData eventData)
        {
            if (button == null)
            {
                CrossPlatformInputManager.SetButtonUp(this.vehicleInputs.ToString());
            }
        }

        /// <summary>
        /// Sends a button up so the input does not stay held down if the object is disabled during
        /// a press.
        /// </summary>
        void OnDisable()
        {
            OnnButtonUp();
        }
    }
}
