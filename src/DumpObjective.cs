/*
 * Runs a timed dump objective. DumpingStart and DumpingEnd switch a flag on and off. While the
 * flag is on, Update adds elapsed seconds, reports the fraction done through DumpProgress and
 * fires DumpComplete once when totalDumpTimeSeconds is reached. The objective itself completes
 * only when DumpingEnd is called after that point. Activation switches the vehicle control type to
 * Opperatable before the base activation runs.
 */
using UnityEngine;
using UnityEngine.Events;

public class DumpObjective : MissionObjective
{
    [System.Serializable]
    public class OnChangeControlTypeEvent : UnityEvent<VehicleControlType>{ }

    [System.Serializable]
    public class OnDumpProgressEvent : UnityEvent<float> { }

    [System.Serializable]
    public class OnDumpCompleteEvent : UnityEvent { }

    [SerializeField]
    public OnChangeControlTypeEvent SetControlTypeEvent;

    [Space(15)]
    public OnDumpProgressEvent DumpProgress;

    [Space(15)]
    public OnDumpCompleteEvent DumpComplete;

    private bool dumping, dumpingComplete;
    public float totalDumpTimeSeconds = 4f;

    /// <summary>
    /// This is measured in seconds, not as a fraction. Stopping and restarting the dump keeps the
    /// time already built up.
    /// </summary>
    public float currentDumpProgress;

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), "icon_dump.png", true);
    }

    private void Update()
    {
        if (dumping)
        {
            currentDumpProgress += Time.deltaTime;
            // The clamp keeps the reported fraction at 1 or below. For example, with a total of 4,
            // a value of 3.98 plus a frame of 0.05 gives 4.03, which is clamped to 4 and reported
            // as 1.
            currentDumpProgress = Mathf.Min(currentDumpProgress, totalDumpTimeSeconds);

            if (DumpProgress != null)
            {
                // For example, after 2 seconds out of 4, listeners receive 0.5.
                DumpProgress.Invoke(currentDumpProgress/ totalDumpTimeSeconds);
            }

            // The dumpingComplete flag makes DumpComplete fire only once, even though Update keeps
            // running while dumping stays on.
            if (currentDumpProgress >= totalDumpTimeSeconds && !dumpingComplete)
            {
                if (DumpComplete != null)
                {
                    DumpComplete.Invoke();
                }

                dumpingComplete = true;
            }
        }
    }

    public void DumpingStart()
    {
        dumping = true;
    }

    public void DumpingEnd()
    {
        dumping = false;

        // Stopping early only pauses the timer. The objective completes only if the full time was
        // reached before DumpingEnd.
        if (dumpingComplete)
        {
            SetToComplete();
        }
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();
    }

    protected override void ObjectiveActive()
    {
        if (SetControlTypeEvent != null)
        {
            SetControlTypeEvent.Invoke(VehicleControlType.Opperatable);
        }

        base.ObjectiveActive();

        // Only the timer is reset here. The dumping and dumpingComplete flags are left as they
        // were.
        currentDumpProgress = 0f;
    }

    protected override void ObjectiveComplete()
    {
        base.ObjectiveComplete();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "Dump sand at the location";
    }
}
