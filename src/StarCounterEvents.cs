/*
 * Passes star changes between code and the inspector. ActivateStar and DeactivateStar raise events
 * that carry an index. The listeners registered while the component is enabled pass that index on
 * to the OnActivateStar or OnDeactivateStar UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

public class StarCounterEvents : EventController
{
    /// <summary>
    /// Concrete serializable subclasses, so these UnityEvents with an int argument can appear and
    /// be saved in the inspector.
    /// </summary>
    [System.Serializable]
    public class ActivateStarEvnt : UnityEvent<int>
    {
    }

    [System.Serializable]
    public class DeactivateStarEvnt : UnityEvent<int>
    {
    }

    public ActivateStarEvnt OnActivateStar;
    public DeactivateStarEvnt OnDeactivateStar;

    protected override void OnEnable()
    {
        base.OnEnable();
        AddListener<ActivateStarEvent>(OnActivateStarEvent);
        AddListener<DeactivateStarEvent>(OnDeactivateStarEvent);
    }

    void OnDisable()
    {
        RemoveListener<ActivateStarEvent>(OnActivateStarEvent);
        RemoveListener<DeactivateStarEvent>(OnDeactivateStarEvent);
    }

    private void OnActivateStarEvent(ActivateStarEvent e)
    {
        if (OnActivateStar != null)
        {
            OnActivateStar.Invoke(e.Index);
        }
    }

    private void OnDeactivateStarEvent(DeactivateStarEvent e)
    {
        if (OnDeactivateStar != null)
        {
            OnDeactivateStar.Invoke(e.Index);
        }
    }


    public void ActivateStar(int index)
    {
        this.RaiseEvent(new ActivateStarEvent(index));
    }

    public void DeactivateStar(int index)
    {
        this.RaiseEvent(new DeactivateStarEvent(index));
    }

    /// <summary>
    /// These context-menu entries fire the event for index 0 from the component's inspector menu,
    /// with no other code involved.
    /// </summary>
    [ContextMenu("Activate")]
    public void TestActivate()
    {
        ActivateStar(0);
    }

    [ContextMenu("Deactivate")]
    public void TestDeactivate()
    {
        DeactivateStar(0);
    }

}
