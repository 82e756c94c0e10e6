namespace Pathfinding
{
	/// <summary>
	/// Interface for graphs that can be updated with an GraphUpdateObject.
	///
	/// Pathfinding.GraphUpdateObject
	/// Pathfinding.AstarPath.UpdateGraphs
	/// </summary>
	public interface IUpdatableGraph
	{
		void UpdateArea (GraphUpdateObject o);

		/// <summary>
		/// Takes the same GraphUpdateObject as UpdateArea, as a separate initialization entry
		/// point.
		/// </summary>
		void UpdateAreaInit (GraphUpdateObject o);

		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}

}
