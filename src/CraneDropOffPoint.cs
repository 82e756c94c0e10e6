/*
 * Implements a trigger zone that counts tagged PickupObjects resting inside it and completes once
 * enough are present. OnTriggerEnter marks a pickup Good and OnTriggerExit marks it Bad and stops
 * tracking it. OnTriggerStay adds a pickup only while its state is Inactive, so a crane load still
 * on the hook is not counted until it is released. When the tracked count reaches totalObjects,
 * CompleteObjective runs once, and PickupsReset undoes its effects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider))]
public class CraneDropOffPoint : MonoBehaviour
{
    public UnityEvent OnObjectiveCompleted;
    public Transform AttachTransform;
    /// <summary>
    /// This is the number of distinct pickups needed. With 0 or less, the first AddObjective call
    /// completes the zone at once.
    /// </summary>
    public int totalObjects = 1;
    public List<string> Tags = new List<string>();

    protected List<PickupObject> PickupObjects = new List<PickupObject>();
    /// <summary>
    /// Guards CompleteObjective so the event and the reparenting run only once until PickupsReset
    /// clears the flag.
    /// </summary>
    protected bool complete;

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "icon_fork.png", true);
    }

    public void AddObjective(PickupObject pickupObject)
    {
        // OnTriggerStay calls this on every physics step. The Contains check keeps the list to one
        // entry per pickup, so the count means distinct objects.
        if (!PickupObjects.Contains(pickupObject))
            PickupObjects.Add(pickupObject);

        // The check uses >= so the target is reached exactly. For example, with totalObjects 2,
        // the first pickup gives a count of 1 and nothing happens, and the second distinct pickup
        // gives 2 and completes the zone.
        if (PickupObjects.Count >= totalObjects)
            CompleteObjective();
    }

    protected void CompleteObjective()
    {
        if (complete)
            return;

        if (OnObjectiveCompleted != null)
        {
            OnObjectiveCompleted.Invoke();
        }

        // Marking each pickup Complete also stops OnTriggerStay from adding it again, because that
        // handler only accepts Inactive pickups.
        foreach (PickupObject pickupObject in PickupObjects)
        {
            pickupObject.PickupState = PickupObject.StatePickup.Complete;
            if (AttachTransform != null)
            {
                // The body is made kinematic before it is parented, so physics no longer moves it
                // and it follows AttachTransform.
                pickupObject.Rigidbody.isKinematic = true;
                pickupObject.transform.parent = AttachTransform;
            }
        }

        // Deactivating the zone stops all further trigger callbacks.
        // CraneObjective.ObjectiveActive is what turns it back on.
        gameObject.SetActive(false);
        complete = true;
    }

    public void RemoveObjective(PickupObject pickupObject)
    {
        PickupObjects.Remove(pickupObject);
    }

    public bool TagSupported(string name)
    {
        // A null Tags list and an empty one both reject every tag.
        if (Tags == null)
            return false;

        return Tags.Contains(name);
    }


    /// <summary>
    /// Sets every tracked pickup Inactive, detaches it and restores its physics, then empties the
    /// list so the zone can complete again.
    /// </summary>
    public virtual void PickupsReset()
    {
        // The zone's own active state is left as it is. Only the pickups and the counters are
        // restored.
        foreach (PickupObject pickupObject in PickupObjects)
        {
            pickupObject.PickupState = PickupObject.StatePickup.Inactive;
            pickupObject.Rigidbody.isKinematic = false;
            pickupObject.transform.parent = null;
        }

        PickupObjects.Clear();
        complete = false;
    }

    protected void OnTriggerEnter(Collider collisionInfo)
    {
        if (TagSupported(collisionInfo.tag))
        {
            // GetComponentInParent lets a tagged child collider stand for the PickupObject on its
            // parent.
            PickupObject pickupObject = collisionInfo.gameObject.GetComponentInParent<PickupObject>();
            if (pickupObject != null)
            {
                pickupObject.PlacementState = PickupObject.StatePlacement.Good;
            }
        }
    }

    protected void OnTriggerExit(Collider collisionInfo)
    {
        if (TagSupported(collisionInfo.tag))
        {
            PickupObject pickupObject = collisionInfo.gameObject.GetComponentInParent<PickupObject>();
            if (pickupObject != null)
            {
                pickupObject.PlacementState = PickupObject.StatePlacement.Bad;
                // Leaving the zone lowers the count again. A pickup lifted out before completion
                // no longer counts toward totalObjects.
                RemoveObjective(pickupObject);
            }
        }
    }

    protected void OnTriggerStay(Collider collisionInfo)
    {
        if (TagSupported(collisionInfo.tag))
        {
            PickupObject pickupObject = collisionInfo.gameObject.GetComponentInParent<PickupObject>();
            if (pickupObject != null)
            {
                // Active pickups, for example a CranePickupObject while hooked, are skipped here.
                // Complete ones are skipped as well.
                if (pickupObject.PickupState == PickupObject.StatePickup.Inactive)
                {
                    AddObjective(pickupObject);
                }
            }
        }
    }
}
