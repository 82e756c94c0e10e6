using UnityEngine;
using Pathfinding.Serialization;

namespace Pathfinding {
	/// <summary>
	/// Number of neighbours for a single grid node.
	/// </summary>
	public enum NumNeighbours {
		Four,
		Eight,
		/// <summary>
		/// Declared after Eight, so Six has underlying value 2; ordering by value does not follow
		/// neighbour count.
		/// </summary>
		Six,
	}

	/// <summary>
	/// Underlying values follow declaration order from zero, so reordering members changes any
	/// value kept as an integer.
	/// </summary>
	public enum ColliderType {
		Sphere,
		Capsule,
		Ray,
	}
	public enum HeuristicOptimizationMode {
		/// <summary>
		/// None is zero, so a default-initialized field means no heuristic optimization.
		/// </summary>
		None,

		/// <summary>Heuristic optimization by randomly selecting a number of nodes to use as heuristic anchors</summary>
		Random,

		/// <summary>
		/// Heuristic optimization by spreading out nodes and using them as heuristic anchors.
		/// </summary>
		RandomSpreadOut,

		/// <summary>
		/// Heuristic optimization by specifying a transform to use as an anchor.
		/// </summary>
		Custom,
	}

	/// <summary>Way to check for walls for the ray/raycast collision mode</summary>
	public enum RayDirection {
		/// <summary>Casts a ray from above, downwards</summary>
		Up,

		/// <summary>Casts a ray from below, upwards</summary>
		Down,

		/// <summary>Casts a ray in both directions (i.e first down and then up) and checks for obstructions</summary>
		Both
	}
}
