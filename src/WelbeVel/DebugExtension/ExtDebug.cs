using UnityEngine;

namespace WelbeVel.DebugExtension
{
    /// <summary>
    /// Debug drawing of physics queries.
    /// </summary>
    public static class ExtDebug
    {
        /// <summary>
        /// Draws a box cast: the box at its start and at its end, and the lines its corners sweep.
        /// </summary>
        public static void DrawBoxCastBox(Vector3 origin, Vector3 halfExtents, Quaternion orientation, Vector3 direction, float distance, Color color)
        {
            Vector3 end = origin + direction.normalized * distance;
            Vector3[] start = Corners(origin, halfExtents, orientation);
            Vector3[] stop = Corners(end, halfExtents, orientation);

            DrawBox(start, color);
            DrawBox(stop, color);
            for (int i = 0; i < 8; i++)
            {
                Debug.DrawLine(start[i], stop[i], color);
            }
        }

        /// <summary>
        /// Corners 0 to 3 are the box's lower face and 4 to 7 its upper face, in the same order.
        /// </summary>
        private static Vector3[] Corners(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            var corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                float x = (i == 1 || i == 2 || i == 5 || i == 6) ? 1f : -1f;
                float y = i < 4 ? -1f : 1f;
                float z = (i == 2 || i == 3 || i == 6 || i == 7) ? 1f : -1f;
                corners[i] = center + orientation * new Vector3(x * halfExtents.x, y * halfExtents.y, z * halfExtents.z);
            }

            return corners;
        }

        private static void DrawBox(Vector3[] corners, Color color)
        {
            for (int i = 0; i < 4; i++)
            {
                Debug.DrawLine(corners[i], corners[(i + 1) % 4], color);
                Debug.DrawLine(corners[i + 4], corners[(i + 1) % 4 + 4], color);
                Debug.DrawLine(corners[i], corners[i + 4], color);
            }
        }
    }
}
