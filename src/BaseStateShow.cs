/*
 * Provides a base for components that display a good, bad or none state: each subclass applies its
 * own look for each state and calls ShowStateChanged, which passes the state to any listeners
 * wired in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ShowStateChangedEvent : UnityEvent<ShowState>
{
}

public abstract class BaseStateShow : MonoBehaviour, IBaseStateShow
{
    public ShowStateChangedEvent OnShowStateChanged;
    protected void ShowStateChanged(ShowState state)
    {
        if (OnShowStateChanged != null)
        {
            OnShowStateChanged.Invoke(state);
        }
    }

    public abstract void GoodState(params object[] parameters);
    public abstract void BadState(params object[] parameters);
    public abstract void NoneState(params object[] parameters);
}
