/*
 * Builds a ConfigurableJoint from a saved settings object and stores that object as a text file
 * through DataHandler. Each step raises the matching UnityEvent of JointHelperBase. Connect must
 * run before ConfigureJoint, because ConfigureJoint adds the joint to the object that Connect
 * stored.
 */
using UnityEngine;

public class ConfigurableJointHelper : JointHelperBase {
	public ConfigurableJointHelper() { }

	/// <summary>
	/// Only stores the object that will carry the joint and raises OnConnected; the rigidBody
	/// argument is not used.
	/// </summary>
	public override void Connect(GameObject connectedObject, Rigidbody rigidBody) {
		_connectedObject = connectedObject;
		Connected();
	}

	/// <summary>
	/// Each call adds another ConfigurableJoint component, so calling it twice leaves two joints on
	/// the object. If data is not a ConfigurableJointData, the as cast yields null and the first
	/// field read throws.
	/// </summary>
	public override void ConfigureJoint(object data) {
		ConfigurableJointData configData = data as ConfigurableJointData;
		// Throws if Connect has not set _connectedObject first.
		ConfigurableJoint joint = _connectedObject.AddComponent<ConfigurableJoint>();
		joint.anchor = configData.Anchor;
		joint.angularXDrive = configData.AngularXDrive;
		joint.angularXLimitSpring = configData.AngularXLimitSpring;
		joint.angularXMotion = configData.AngularXMotion;
		joint.angularYLimit = configData.AngularYLimit;
		joint.angularYMotion = configData.AngularYMotion;
		joint.angularYZDrive = configData.AngularYZDrive;
		joint.angularYZLimitSpring = configData.AngularYZLimitSpring;
		joint.angularZLimit = configData.AngularZLimit;
		joint.angularZMotion = configData.AngularZMotion;
		joint.axis = configData.Axis;
		joint.breakForce = configData.BreakForce;
		joint.breakTorque = configData.BreakTorque;
		joint.configuredInWorldSpace = configData.ConfiguredInWorldSpace;
		// Written before connectedAnchor, so with auto configure off, the loaded connected anchor
		// is kept rather than recomputed.
		joint.autoConfigureConnectedAnchor = configData.AutoConfigureConnectedAnchor;
		// Applied after autoConfigureConnectedAnchor so the saved anchor is the last value
		// written.
		joint.connectedAnchor = configData.ConnectedAnchor;
		joint.enableCollision = configData.EnableCollision;
		joint.highAngularXLimit = configData.HighAngularXLimit;
		joint.projectionMode = configData.JointProjectionMode;
		joint.linearLimit = configData.LinearLimit;
		joint.linearLimitSpring = configData.LinearLimitSpring;
		joint.lowAngularXLimit = configData.LowAngularXLimit;
		joint.projectionAngle = configData.ProjectionAngle;
		joint.projectionDistance = configData.ProjectionDistance;
		joint.rotationDriveMode = configData.RotationDriveMode;
		joint.secondaryAxis = configData.SecondaryAxis;
		joint.slerpDrive = configData.SlerpDrive;
		joint.swapBodies = configData.SwapBodies;
		joint.targetAngularVelocity = configData.TargetAngularVelocity;
		joint.targetPosition = configData.TargetPosition;
		joint.targetRotation = configData.TargetRotation;
		joint.targetVelocity = configData.TargetVelocity;
		joint.xDrive = configData.XDrive;
		joint.xMotion = configData.XMotion;
		joint.yDrive = configData.YDrive;
		joint.yMotion = configData.YMotion;
		joint.zDrive = configData.ZDrive;
		joint.zMotion = configData.ZMotion;
		joint.enablePreprocessing = configData.EnablePreprocessing;
		// Keeps the new joint as the helper's current joint in the base class field.
		_joint = joint;
	}

	public override void Instantiation() {
		Instantiated();
	}

	/// <summary>
	/// Keeps the raw text in the serialized _data field before raising OnInstantiated.
	/// </summary>
	public override void Instantiation(string data) {
		_data = data;
		Instantiated();
	}

	/// <summary>
	/// Keeps the settings object in _jointData before raising OnInstantiated.
	/// </summary>
	public override void Instantiation(object data) {
		_jointData = data;
		Instantiated();
	}

	/// <summary>
	/// Reads and deserializes ConfigurableJointData from the fixed asset path through DataHandler,
	/// raises OnLoaded, and returns the result as object for ConfigureJoint.
	/// </summary>
	public override object Load(string data) {
		ConfigurableJointData configData = DataHandler.Read<ConfigurableJointData>("Assets/Test.txt");
		Loaded();
		return configData;
	}

	public override void Release() {
		Released();
	}

	/// <summary>
	/// If data is not a ConfigurableJointData, the as cast hands null to DataHandler.Write. OnSaved
	/// is raised after the write.
	/// </summary>
	public override void Save(object data) {
		DataHandler.Write<ConfigurableJointData>(data as ConfigurableJointData, "Assets/Test.txt");
		Saved();
	}
}

public class ConfigurableJointData {
	public Vector3 Anchor;
	public Vector3 Axis;
	public bool AutoConfigureConnectedAnchor;
	public Vector3 ConnectedAnchor;
	public Vector3 SecondaryAxis;
	public ConfigurableJointMotion XMotion;
	public ConfigurableJointMotion YMotion;
	public ConfigurableJointMotion ZMotion;
	public ConfigurableJointMotion AngularXMotion;
	public ConfigurableJointMotion AngularYMotion;
	public ConfigurableJointMotion AngularZMotion;
	public SoftJointLimitSpring LinearLimitSpring;
	public SoftJointLimit LinearLimit;
	public SoftJointLimitSpring AngularXLimitSpring;
	public SoftJointLimit LowAngularXLimit;
	public SoftJointLimit HighAngularXLimit;
	public SoftJointLimitSpring AngularYZLimitSpring;
	public SoftJointLimit AngularYLimit;
	public SoftJointLimit AngularZLimit;
	public Vector3 TargetPosition;
	public Vector3 TargetVelocity;
	public JointDrive XDrive;
	public JointDrive YDrive;
	public JointDrive ZDrive;
	public Quaternion TargetRotation;
	public Vector3 TargetAngularVelocity;
	public RotationDriveMode RotationDriveMode;
	public JointDrive AngularXDrive;
	public JointDrive AngularYZDrive;
	public JointDrive SlerpDrive;
	public JointProjectionMode JointProjectionMode;
	public float ProjectionDistance;
	public float ProjectionAngle;
	public bool ConfiguredInWorldSpace;
	public bool SwapBodies;
	public float BreakForce;
	public float BreakTorque;
	public bool EnableCollision;
	public bool EnablePreprocessing;
}
