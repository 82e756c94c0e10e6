// Stand-in for Unity's Rigidbody and Collision (UnityEngine): settings and velocity only; there is no simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public float mass { get; set; } = 1f;

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        /// <summary>A force over one physics step changes the velocity by force / mass * fixedDeltaTime.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            if (!isKinematic)
            {
                velocity += force / mass * Time.fixedDeltaTime;
            }
        }
    }

    /// <summary>What OnCollisionEnter/Exit receive; whoever plays the engine's part builds one.</summary>
    public class Collision
    {
        public Collision()
        {
        }

        /// <summary>Stand-in only: a collision with the given collider at the given relative velocity.</summary>
        public Collision(Collider collider, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; private set; }

        public Vector3 relativeVelocity { get; private set; }

        public GameObject gameObject
        {
            get { return collider == null ? null : collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }
}
