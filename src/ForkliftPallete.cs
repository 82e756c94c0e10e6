/*
 * Tracks a forklift pallet's contact with its drop-off zone, with the fork and with stacked
 * pallets of the same type, and shows that state through the marker colour. Trigger callbacks set
 * collisionDropoff and collisionFork, keep connectedPalletes up to date and raise UnityEvents
 * tagged with ID. Every frame, Update first derives connectedColor from the stacked pallets' flags
 * and then picks its own colour, where the drop-off beats the fork and the fork beats the stack
 * colour. Start must run before any trigger, because it sets the tag, measures halfHeight and
 * creates the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ForkliftPallete : MonoBehaviour
{
    [System.Serializable]
    public class OnPalletePlacedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteRemovedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteConnectedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteDisconnectedEvent : UnityEvent<int> { }

    [Space(15)]
    public OnPalletePlacedEvent PalletePlaced;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteRemoved;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteConnected;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteDisconnected;

    public int ID;


    public MeshRenderer markerMesh;
    public BoxCollider boundsCollider;
    [HideInInspector]
    public PalleteTypes palleteTag;
    [HideInInspector]
    public PalleteDropoff dropoffTag;

    [HideInInspector]
    public List<ForkliftPallete> connectedPalletes;
    [HideInInspector]
    public bool collisionDropoff;
    [HideInInspector]
    public bool collisionFork;
    /// <summary>
    /// This is the half-height of the bounds collider. A pallet is counted as stacked only when its
    /// centre is more than this far above or below this one.
    /// </summary>
    [HideInInspector]
    public float halfHeight;

    /// <summary>
    /// Update recomputes this on every frame from the connected pallets. The white default is seen
    /// only before the first Update.
    /// </summary>
    [HideInInspector]
    public Color connectedColor = Color.white;

	void Start () {
        gameObject.tag = palleteTag.ToString();

        // Bounds must be read while the collider is still active. Once its GameObject is turned
        // off, Unity reports empty bounds.
        halfHeight = boundsCollider.bounds.extents.y;
        boundsCollider.gameObject.SetActive(false);

        connectedPalletes = new List<ForkliftPallete>();
	}

    private void Update()
    {
        SetPalleteColliders();

        if (collisionDropoff)
        {
            // Resting on the drop-off always shows green, whatever the fork or stack state.
            SetColor(Color.green);
        }
        else if (collisionFork)
        {
            // On the fork the marker is yellow. It turns green if a stacked pallet is already on
            // the drop-off.
            if (connectedColor != Color.green)
            {
                SetColor(Color.yellow);
            }
            else
            {
                SetColor(Color.green);
            }
        }
        else
        {
            SetColor(connectedColor);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Pallet - OnTriggerEnter col : " + col.tag + " dropoffTag : " + dropoffTag.ToString());
        // The colliding object's tag is compared with the name of the dropoffTag enum value.
        if (col.tag == dropoffTag.ToString())
        {
            Debug.Log("Pallet - OnTriggerEnter tags are correct : ");
            collisionDropoff = true;
            // A placement while still on the fork is not reported here. It is reported when the
            // fork leaves, in OnTriggerExit.
            if (!collisionFork)
            {
                if (PalletePlaced != null)
                {
                    Debug.Log("Pallet - OnTriggerEnter - PalletPlaced");
                    PalletePlaced.Invoke(ID);
                }
            }
        }
        else if (col.tag == "PalleteFork")
        {
            collisionFork = true;
        }
        else if (col.tag == gameObject.tag)
        {
            // For example, with halfHeight 0.5, a same-type pallet 0.7 above counts as connected.
            // One beside this pallet at the same height gives 0 and is ignored.
            if (Mathf.Abs(col.transform.position.y - transform.position.y) > halfHeight)
            {
                connectedPalletes.Add(col.GetComponent<ForkliftPallete>());
                Debug.Log("Pallet - OnTriggerEnter - PalletConnected");

                if (PalleteConnected != null)
                {
                    PalleteConnected.Invoke(ID);
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {

        // PalleteRemoved fires on every exit from the drop-off. This includes the case where the
        // pallet entered while on the fork and no PalletePlaced was raised.
        if (col.tag == dropoffTag.ToString())
        {
            collisionDropoff = false;

            if (PalleteRemoved != null)
            {
                Debug.Log("Pallet - OnTriggerExit - palletRemoved");
                PalleteRemoved.Invoke(ID);
            }
        }
        else if (col.tag == "PalleteFork")
        {
            collisionFork = false;
            // The fork pulling out while the pallet sits on the drop-off counts as a placement.
            if (collisionDropoff)
            {
                if (PalletePlaced != null)
                {
                    PalletePlaced.Invoke(ID);
                }
            }
        }
        else if (col.tag == gameObject.tag)
        {
            ForkliftPallete pallete = col.GetComponent<ForkliftPallete>();
            // The loop removes only the first match found from the end and then returns, so each
            // exit drops one list entry and raises one disconnect.
            for (int i = connectedPalletes.Count - 1; i >= 0; --i)
            {
                if (pallete == connectedPalletes[i])
                {
                    connectedPalletes.RemoveAt(i);
                    Debug.Log("Pallet - OnTriggerExit - PalletDisconnected");

                    if (PalleteDisconnected != null)
                    {
                        PalleteDisconnected.Invoke(ID);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Any connected pallet on the drop-off gives green. Otherwise any on the fork gives yellow.
    /// Otherwise, including when nothing is stacked, the result is red.
    /// </summary>
    void SetPalleteColliders() //updates pallete collider colors
    {
        bool dropColider = false;
        bool forkCollider = false;
        for (int i = 0; i < connectedPalletes.Count; ++i) //sets up colors for connected palletes
        {
            if (connectedPalletes[i].collisionDropoff)
            {
                dropColider = true; 
            }
            if (connectedPalletes[i].collisionFork)
            {
                forkCollider = true;
            }
        }

        if (dropColider)
        {
            connectedColor = Color.green;
        }
        else if (forkCollider)
        {
            connectedColor = Color.yellow;
        }
        else
        {
            connectedColor = Color.red;
        }
    }

    void SetColor(Color c)
    {
        markerMesh.material.SetColor("_Color", c);
        markerMesh.material.SetColor("_Color3", c);
    }
}
