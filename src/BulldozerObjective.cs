using UnityEngine;

/// <summary>
/// The bulldozer objective is a manual objective. It is set to complete when the bulldozer pushes enough sand onto the target.
/// </summary>
public class BulldozerObjective : MissionObjective
{

    protected virtual void OnDrawGizmos()
    {
        // Unity looks up the icon file in the Gizmos folder.
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), "icon_bulldozer.png", true);
    }

    /// <summary>
    /// Public so an inspector event, such as FlattenTarget.OnDumpTargetReached, can complete the
    /// objective.
    /// </summary>
    public void Complete()
    {
        SetToComplete();
    }


    protected override void SetDescription()
    {
        _objectiveDescription = "Flatten the marked area with the bulldozer";
    }

}
