/*
 * Implements an excavation objective that tracks no progress of its own. It completes only when
 * Complete is called from outside, for example by a UnityEvent.
 */
using UnityEngine;

public class LoaderObjective : MissionObjective {

    /// <summary>
    /// OnDrawGizmos - visual aid for level design
    /// </summary>
    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), "icon_excavator.png", true);
    }

    public void Complete()
    {
        SetToComplete();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "Excavate the area";
    }
}
