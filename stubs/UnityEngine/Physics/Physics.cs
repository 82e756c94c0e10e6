// Stand-in for Unity's Physics, RaycastHit and LayerMask (UnityEngine): ray and box casts against the bounds of the enabled colliders.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return BoxCast(origin, Vector3.zero, direction, out hitInfo, Quaternion.identity, maxDistance, layerMask);
        }

        /// <summary>Sweeps an axis-aligned box (orientation is not applied): the nearest collider whose bounds, grown by the half extents, the ray enters.</summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            var ray = new Ray(center, direction);
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // The test uses the collider's bounds rather than its shape, so a ray through a
                // sphere's box but outside the sphere still hits; Unity tests the shape itself.
                Bounds b = c.bounds;
                b.Expand(halfExtents * 2f);
                float distance;
                if (b.Contains(center) || !b.IntersectRay(ray, out distance) || distance > maxDistance || found && distance >= hitInfo.distance)
                {
                    continue;
                }
                found = true;
                Vector3 point = ray.GetPoint(distance);
                // The normal is the axis of the box face nearest the hit point, even for a sphere;
                // Unity returns the surface normal of the shape that was hit.
                hitInfo = new RaycastHit { point = point, distance = distance, normal = FaceNormal(b, point), collider = c };
            }
            return found;
        }

        private static Vector3 FaceNormal(Bounds b, Vector3 point)
        {
            Vector3 local = point - b.center;
            Vector3 e = b.extents;
            float dx = e.x - Mathf.Abs(local.x), dy = e.y - Mathf.Abs(local.y), dz = e.z - Mathf.Abs(local.z);
            if (dx <= dy && dx <= dz)
            {
                return new Vector3(Mathf.Sign(local.x), 0f, 0f);
            }
            return dy <= dz ? new Vector3(0f, Mathf.Sign(local.y), 0f) : new Vector3(0f, 0f, Mathf.Sign(local.z));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return collider == null ? null : collider.attachedRigidbody; }
        }
    }

    [System.Serializable]
    public struct LayerMask
    {
        [SerializeField]
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { m_Mask = intVal };
        }
    }
}
