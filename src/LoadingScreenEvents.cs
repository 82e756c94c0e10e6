/*
 * Passes a loading-screen-closed notification through the event system. LoadingScreenClosed logs a
 * message and raises OnLoadinScreenClosedEvent, and the listener registered while enabled invokes
 * the OnLoadingScreenClosed UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;
using WelbeVel.UI;

public class LoadingScreenEvents : EventController
{
    public UnityEvent OnLoadingScreenClosed;

    protected override void OnEnable()
    {
        base.OnEnable();
        AddListener<OnLoadinScreenClosedEvent>(onLoadingScreenClosed);
    }

    void OnDisable()
    {
        RemoveListener<OnLoadinScreenClosedEvent>(onLoadingScreenClosed);
    }

    public void LoadingScreenClosed()
    {
        Debug.Log("OnLoadingScreenClosed");
        this.RaiseEvent(new OnLoadinScreenClosedEvent());
    }

    /// <summary>
    /// This handler's name differs from the UnityEvent field only in the case of its first letter.
    /// </summary>
    private void onLoadingScreenClosed(OnLoadinScreenClosedEvent e)
    {
        if (OnLoadingScreenClosed != null)
        {
            OnLoadingScreenClosed.Invoke();
        }
    }
}
