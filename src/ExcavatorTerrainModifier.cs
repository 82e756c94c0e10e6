/*
 * Lets a bucket collect sand while it is closed and release it while it is open, on top of the
 * base terrain digger. FixedUpdate reads the parent's local X rotation to switch between open and
 * closed, and each switch recomputes subtractFactor and HasHeightRequirement. The base class
 * reports each cell edit through OnTerrainModified, which keeps sandAmount between 0 and maxSand
 * and updates the sand mesh and the overflow effect. ToggleInTruck sets a target which, while the
 * bucket is open, takes the sand instead of the terrain.
 */
using UnityEngine;

public class ExcavatorTerrainModifier : TerrainModifier
{
    [System.Serializable]
    public enum BucketType
    {
        Excavator, Loader, 
    }
    public BucketType myBucketType = BucketType.Excavator;

    [SerializeField]
    private BucketState bs = BucketState.BucketOpen;

    /// <summary>
    /// Every assignment runs OnBucketStateChanged, even when the value is unchanged. FixedUpdate
    /// only assigns on a transition, so the handler runs once per switch.
    /// </summary>
    private BucketState bucketState
    {
        get
        {
            return bs;
        }
        set
        {
            bs = value;
            OnBucketStateChanged();
        }
    }

    private enum BucketState
    {
        BucketClosed, BucketOpen, CollectingSand, Full, Empty
    }

    public float maxSand = 5f;

    public ParticleSystem DumpEffect;
    public GameObject OverflowEffect;

    public Transform SandMesh;

    private bool InTruck;
    private float sandAmount;

    private DumpTarget curTarget;

    private void OnBucketStateChanged()
    {
        // While disabled, a state change leaves subtractFactor at its last value, which may be the
        // one Start set.
        if (!_isEnabled)
        {
            return;
        }

        if (bucketState == BucketState.BucketOpen)
        {
            if (sandAmount > 0f)
            {
                if (!InTruck)
                {
                    // A negative factor makes the base class's subtractHeight negative. The
                    // heights rise, and OnTerrainModified lowers sandAmount by the same amounts,
                    // so sand goes back onto the terrain.
                    subtractFactor = -terrainSubtractFactor;
                }
                else
                {
                    // In a truck the sand goes to the target in FixedUpdate, not to the terrain.
                    subtractFactor = 0f;
                }
                
                if (DumpEffect != null)
                {
                    DumpEffect.Play();
                }
            }
            else
            {
                subtractFactor = 0f;

                if(SandMesh != null)
                {
                    if (SandMesh.gameObject.activeSelf)
                    {
                        SandMesh.gameObject.SetActive(false);
                    }
                }
            }

            HasHeightRequirement = false;
        }
        else if (bucketState == BucketState.BucketClosed)
        {
            // At exactly maxSand this still turns digging on. The next OnTerrainModified call
            // clamps sandAmount and sets the factor back to zero.
            if (sandAmount <= maxSand)
            {
                subtractFactor = terrainSubtractFactor;
                HasHeightRequirement = true;
            }
            else
            {
                subtractFactor = 0f;
                HasHeightRequirement = false;
            }
            
            if (DumpEffect != null)
            {
                DumpEffect.Stop();
            }
        }
    }

    public void OnBucketOpen()
    {
        bucketState = BucketState.BucketOpen;
    }

    public void OnBucketClose()
    {
        bucketState = BucketState.BucketClosed;
    }
    
    /// <summary>
    /// The flag and the target are set together. A null target stops the FixedUpdate transfer even
    /// when state is true.
    /// </summary>
    public void ToggleInTruck(bool state, DumpTarget target = null)
    {
        InTruck = state;
        curTarget = target;
    }

    protected override void OnTerrainModified(float amount)
    {
        sandAmount += amount;
        // With maxSand 5, sandAmount 4.9 and amount 0.3, the sum 5.2 is clamped to 5, and a closed
        // bucket stops digging.
        if (sandAmount >= (maxSand))
        {
            sandAmount = (maxSand);
            if (bucketState == BucketState.BucketClosed)
            {
                subtractFactor = 0f;
                HasHeightRequirement = false;
            }
        }
        else if (sandAmount < 0f)
        {
            sandAmount = 0f;

            // The open bucket ran dry while dumping onto the terrain, so dumping stops.
            if (bucketState == BucketState.BucketOpen)
            {
                subtractFactor = 0f;
                HasHeightRequirement = false;

                if (DumpEffect != null)
                {
                    DumpEffect.Stop();
                }
            }
        }
    
        if (SandMesh != null)
        {
            // The depth scales with the fill fraction: 2.5 of 5 gives a Z scale of 0.5. The mesh
            // is hidden only at exactly zero.
            SandMesh.gameObject.SetActive(sandAmount != 0f);
            SandMesh.localScale = new Vector3(SandMesh.localScale.x, SandMesh.localScale.y, sandAmount / maxSand);
        }

        if(OverflowEffect != null)
        {
            // The effect shows from half capacity upward, for example at 2.5 or more when maxSand
            // is 5.
            OverflowEffect.SetActive(sandAmount >= maxSand / 2);
        }
    }

    private void FixedUpdate()
    {
        if (myBucketType == BucketType.Excavator)
        {
            if (bucketState != BucketState.BucketClosed)
            {
                // localEulerAngles are in the range 0 to 360. For an excavator, an angle below 180
                // closes the bucket and an angle above 180 opens it.
                if ((transform.parent.localEulerAngles.x < 180f))
                {
                    OnBucketClose();
                }
            }
            else if (bucketState == BucketState.BucketClosed)
            {
                if ((transform.parent.localEulerAngles.x > 180f))
                {
                    OnBucketOpen();
                }
            }
        }
        else if(myBucketType == BucketType.Loader)
        {
           if (bucketState != BucketState.BucketClosed)
            {
                // A loader bucket stays open only while the angle lies within 50 to 90 inclusive.
                if ((transform.parent.localEulerAngles.x < 50 || transform.parent.localEulerAngles.x > 90))
                {
                    OnBucketClose();
                }
            }
            else if (bucketState == BucketState.BucketClosed)
            {
                if ((transform.parent.localEulerAngles.x >= 50 && transform.parent.localEulerAngles.x <= 90))
                {
                    OnBucketOpen();
                }
            }
        }

        if (bucketState == BucketState.BucketOpen)
        {
            if (sandAmount > 0 && curTarget != null)//Depositing truck sand
            {
                // A fixed 0.2 is taken on each physics step, not scaled by time.
                float sandVomitResult = .2f;
                sandAmount -= sandVomitResult;
                if (sandAmount <= 0)
                {
                    sandAmount = 0f;

                    if (DumpEffect != null)
                    {
                        DumpEffect.Stop();
                    }

                    if (SandMesh != null)
                    {
                        SandMesh.gameObject.SetActive(false);
                    }
                }
                curTarget.GiveSand(sandVomitResult);

                if (OverflowEffect != null)
                {
                    OverflowEffect.SetActive(sandAmount >= maxSand / 2);
                }
            }
        }
    }

}
