/*
 * Declares Pathfinding callbacks for next-target lookup, node visits, finished paths, scans and
 * scan progress.
 */
using Pathfinding;
using UnityEngine;

public delegate Vector3[] GetNextTargetDelegate(Path p, Vector3 currentPosition);

public delegate void NodeDelegate(GraphNode node);

public delegate void OnPathDelegate(Path p);

public delegate void OnScanDelegate(AstarPath script);

public delegate void OnScanStatus(Progress progress);
