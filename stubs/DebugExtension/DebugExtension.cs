// Stand-in for the DebugExtension drawing utility (global namespace): editor debug drawing, which draws nothing here.
using UnityEngine;

public static class DebugExtension
{
    public static void DrawArrow(Vector3 position, Vector3 direction, Color color)
    {
    }

    public static void DebugLocalCube(Matrix4x4 space, Vector3 size, Color color)
    {
    }
}
