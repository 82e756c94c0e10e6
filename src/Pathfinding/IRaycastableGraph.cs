/*
 * Line-of-sight checks between two world points on a graph, as four Linecast overloads that add,
 * in turn, a starting node hint, hit details and a list that collects the nodes passed.
 */
namespace Pathfinding
{
	/// <summary>
	/// Interface for graphs that support raycasts.
	/// </summary>
	public interface IRaycastableGraph
	{
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end);
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, GraphNode hint);
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, GraphNode hint, out GraphHitInfo hit);
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, GraphNode hint, out GraphHitInfo hit, System.Collections.Generic.List<GraphNode> trace);
	}
}
