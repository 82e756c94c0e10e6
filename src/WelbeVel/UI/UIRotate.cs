/*
 * Spins a transform each frame by a fixed Euler step; Awake falls back to this object's own
 * transform when no target is set.
 */
using UnityEngine;

namespace WelbeVel.UI
{
    public class UIRotate : MonoBehaviour
    {

        public Transform target;
        public Vector3 speed;

        void Awake()
        {
            if (target == null)
            {
                target = transform;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (target != null)
            {
                // The step is applied once per frame with no time scaling.
                target.Rotate(speed);
            }
        }
    }

}
