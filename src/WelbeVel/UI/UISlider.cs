/*
 * A Slider that forwards begin-drag, drag and end-drag pointer events to its own UnityEvents while
 * interactable, and snaps to a whole number when the drag ends. Its Set override always passes
 * false for the callback flag, so onValueChanged is raised only when OnEndDrag invokes it
 * explicitly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace WelbeVel.UI
{
    [System.Serializable]
    public class ClickEvent : UnityEvent<PointerEventData> { }

    public class UISlider : Slider, IBeginDragHandler, IEndDragHandler
    {
        public ClickEvent onBeginDrag;
        public ClickEvent onDrag;
        public ClickEvent onEndDrag;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (onBeginDrag != null && interactable)
            {
                onBeginDrag.Invoke(eventData);
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);

            if (onDrag != null && interactable)
            {
                onDrag.Invoke(eventData);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (onEndDrag != null && interactable)
            {
                onEndDrag.Invoke(eventData);
            }

            // Example: 2.6 becomes 3 on release; this assignment goes through the silent Set,
            // hence the explicit invoke below.
            value = Mathf.RoundToInt(value);

            if (onValueChanged != null)
            {
                onValueChanged.Invoke(value);
            }
        }

        protected override void Set(float input, bool sendCallback)
        {
            base.Set(input, false);
        }


    }
}
