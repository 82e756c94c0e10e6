/*
 * Shows Target after an OnResetNeededEvent and hides it on enable and when pressed. A press raises
 * OnResetButtonPressedEvent for the camera handler.
 */
using UnityEngine;
using WelbeVel.Events.Impl;

public class OrbitResetButton : EventController
{
    public GameObject Target;

    protected override void OnEnable()
    {
        // Hidden before the listener is added, so the button appears only after a reset request.
        SetTargetState(false);

        base.OnEnable();
        AddListener<OnResetNeededEvent>(OnResetNeeded);
    }

    private void OnDisable()
    {
        RemoveListener<OnResetNeededEvent>(OnResetNeeded);
    }

    public void OnResetButtonPressed()
    {
        RaiseEvent(new OnResetButtonPressedEvent());
        SetTargetState(false);
    }

    private void OnResetNeeded(OnResetNeededEvent e)
    {
        SetTargetState(true);
    }

    private void SetTargetState(bool state)
    {
        if (Target != null)
        {
            Target.SetActive(state);
        }
    }
}
