/*
 * Spawns cars onto a spline at a start point while the player stands within a distance band.
 * OnTriggerStay and OnTriggerExit set Running from colliders tagged RadiusCollider. Update counts
 * time against SpawnInterval and spawns a car once it is exceeded. It first reuses a deactivated
 * car from the pool, and only when none is available does it instantiate a new one, up to
 * MaxSpawn. Each new car gets a DebtCollector that points back here, so Collect pushes the car
 * back into the pool through PoolObject.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarSplineSpawner : MonoBehaviour
{
 

    public bool Running;

    public CurvySpline Spline;

    public GameObject Car;

    public Transform StartPoint;

    public Transform SpawnRoot;

    /// <summary>
    /// Counts instantiated cars, and only while MaxSpawn is positive. Cars reused from the pool
    /// never raise it.
    /// </summary>
    private int spawnCount = 0;

    /// <summary>
    /// Seconds gathered since the last spawn attempt while Running.
    /// </summary>
    private float delta = 0;

    private GameObject player;

    /// <summary>
    /// Created lazily by PoolObject. It holds inactive cars that already have their spline and
    /// collector set up.
    /// </summary>
    private Stack<GameObject> pool;

    [System.Serializable]
    public class RandomIntervalHandler
    {
        public bool IsEnabled;
        public bool RecalculateEachSpawn;

        public float MinInterval;
        public float MaxInterval;

        /// <summary>
        /// Returned as-is on the first call, so its inspector value becomes the first interval.
        /// </summary>
        public float LastUsedInterval;

        public float GetInterval()
        {
            return Random.Range(MinInterval, MaxInterval);
        }
    }

    public bool IgnoreY = true;


    /// <summary>
    /// Zero or less means no cap on instantiation.
    /// </summary>
    public int MaxSpawn = -1;

    /// <summary>
    /// When false and the cap is reached, Update returns at once. When true, pooled cars keep being
    /// reused after the cap.
    /// </summary>
    public bool ContinueWithPool = true;

    public float SpawnInterval = 3f;

    public RandomIntervalHandler RandomInterval = new RandomIntervalHandler();

    public float MaxDistanceActivation = 200;

    public float MinDistanceActivation = 100;


    private void Start()
    {
        SpawnInterval = GetInterval(true);
        // With an interval of 3, delta starts at 2.9, so the first spawn comes after another 0.1 s
        // of running time.
        delta = SpawnInterval - 0.1f; // spawn first car immediately
    }

    public void PoolObject(GameObject gameObject)
    {
        if (pool == null)
        {
            pool = new Stack<GameObject>();
        }

        gameObject.SetActive(false);
        pool.Push(gameObject);
    }

    private void OnTriggerStay(Collider c)
    {
        if (c.gameObject.tag == "RadiusCollider")
        {
            if (player == null)
            {
                player = GameObject.FindGameObjectWithTag("Player");
            }
            Vector3 end = player.transform.position - transform.position;

            if (IgnoreY)
            {
                end.y = 0;
            }

            // Compares squared lengths. With Min 100 and Max 200, a player 150 units away gives
            // 22500, which lies between 10000 and 40000, so Running is true.
            if (end.sqrMagnitude > MinDistanceActivation * MinDistanceActivation && end.sqrMagnitude < MaxDistanceActivation * MaxDistanceActivation)
            {
                Running = true;
            } else
            {
                Running = false;
            }
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "RadiusCollider")
        {
            Running = false;
        }
    }

    void Update()
    {
        // Stops everything when there is no spline, when the cap is reached with pooling turned
        // off, or when the player is outside the band.
        if (Spline == null || ((spawnCount >= MaxSpawn && MaxSpawn > 0 && ContinueWithPool == false) || Running == false)) return;

        delta += Time.deltaTime;
        if (delta > SpawnInterval)
        {
            delta = 0;

            SpawnInterval = GetInterval(false);

            GameObject go = null;
            SplineController spline = null;

            // Pooled cars come first, and they keep the wiring they received when they were
            // created.
            if (pool != null && pool.Count > 0)
            {
                go =pool.Pop();

                go.SetActive(true);
            }
            else if (MaxSpawn <= 0 || spawnCount < MaxSpawn)
            {
                if (MaxSpawn > 0)
                {
                    spawnCount++;
                }

                go = Instantiate(Car);
                spline = go.GetComponent<SplineController>();
                spline.Spline = Spline;

                DebtCollector dc = go.GetComponent<DebtCollector>();
                if (dc == null)
                {
                    dc = go.AddComponent<DebtCollector>();
                }

                go.GetComponent<DebtCollector>().spawner = this;

                // Only open splines have an end. Reaching it hands the car to its collector, which
                // pools it.
                if (spline != null && !spline.Spline.Closed)
                {
                    spline.OnEndReached.AddListener((e) =>
                    {
                        if (dc != null)
                        {
                            dc.Collect();
                        }
                    });
                }
            } 

            if (go != null)
            {
                if (SpawnRoot != null)
                {
                    go.transform.SetParent(SpawnRoot);
                }

                go.transform.position = StartPoint.position;

                if (spline == null)
                {
                    spline = go.GetComponent<SplineController>();
                }

                if (!spline.IsInitialized)
                {
                    spline.Prepare();
                }

                // Scales the nearest point's parameter by the spline length. For example, 0.25 on
                // a 400-unit spline gives 100, and this value becomes both the current and the
                // initial position.
                spline.Position = spline.InitialPosition = spline.Spline.GetNearestPointTF(StartPoint.position) * spline.Spline.Length;

            } else
            {
                // Nothing could be spawned, so a large delta makes the next Running frame try
                // again at once instead of waiting a full interval.
                delta = 9999;
            }
        }
    }

    /// <summary>
    /// When random intervals are off, this returns the current SpawnInterval unchanged. When they
    /// are on, the first call returns LastUsedInterval, and later calls draw a new value between
    /// Min and Max only if RecalculateEachSpawn is set.
    /// </summary>
    private float GetInterval(bool firstTime)
    {
        if (RandomInterval != null && RandomInterval.IsEnabled)
        {
            if (!firstTime && RandomInterval.RecalculateEachSpawn)
            {
                RandomInterval.LastUsedInterval = RandomInterval.GetInterval();
            }

            return RandomInterval.LastUsedInterval;
        }

        return SpawnInterval;
    }

    private void OnDrawGizmos()
    {   
        Gizmos.DrawIcon(transform.position + new Vector3(0, 1, 0), "CarSpawn.png");

        if (StartPoint != null)
        {
            Gizmos.DrawIcon(StartPoint.position + new Vector3(0, 1, 0), "CarSpawnNode.png");
            
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(transform.position + new Vector3(0, 1, 0), StartPoint.position + new Vector3(0, 1, 0));
        }
        Gizmos.color = Color.grey;
        Gizmos.DrawCube(transform.position, Vector3.one);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, Vector3.one);

        // Draws a line toward the player whose length is the width of the activation band, Max
        // minus Min.
        if (player != null)
        {
            Vector3 end = player.transform.position - transform.position;
            end.Normalize();
            end *= (MaxDistanceActivation - MinDistanceActivation);

            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position, transform.position + end);
        }
    }  
}
