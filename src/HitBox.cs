/*
 * Filters trigger callbacks in two ways and reports the contacts that pass. The checking mode
 * picks the first filter: a layer mask, a single tag or a list of tags. The second filter is a set
 * of flags that says which trigger phases are enabled. A contact that passes both first raises
 * OnHitboxStateChanged, with Trigger for enter and stay or None for exit, and then raises the
 * UnityEvent for that phase. Nothing is stored between callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class HitboxStateChangedEvent : UnityEvent<HitBoxState, TriggerState>
{

}

public class HitBox : MonoBehaviour
{
    public const string DefaultTag = "Player";
    /// <summary>
    /// CheckTriggerState tests TriggerState values as bit flags, so this default decides which
    /// phases pass.
    /// </summary>
    public const TriggerState DefaultTriggerStateChecking = TriggerState.EnterExit;

    private HitBoxState _hitBoxState;
    private TriggerState _triggerState;

    [SerializeField] private TriggerState _triggerStateChecking = DefaultTriggerStateChecking;

    [SerializeField] private CheckingMode _checkingMode;

    [SerializeField] private string _tag = DefaultTag;

    /// <summary>
    /// Only MultipleTags mode reads this list; only Tag mode reads _tag, and only Layer mode reads
    /// _layer.
    /// </summary>
    [SerializeField] private string[] _tags = new string[] { DefaultTag };

    [SerializeField] private LayerMask _layer;


    #region Events

    /// <summary>
    /// Trigger call on OnTriggerEnter event
    /// </summary>
    public UnityEvent OnTriggerEntered;


    /// <summary>
    /// Trigger call on OnTriggerStay event
    /// </summary>
    public UnityEvent OnTriggerStayed;


    /// <summary>
    /// Trigger call on OnTriggerExit event
    /// </summary>
    public UnityEvent OnTriggerExited;


    /// <summary>
    /// Called when state changed
    /// </summary>
    public HitboxStateChangedEvent OnHitboxStateChanged;

    #endregion

    #region On Trigger event

    private void OnTriggerEnter(Collider other)
    {
        // If Enter is missing from the checked flags, a matching collider raises nothing.
        if (!Check(other) || !CheckTriggerState(TriggerState.Enter))
        {
            return;
        }
        HitBoxStateChanged(HitBoxState.Trigger, TriggerState.Enter);
        TriggerEntered();
    }

    private void OnTriggerStay(Collider other)
    {
        if (!Check(other) || !CheckTriggerState(TriggerState.Stay))
        {
            return;
        }
        HitBoxStateChanged(HitBoxState.Trigger, TriggerState.Stay);
        TriggerStayed();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!Check(other) || !CheckTriggerState(TriggerState.Exit))
        {
            return;
        }
        // Each matching collider that leaves reports None. No count is kept of the matching
        // colliders still inside.
        HitBoxStateChanged(HitBoxState.None, TriggerState.Exit);
        TriggerExited();
    }
    #endregion


    #region Check


    private bool Check(Collider other)
    {
        switch (_checkingMode)
        {
            case CheckingMode.Layer:
                return CheckLayer(other.gameObject.layer);
            case CheckingMode.MultipleTags:
                return CheckTags(other.tag);
            case CheckingMode.Tag:
                return CheckTag(other.tag);
        }
        // A mode value not covered above rejects every collider.
        return false;
    }

    private bool CheckTriggerState(TriggerState triggerState)
    {
        // Passes only when every bit of the phase is set in the checked flags. For example, if the
        // checked flags hold the Enter and Exit bits, masking with Enter returns Enter and passes,
        // while masking with a Stay bit outside them returns 0 and fails.
        return ((_triggerStateChecking & triggerState) == triggerState);
    }

    private bool CheckTag(string tag)
    {
        // A null collider tag never matches, even when _tag is null.
        return tag == null ? false : tag == _tag;
    }


    private bool CheckTags(string tag)
    {
        // A missing or empty list matches nothing.
        if (_tags == null || _tags.Length <= 0 || tag == null)
        {
            return false;
        }
        for (int i = 0; i < _tags.Length; ++i)
        {
            var t = _tags[i];
            if (t == tag)
            {
                return true;
            }
        }
        return false;
    }

    private bool CheckLayer(int layer)
    {
        // Shifts 1 to the collider's layer position and tests that bit against the mask. For
        // example, layer 8 gives 256, which passes only if bit 8 is set in _layer.
        return (_layer.value & (1 << layer)) != 0;
    }

    #endregion

    #region Events Trigger    

    /// <summary>
    /// This runs before the event for the phase, so state-change listeners are called first.
    /// </summary>
    private void HitBoxStateChanged(HitBoxState hitboxState, TriggerState triggerState)
    {
        if (OnHitboxStateChanged != null)
        {
            OnHitboxStateChanged.Invoke(hitboxState, triggerState);
        }
    }


    /// <summary>
    /// Trigger call on OnTriggerEnter event
    /// </summary>
    private void TriggerEntered()
    {
        if (OnTriggerEntered != null)
        {
            OnTriggerEntered.Invoke();
        }
    }

    /// <summary>
    /// Trigger call on OnTriggerStay event
    /// </summary>
    private void TriggerStayed()
    {
        if (OnTriggerStayed != null)
        {
            OnTriggerStayed.Invoke();
        }
    }

    /// <summary>
    /// Trigger call on OnTriggerExit event
    /// </summary>
    private void TriggerExited()
    {
        if (OnTriggerExited != null)
        {
            OnTriggerExited.Invoke();
        }
    }


    #endregion
}
