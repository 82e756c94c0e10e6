/*
 * Receives sand from an ExcavatorTerrainModifier and reports fill progress. When a collider
 * sharing this object's tag enters or leaves the trigger, the modifier is told about this target
 * and the marker turns green or yellow. GiveSand adds to the total, grows the sand mesh, raises
 * the progress event and, once the target is met, the completion event.
 */
using UnityEngine;
using UnityEngine.Events;

public class DumpTarget : MonoBehaviour
{
    [System.Serializable]
    public class FloatEvent : UnityEvent<float> { }

    [Header("Bucket collects a max of 5 for Excavator, 3 for Loader")]
    public float TargetSandAmount = 10.0f;
    /// <summary>
    /// Capped at TargetSandAmount once reached, so every later GiveSand call raises the completion
    /// event again.
    /// </summary>
    private float curSand = 0.0f;

    public UnityEvent OnDumpTargetReached;
    public FloatEvent OnDumpingSand;


    public Transform SandMesh;
    private float startScale = 0.1f;
    private float endScale = 1.2f;

    public MeshRenderer markerMesh;

    private void Start()
    {
        if (SandMesh != null)
        {
            SandMesh.localScale = new Vector3(SandMesh.localScale.x, startScale, SandMesh.localScale.z);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == gameObject.tag)
        {
            var rm = other.GetComponent<ExcavatorTerrainModifier>();
            if (rm != null)
            {
                // Passes false when no sand mesh is assigned.
                rm.ToggleInTruck(SandMesh != null, this);
                SetColor(Color.green);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == gameObject.tag)
        {
            var rm = other.GetComponent<ExcavatorTerrainModifier>();
            if (rm != null)
            {
                rm.ToggleInTruck(false, null);
                SetColor(Color.yellow);
            }
        }
    }

    public void GiveSand(float sand)
    {
        curSand += sand;
        if (SandMesh != null)
        {
            // Height runs linearly from startScale toward endScale, and Clamp01 caps it at 1. With
            // target 10 and 5 collected: 0.1 + 1.1 × 0.5 = 0.65.
            SandMesh.localScale = new Vector3(SandMesh.localScale.x, Mathf.Clamp01(startScale + (endScale - startScale) * (curSand / TargetSandAmount)), SandMesh.localScale.z);
        }
        if (OnDumpingSand != null)
        {
            // The fraction is sent before the cap below, so a delivery that overshoots can report
            // more than 1.
            OnDumpingSand.Invoke(curSand / TargetSandAmount);
        }
        if (curSand >= TargetSandAmount)
        {
            curSand = TargetSandAmount;
            DumpTargetReached();
        }
    }

    private void DumpTargetReached()
    {
        if (OnDumpTargetReached != null)
        {
            OnDumpTargetReached.Invoke();
        }
    }

    private void SetColor(Color c)
    {
        markerMesh.material.SetColor("_Color", c);
        markerMesh.material.SetColor("_Color3", c);
    }
}
