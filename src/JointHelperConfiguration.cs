/*
 * Inspector context-menu actions for a joint helper on the same GameObject. Load gets settings
 * from the helper, connects the helper to this GameObject, then instantiates and configures the
 * joint. Save copies every field of this object's ConfigurableJoint into a ConfigurableJointData
 * and passes it to the helper's Save.
 */
using UnityEngine;

public class JointHelperConfiguration : MonoBehaviour {
	public TextAsset Configuration;
	private JointHelperBase _jointHelper;

	public JointHelperConfiguration() { }

	/// <summary>
	/// Test
	/// </summary>
	[ContextMenu("Load Configuration Data")]
	public void LoadConfigurationData() {
		// Throws if no JointHelperBase sits on this GameObject, because _jointHelper stays null.
		GetHelperBase();
		// The Configuration text is passed in, but ConfigurableJointHelper reads its own fixed
		// path.
		var jointData = _jointHelper.Load(Configuration.text);
		// Must come before ConfigureJoint, which adds the joint to the object connected here, this
		// GameObject.
		_jointHelper.Connect(gameObject, null);
		_jointHelper.Instantiation(jointData);
		// Adds a new joint each time, so loading twice leaves two joints on the object.
		_jointHelper.ConfigureJoint(jointData);
	}

	[ContextMenu("Save Configuration Data")]
	public void SaveConfigurationData() {
		GetHelperBase();
		// Needs a ConfigurableJoint on this GameObject; with none, GetComponent returns null and
		// the first read throws. With several, GetComponent returns only one of them.
		ConfigurableJoint configurableJoint = GetComponent<ConfigurableJoint>();
		ConfigurableJointData configData = new ConfigurableJointData();
		configData.Anchor = configurableJoint.anchor;
		configData.AngularXDrive = configurableJoint.angularXDrive;
		configData.AngularXLimitSpring = configurableJoint.angularXLimitSpring;
		configData.AngularXMotion = configurableJoint.angularXMotion;
		configData.AngularYLimit = configurableJoint.angularYLimit;
		configData.AngularYMotion = configurableJoint.angularYMotion;
		configData.AngularYZDrive = configurableJoint.angularYZDrive;

		configData.AngularYZLimitSpring = configurableJoint.angularYZLimitSpring;
		configData.AngularZLimit = configurableJoint.angularZLimit;
		configData.AngularZMotion = configurableJoint.angularZMotion;
		configData.AutoConfigureConnectedAnchor = configurableJoint.autoConfigureConnectedAnchor;
		configData.Axis = configurableJoint.axis;
		configData.BreakForce = configurableJoint.breakForce;
		configData.BreakTorque = configurableJoint.breakTorque;
		configData.ConfiguredInWorldSpace = configurableJoint.configuredInWorldSpace;
		configData.ConnectedAnchor = configurableJoint.connectedAnchor;
		configData.EnableCollision = configurableJoint.enableCollision;
		configData.EnablePreprocessing = configurableJoint.enablePreprocessing;
		configData.HighAngularXLimit = configurableJoint.highAngularXLimit;
		configData.JointProjectionMode = configurableJoint.projectionMode;
		configData.LinearLimit = configurableJoint.linearLimit;
		configData.LinearLimitSpring = configurableJoint.linearLimitSpring;
		configData.LowAngularXLimit = configurableJoint.lowAngularXLimit;
		configData.ProjectionAngle = configurableJoint.projectionAngle;
		configData.ProjectionDistance = configurableJoint.projectionDistance;
		configData.RotationDriveMode = configurableJoint.rotationDriveMode;
		configData.SecondaryAxis = configurableJoint.secondaryAxis;
		configData.SlerpDrive = configurableJoint.slerpDrive;
		configData.SwapBodies = configurableJoint.swapBodies;
		configData.TargetAngularVelocity = configurableJoint.targetAngularVelocity;
		configData.TargetPosition = configurableJoint.targetPosition;
		configData.TargetRotation = configurableJoint.targetRotation;
		configData.TargetVelocity = configurableJoint.targetVelocity;
		configData.XDrive = configurableJoint.xDrive;
		configData.XMotion = configurableJoint.xMotion;
		configData.YDrive = configurableJoint.yDrive;
		configData.YMotion = configurableJoint.yMotion;
		configData.ZDrive = configurableJoint.zDrive;
		configData.ZMotion = configurableJoint.zMotion;
		// The helper writes the data out and raises OnSaved.
		_jointHelper.Save(configData);
	}

	/// <summary>
	/// Caches the first JointHelperBase found on this GameObject. If none is found, the field stays
	/// null and the lookup runs again on the next call.
	/// </summary>
	private void GetHelperBase() {
		if (_jointHelper == null) {
			_jointHelper = GetComponent<JointHelperBase>();
		}
	}
}
