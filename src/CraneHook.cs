/*
 * Finds a pickup object below the hook with a downward box cast and, on request, attaches it with
 * a locked configurable joint. While nothing is hooked, Update casts each frame and raises
 * OnCraneObjectiveHit only when the detected candidate changes, passing null when the candidate is
 * lost or already complete. objectiveHit holds that candidate. Hook promotes it to
 * currentObjective, builds the joint between the two hook points and switches the object's layer.
 * UnHook reverses these steps, and because Hooked is derived from currentObjective, detection
 * pauses while an object hangs.
 */
using System;
using UnityEngine;

using WelbeVel.DebugExtension;
using WelbeVel.Tools;

public class CraneHook : MonoBehaviour
{
    public Vector3 BoxSize = new Vector3(.5f, 1f, .5f);
	public LayerMask ObjectiveMask = ~0;
    public Rigidbody Rigidbody;
    public SphereCollider SphereCollider;

    public Action<CranePickupObject> OnCraneObjectiveHit;
    public Transform HookLocation;
    public Vector3 BoxCastPosition;
    public bool ShowDebug;
	public SingleUnityLayer HookedMask;
	public SingleUnityLayer UnHookedMask;

    protected CranePickupObject objectiveHit = null;

    public bool Hooked { get { return currentObjective != null; } }
    public CranePickupObject currentObjective { get; protected set; }

    protected virtual void Update()
    {
        if (!Hooked)
        {
            RayCastCraneObjective();
        }

		SphereCollider = GetComponent<SphereCollider>();
    }

    protected void RayCastCraneObjective()
    {
		// The cast starts one collider radius below the point offset by BoxCastPosition, so a
		// radius of 0.5 with a zero offset begins 0.5 below the hook's origin.
		Vector3 startPos = transform.position + BoxCastPosition - new Vector3(0, SphereCollider.radius, 0);

        RaycastHit hit;
        // A flat box with half-extents BoxSize.x and BoxSize.z is swept down BoxSize.y units; the
        // defaults sweep a 0.5 by 0.5 half-extent box down 1 unit.
        if(Physics.BoxCast(startPos, new Vector3(BoxSize.x, 0, BoxSize.z), Vector3.down, out hit, Quaternion.identity, BoxSize.y, ObjectiveMask))
        {
            CranePickupObject hookedObject = hit.transform.GetComponent<CranePickupObject>();
            // An object whose pickup is already Complete counts as no candidate: listeners get
            // null once, and later hits on it stay silent.
            if(hookedObject != null && hookedObject.PickupState == PickupObject.StatePickup.Complete)
            {
                if(objectiveHit != null)
                {
                    OnCraneObjectiveCallBack(null);
                    objectiveHit = null;
                }
            }
            else if(hookedObject == null && objectiveHit != null)
            {
                OnCraneObjectiveCallBack(null);
                objectiveHit = null;
            }
            else if (objectiveHit != hookedObject)
            {
                OnCraneObjectiveCallBack(hookedObject);
                objectiveHit = hookedObject;
            }
        }
        else if (objectiveHit != null)
        {
            OnCraneObjectiveCallBack(null);
            objectiveHit = null;
        }

        if(ShowDebug)
        {
			ExtDebug.DrawBoxCastBox(startPos, new Vector3(BoxSize.x, 0, BoxSize.z), Quaternion.identity, Vector3.down, BoxSize.y, Color.red);
        }

    }

    public void Hook()
    {
        // Without a candidate, or while already hooked, Hook does nothing, so repeated calls never
        // add a second joint.
        if (objectiveHit == null || Hooked)
            return;

        if (objectiveHit.HookLocation == null)
        {
            Debug.LogError("The is no HookLocation attached to the Crane Objective!!!!!");
            return;
        }

        currentObjective = objectiveHit;

        // An existing joint is reused; UnHook destroys it and resets the field to null.
        joint = joint ?? gameObject.AddComponent<ConfigurableJoint>();
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;
        joint.autoConfigureConnectedAnchor = false;
        joint.axis = Vector3.down;
        joint.connectedBody = currentObjective.Rigidbody;
        // Both anchors are given in each body's local space, so the two hook points are held
        // together with all linear motion locked.
        joint.anchor = transform.InverseTransformPoint(HookLocation.position);
        joint.connectedAnchor = currentObjective.transform.InverseTransformPoint(currentObjective.HookLocation.transform.position);

        currentObjective.Hooked();
		currentObjective.SetLayer(HookedMask.LayerIndex);
	}

    /// <summary>
    /// Works with nothing hooked too: it then only clears currentObjective and any leftover joint.
    /// </summary>
    public void UnHook()
    {
        if(currentObjective != null)
        {
            currentObjective.SetLayer(UnHookedMask.LayerIndex);
	        currentObjective.UnHooked();
        }

        currentObjective = null;

        if (joint != null)
        {
            Destroy(joint);
            joint = null;
        }
    }

    /// <summary>
    /// Created by Hook and destroyed by UnHook, so it is null while nothing is hooked.
    /// </summary>
    protected ConfigurableJoint joint;

    /// <summary>
    /// Calls listeners with the new candidate or with null, and is skipped when nothing is
    /// subscribed.
    /// </summary>
    protected void OnCraneObjectiveCallBack(CranePickupObject objective)
    {
        if(OnCraneObjectiveHit != null)
            OnCraneObjectiveHit(objective);
    }


}
