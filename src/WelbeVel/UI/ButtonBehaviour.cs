using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    /// <summary>
    /// Base of what a UIButton does to look pressed, selected or disabled. The button hands it its
    /// references, calls Ini once they are set, and forwards the events that advancedSettings lets
    /// through. The hooks do nothing here; each behaviour overrides the ones it needs.
    /// </summary>
    public abstract class ButtonBehaviour : MonoBehaviour
    {
        [Serializable]
        public class AdvancedSettings
        {
            public bool UseInteractable = true;
            public bool UsePointerClick = true;
            public bool UsePointerDown = true;
            public bool UsePointerUp = true;
            public bool UsePointerEnter = true;
            public bool UsePointerExit = true;
        }

        public AdvancedSettings advancedSettings = new AdvancedSettings();

        public UIButton UIButton { get; set; }
        public Graphic Graphic { get; set; }
        public Transform Target { get; set; }
        public RectTransform Rect { get; set; }
        public Text Text { get; set; }

        public virtual void Ini()
        {
        }

        /// <summary>
        /// Called on every change of the button's Selected; read it from UIButton.
        /// </summary>
        public virtual void OnSelected()
        {
        }

        public virtual void OnInteractable(bool value)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
