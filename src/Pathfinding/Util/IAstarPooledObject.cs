using Stopwatch = System.Diagnostics.Stopwatch;

namespace Pathfinding.Util {
	/// <summary>
	/// Interface for pooled objects.
	///
	/// If a pooled class implements this interface, its OnEnterPool method will be called when it is put back in the pool.
	/// </summary>
	public interface IAstarPooledObject {
		/// <summary>Called right before the object is put back in the pool</summary>
		void OnEnterPool();
	}
}
