namespace Pathfinding {
	/// <summary>
	/// Guidelines for how to write a path modifier:
	/// Write the script, attach to some GameObject in the scene with a Seeker.
	/// It will be executed after the path is calculated (but you can make it be executed between the path calculation and post processing of the path).
	/// </summary>
	public interface IPathModifier {
		/// <summary>Modifiers are executed in ascending order</summary>
		int Order { get; }

		/// <summary>Apply the modifier</summary>
		void Apply(Path p);

		/// <summary>Called before the pipeline starts.</summary>
		void PreProcess(Path p);
	}
}
