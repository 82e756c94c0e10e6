/*
 * Listens on the bus for OnCollisionEvent while enabled and invokes an OnCollision UnityEvent that
 * takes no arguments. Listeners therefore learn that a collision happened, but not which one.
 */
using UnityEngine;
using UnityEngine.Events;

using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;
public class NoCollisionModifierEvents : EventController
{
    public UnityEvent OnCollision;


    protected override void OnEnable()
    {
        base.OnEnable();
        AddListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    void OnDisable()
    {
        RemoveListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    private void OnCollisionEnterEvent(OnCollisionEvent e)
    {
        Debug.Log("Wheeeee");
        if (OnCollision != null)
            OnCollision.Invoke();
    }
}
