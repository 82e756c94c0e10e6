// Stand-in for Unity's Joint, ConfigurableJoint, their drive and limit structs and PhysicMaterial (UnityEngine): they hold their settings.
using System;

namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }

        public Vector3 anchor { get; set; }

        public Vector3 axis { get; set; } = Vector3.right;

        public Vector3 connectedAnchor { get; set; }

        /// <summary>
        /// This setting is only stored and connectedAnchor is never recomputed here, while Unity
        /// derives connectedAnchor from anchor when this is true.
        /// </summary>
        public bool autoConfigureConnectedAnchor { get; set; } = true;

        /// <summary>
        /// No forces are measured here, so the joint never breaks; Unity destroys the joint and
        /// calls OnJointBreak once breakForce or breakTorque is exceeded.
        /// </summary>
        public float breakForce { get; set; } = Mathf.Infinity;

        public float breakTorque { get; set; } = Mathf.Infinity;

        public bool enableCollision { get; set; }

        public bool enablePreprocessing { get; set; } = true;
    }

    public class ConfigurableJoint : Joint
    {
        public Vector3 secondaryAxis { get; set; } = Vector3.up;

        public ConfigurableJointMotion xMotion { get; set; } = ConfigurableJointMotion.Free;

        public ConfigurableJointMotion yMotion { get; set; } = ConfigurableJointMotion.Free;

        public ConfigurableJointMotion zMotion { get; set; } = ConfigurableJointMotion.Free;

        public ConfigurableJointMotion angularXMotion { get; set; } = ConfigurableJointMotion.Free;

        public ConfigurableJointMotion angularYMotion { get; set; } = ConfigurableJointMotion.Free;

        public ConfigurableJointMotion angularZMotion { get; set; } = ConfigurableJointMotion.Free;

        public SoftJointLimitSpring linearLimitSpring { get; set; }

        public SoftJointLimit linearLimit { get; set; }

        public SoftJointLimitSpring angularXLimitSpring { get; set; }

        public SoftJointLimit lowAngularXLimit { get; set; }

        public SoftJointLimit highAngularXLimit { get; set; }

        public SoftJointLimitSpring angularYZLimitSpring { get; set; }

        public SoftJointLimit angularYLimit { get; set; }

        public SoftJointLimit angularZLimit { get; set; }

        public Vector3 targetPosition { get; set; }

        public Vector3 targetVelocity { get; set; }

        public JointDrive xDrive { get; set; }

        public JointDrive yDrive { get; set; }

        public JointDrive zDrive { get; set; }

        public Quaternion targetRotation { get; set; } = Quaternion.identity;

        public Vector3 targetAngularVelocity { get; set; }

        public RotationDriveMode rotationDriveMode { get; set; }

        public JointDrive angularXDrive { get; set; }

        public JointDrive angularYZDrive { get; set; }

        public JointDrive slerpDrive { get; set; }

        public JointProjectionMode projectionMode { get; set; }

        public float projectionDistance { get; set; } = 0.1f;

        public float projectionAngle { get; set; } = 180f;

        public bool configuredInWorldSpace { get; set; }

        public bool swapBodies { get; set; }
    }

    [Serializable]
    public struct JointDrive
    {
        [SerializeField]
        private float m_PositionSpring;
        [SerializeField]
        private float m_PositionDamper;
        [SerializeField]
        private float m_MaximumForce;

        public float positionSpring { get { return m_PositionSpring; } set { m_PositionSpring = value; } }

        public float positionDamper { get { return m_PositionDamper; } set { m_PositionDamper = value; } }

        public float maximumForce { get { return m_MaximumForce; } set { m_MaximumForce = value; } }
    }

    [Serializable]
    public struct SoftJointLimit
    {
        [SerializeField]
        private float m_Limit;
        [SerializeField]
        private float m_Bounciness;
        [SerializeField]
        private float m_ContactDistance;

        public float limit { get { return m_Limit; } set { m_Limit = value; } }

        public float bounciness { get { return m_Bounciness; } set { m_Bounciness = value; } }

        public float contactDistance { get { return m_ContactDistance; } set { m_ContactDistance = value; } }
    }

    [Serializable]
    public struct SoftJointLimitSpring
    {
        [SerializeField]
        private float m_Spring;
        [SerializeField]
        private float m_Damper;

        public float spring { get { return m_Spring; } set { m_Spring = value; } }

        public float damper { get { return m_Damper; } set { m_Damper = value; } }
    }

    public enum ConfigurableJointMotion
    {
        Locked = 0,
        Limited = 1,
        Free = 2
    }

    public enum RotationDriveMode
    {
        XYAndZ = 0,
        Slerp = 1
    }

    public enum JointProjectionMode
    {
        None = 0,
        PositionAndRotation = 1,
        PositionOnly = 2
    }

    /// <summary>
    /// This class holds no friction or bounce settings, unlike Unity's PhysicMaterial.
    /// </summary>
    public class PhysicMaterial : Object
    {
    }
}
