/*
 * Declares a callback that receives a Pathfinding navigation graph.
 */
using Pathfinding;

public delegate void OnGraphDelegate(NavGraph graph);
