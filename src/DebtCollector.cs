/*
 * Sends its own GameObject back to the assigned spawner's pool when Collect is called. It does
 * nothing when no spawner is set.
 */
using UnityEngine;

public class DebtCollector : MonoBehaviour
{
    [HideInInspector]
    public CarSplineSpawner spawner;

    public void Collect()
    {
        if (spawner != null)
        {
            spawner.PoolObject(gameObject);
        }
    }
}
