/*
 * Contract for reading, setting and flipping an enabled flag.
 */
using UnityEngine;

public interface IBehaviourState
{
    bool IsEnabled();

    void SetEnabledState(bool isEnabled);

    void ToggleEnabledState();
}
