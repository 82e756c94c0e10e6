/*
 * Drives a Slider on the same GameObject from both dumping and cement progress events, so
 * whichever event arrived last sets the bar.
 */
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class DumpCementUIEvents : EventController
{

    private Slider progressBar;

    protected override void OnEnable()
    {
        base.OnEnable();
        AddListener<DumpingProgressEvent>(OnDumpingProgressEvent);
        AddListener<CementProgressEvent>(OnCementProgressEvent);
        // The Slider is looked up on each enable. It must sit on this same GameObject, or the
        // handlers will fail on a null reference.
        progressBar = GetComponent<Slider>();
    }

    void OnDisable()
    {
        RemoveListener<DumpingProgressEvent>(OnDumpingProgressEvent);
        RemoveListener<CementProgressEvent>(OnCementProgressEvent);
    }

    private void OnDumpingProgressEvent(DumpingProgressEvent e)
    {
        // Slider.value clamps the value to the slider's min and max, so values outside that range
        // end up at the edge of the bar.
        progressBar.value = e.DumpProgress;
    }

    private void OnCementProgressEvent(CementProgressEvent e)
    {
        progressBar.value = e.CementProgress;
    }
}
