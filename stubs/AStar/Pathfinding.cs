// Stand-in for A* Pathfinding Project's core names (Pathfinding): declarations only, for the A* fragments in src.
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
    }

    public abstract class GraphNode
    {
    }

    public abstract class NavGraph
    {
    }

    public struct GraphHitInfo
    {
    }

    public class GraphUpdateObject
    {
    }

    /// <summary>A position in integer millimetres.</summary>
    public struct Int3
    {
        public int x;
        public int y;
        public int z;
    }

    public struct Progress
    {
    }

    public class AstarPath : MonoBehaviour
    {
    }
}

namespace Pathfinding.Serialization
{
    public class GraphSerializationContext
    {
    }
}
