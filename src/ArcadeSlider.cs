/*
 * Slider that also reports its value recentred around the middle and springs back to the middle
 * when released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArcadeSlider : Slider
{
    public float Value01;
    public SliderEvent OnValue01Changed;

    protected override void Set(float input, bool sendCallback)
    {
        // With the default 0..1 range, 0 maps to -1, 0.5 to 0 and 1 to 1; 0.75 gives 0.5.
        Value01 = (input - 0.5f) * 2;
        base.Set(input, sendCallback);
        if (sendCallback && OnValue01Changed != null)
            OnValue01Changed.Invoke(Value01);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Release recentres the knob, so listeners receive 0.
        value = 0.5f;
        Value01 = 0;
        if (OnValue01Changed != null)
            OnValue01Changed.Invoke(Value01);
    }
}
