/*
 * Makes a crane-liftable pickup with sounds, a coloured marker and an impact penalty. Placement
 * state sets the marker colour: Bad gives WrongPlaced, Normal gives NormalPlaced and Good gives
 * WellPlaced. Pickup state shows the marker, except that Complete hides it. Hooked and UnHooked
 * play a sound and write the pickup state field directly, so the marker-visibility switch in
 * SetpickupState does not run for them. Collisions play a hit sound above HitMagnitude. While the
 * object is hooked, a collision with something in LayerMask above MaxMagnitude reports a star
 * failure.
 */
using UnityEngine;
using UnityEngine.Events;

public class CranePickupObject : PickupObject
{
    [Header("Crane info")]
    public float CraneRopeOffset;
    public Transform HookLocation;
    public LayerMask LayerMask;
    [Header("Audio")]
    public AudioSource audioSource;
    public AudioClip HookedSound;
    public AudioClip UnHookedSound;
    public AudioClip HitSound;

    [Header("Marker")]
    public MeshRenderer markerMesh;
    public UnityEvent OnStarFailed;

    [Header("GamePlay")]
    public float MaxMagnitude = 15f;
    public float HitMagnitude = 5f;

    public Color WellPlaced = Color.green;
    public Color NormalPlaced = Color.yellow;
    public Color WrongPlaced = Color.red;

    public void SetMarkerColor(Color c)
    {
        if (markerMesh == null)
            return;

        // Reading .material gives this renderer its own material instance. The colour is written
        // to both the "_Color" and "_Color3" shader properties.
        markerMesh.material.SetColor("_Color", c);
        markerMesh.material.SetColor("_Color3", c);
    }
    

    protected override void SetPlacementState(StatePlacement state)
    {
        base.SetPlacementState(state);
        switch(state)
        {
            case StatePlacement.Bad:
                SetMarkerColor(WrongPlaced);
                break;
            case StatePlacement.Normal:
                SetMarkerColor(NormalPlaced);
                break;
            case StatePlacement.Good:
                SetMarkerColor(WellPlaced);
                break;
        }
    }

    protected override void SetpickupState(StatePickup state)
    {
        base.SetpickupState(state);

        switch (state)
        {
            case StatePickup.Active:
                if (markerMesh != null)
                    markerMesh.gameObject.SetActive(true);
                break;
            case StatePickup.Complete:
                if (markerMesh != null)
                    markerMesh.gameObject.SetActive(false);
                break;
            case StatePickup.Inactive:
                if (markerMesh != null)
                    markerMesh.gameObject.SetActive(true);
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        
        if (audioSource != null)
        {
            audioSource.loop = false;
        }
        // Only the colour is set here. The placementState field keeps its default, which is the
        // first enum member, Good.
        SetMarkerColor(WrongPlaced);
    }

    bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
        // Shifting 1 by the layer number gives that layer's bit in the mask. For example, layer 8
        // gives 256, which matches when the mask has that bit set.
        var objMask = 1 << obj.layer;
        if ((layerMask.value & objMask) > 0)
            return true;
        else
            return false;
    }

	protected void OnCollisionEnter(Collision collision)
	{
        if (audioSource != null)
        {
            // Comparing squared magnitudes avoids a square root. With HitMagnitude 5, an impact at
            // speed 6 gives 36, which is more than 25, so the sound plays.
            if (collision.relativeVelocity.sqrMagnitude > HitMagnitude*HitMagnitude)
            {
                audioSource.PlayOneShot(HitSound, 1f);
            }
        }

        // The star-failure check applies only while the object is Active, which Hooked sets.
        if (pickupState == StatePickup.Active)
        {
            if (collision.relativeVelocity.sqrMagnitude > MaxMagnitude*MaxMagnitude)
            {
                if(IsInLayerMask(collision.gameObject, LayerMask))
                    GetComponent<StarRewardBinder>().StarFailedNonBoolGate(2);
            }
        }
    }

    public void SetLayer(int index)
    {
        gameObject.layer = index;
        // GetComponentsInChildren includes this object itself and, by default, only active
        // children. Colliders under inactive children keep their old layer.
        var childColliders = transform.GetComponentsInChildren<Collider>();
        foreach (var coll in childColliders)
        {
            coll.gameObject.layer = index;
        }
    }

    public virtual void Hooked()
    {
        if (audioSource != null)
        {
            audioSource.PlayOneShot(HookedSound, 1f);
        }
	    // The backing field is written here, not the property, so the marker-visibility handling
	    // in SetpickupState is bypassed.
	    pickupState = StatePickup.Active;
	}

    public virtual void UnHooked()
    {
        if (audioSource != null)
        {
            audioSource.PlayOneShot(UnHookedSound, 1f);
        }
        // Going back to Inactive is what lets CraneDropOffPoint's OnTriggerStay count this object.
        pickupState = StatePickup.Inactive;
    }

    protected virtual void OnDrawGizmos()
    {
        // Without a HookLocation, the icon is drawn one unit above the object's position.
        Vector3 hookPos = HookLocation != null ? HookLocation.position : new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);

        Gizmos.DrawIcon(hookPos, "icon_hook.png", true);
    }
}
