// Stand-in for Curvy's CurvySpline (FluffyUnderware.Curvy): a polyline through its control points, the spline object's child transforms in order.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        [SerializeField]
        private bool _closed;

        /// <summary>A closed spline runs on from its last control point back to its first.</summary>
        public bool Closed
        {
            get { return _closed; }
            set { _closed = value; }
        }

        /// <summary>Length in world units.</summary>
        public float Length
        {
            get
            {
                float length = 0f;
                List<Vector3> points = Points();
                for (int i = 1; i < points.Count; i++)
                {
                    length += Vector3.Distance(points[i - 1], points[i]);
                }
                return length;
            }
        }

        /// <summary>The world point at TF (0 at the start, 1 at the end of the spline; a closed spline wraps).</summary>
        public Vector3 Interpolate(float tf)
        {
            Vector3 point, direction;
            Locate(tf, out point, out direction);
            return point;
        }

        /// <summary>The direction of the spline at TF: that of the segment it lies on.</summary>
        public Vector3 GetTangent(float tf)
        {
            Vector3 point, direction;
            Locate(tf, out point, out direction);
            return direction;
        }

        /// <summary>TF of the spline's point nearest to a world point.</summary>
        public float GetNearestPointTF(Vector3 point)
        {
            List<Vector3> points = Points();
            float length = Length;
            if (points.Count < 2 || length <= 0f)
            {
                return 0f;
            }
            float bestDistance = float.MaxValue;
            float bestAlong = 0f;
            float along = 0f;
            for (int i = 1; i < points.Count; i++)
            {
                Vector3 a = points[i - 1];
                Vector3 ab = points[i] - a;
                float segment = ab.magnitude;
                float t = segment > 0f ? Mathf.Clamp01(Vector3.Dot(point - a, ab) / (segment * segment)) : 0f;
                float distance = (a + ab * t - point).sqrMagnitude;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    bestAlong = along + segment * t;
                }
                along += segment;
            }
            return bestAlong / length;
        }

        private void Locate(float tf, out Vector3 point, out Vector3 direction)
        {
            List<Vector3> points = Points();
            point = points.Count > 0 ? points[0] : transform.position;
            direction = Vector3.zero;
            float distance = Mathf.Clamp01(_closed ? Mathf.Repeat(tf, 1f) : tf) * Length;
            for (int i = 1; i < points.Count; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (segment <= 0f)
                {
                    continue;
                }
                direction = (points[i] - points[i - 1]) / segment;
                point = Vector3.Lerp(points[i - 1], points[i], Mathf.Clamp01(distance / segment));
                if (distance <= segment)
                {
                    return;
                }
                distance -= segment;
            }
        }

        /// <summary>The control points' world positions, with the first repeated at the end when closed.</summary>
        private List<Vector3> Points()
        {
            var points = new List<Vector3>();
            foreach (Transform child in transform)
            {
                points.Add(child.position);
            }
            if (_closed && points.Count > 1)
            {
                points.Add(points[0]);
            }
            return points;
        }
    }
}
