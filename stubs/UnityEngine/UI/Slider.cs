// Stand-in for Unity's UI Slider (UnityEngine.UI): a value clamped to its range that raises onValueChanged; a press or drag across its rect sets it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable, IDragHandler
    {
        [SerializeField]
        private float m_MinValue;
        [SerializeField]
        private float m_MaxValue = 1f;
        [SerializeField]
        private bool m_WholeNumbers;
        [SerializeField]
        private float m_Value;
        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value, true); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value, true); }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set { m_WholeNumbers = value; Set(m_Value, true); }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            UpdateDrag(eventData);
        }

        /// <summary>The pointer's x across the slider's rect sets the value (screen-space canvas: world units are pixels).</summary>
        private void UpdateDrag(PointerEventData eventData)
        {
            var rt = transform as RectTransform;
            if (!IsActive() || !IsInteractable() || rt == null || rt.rect.width <= 0f)
            {
                return;
            }
            // Unity maps the press into its fill or handle area through the canvas camera, and
            // honours the slider's direction. It acts on the left button only, and if the press
            // lands on the handle it keeps an offset instead of jumping. This stub uses its own
            // rect, left to right, with any button.
            Vector3 local = rt.InverseTransformPoint(eventData.position);
            normalizedValue = Mathf.Clamp01((local.x - rt.rect.xMin) / rt.rect.width);
        }

        public void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        protected virtual void Set(float input, bool sendCallback)
        {
            float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers)
            {
                clamped = Mathf.Round(clamped);
            }
            if (m_Value == clamped)
            {
                return;
            }
            m_Value = clamped;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(clamped);
            }
        }
    }
}
