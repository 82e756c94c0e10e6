/*
 * Callback types for visiting graph nodes, and a navmesh interface that enumerates its nodes.
 */
using Pathfinding.Util;

namespace Pathfinding {
	public delegate void GraphNodeDelegate(GraphNode node);

	public delegate bool GraphNodeDelegateCancelable(GraphNode node);

	public interface INavmesh
	{
		void GetNodes(GraphNodeDelegateCancelable del);
	}
}
