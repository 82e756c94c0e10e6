/*
 * Binds a crane mission objective to a CraneDropOffPoint. Activation shows the zone, subscribes
 * MissionComplete to its completion event and sets every listed pickup to Inactive so the zone can
 * count it. Deactivation removes the listener and hides the zone again.
 */
using UnityEngine;

public class CraneObjective : MissionObjective
{

    public CraneDropOffPoint DropOffPoint;
    public PickupObject[] PickupObjects;

    protected override void ObjectiveActive()
    {
        base.ObjectiveActive();
        DropOffPoint.gameObject.SetActive(true);
        DropOffPoint.OnObjectiveCompleted.AddListener(MissionComplete);

        foreach (PickupObject pickup in PickupObjects)
        {
            // Null slots in the PickupObjects array are skipped instead of throwing.
            if (pickup == null) continue;
            pickup.PickupState = PickupObject.StatePickup.Inactive;
        }
    }

    protected void MissionComplete()
    {
        // A completion event that arrives while the objective is not Active is ignored.
        if (ObjectiveState == MissionObjectiveState.Active)
        {
            SetObjectiveState(MissionObjectiveState.Complete);
        }
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();
        DropOffPoint.OnObjectiveCompleted.RemoveListener(MissionComplete);
        DropOffPoint.gameObject.SetActive(false);
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "Lift heavy objects to the marked location";
    }
}
