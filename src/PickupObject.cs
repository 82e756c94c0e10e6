/*
 * Provides the base pickup, holding a pickup state and a placement state. The public properties
 * route writes through virtual setters so subclasses such as CranePickupObject can react.
 * Subclasses writing the fields directly bypass those setters.
 */
using UnityEngine;

public class PickupObject : MonoBehaviour
{
    public enum StatePickup { Inactive, Active, Complete };
    public enum StatePlacement { Good, Normal, Bad };

    [SerializeField]
    [Header("Pickup Info")]
    protected StatePickup pickupState;
    /// <summary>
    /// This field is not serialized, so it starts as Good, the first enum member, until something
    /// sets it.
    /// </summary>
    protected StatePlacement placementState;

    public StatePickup PickupState
    {
        get { return pickupState; }
        set { SetpickupState(value); }
    }

    public StatePlacement PlacementState
    {
        get { return placementState; }
        set { SetPlacementState(value); }
    }

    public Rigidbody Rigidbody { get; protected set; }

    protected virtual void SetPlacementState(StatePlacement state)
    {
        placementState = state;
    }

    protected virtual void SetpickupState(StatePickup state)
    {
        pickupState = state;
    }

    protected virtual void Awake()
    {
        // The Rigidbody is cached from this object only. CraneDropOffPoint uses it without a null
        // check when it completes or resets.
        Rigidbody = transform.GetComponent<Rigidbody>();
    }
}
