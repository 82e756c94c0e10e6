/*
 * Copies a target's rotation each frame and lowers this object's local height from its starting
 * value by the suspension travel.
 */
using UnityEngine;

public class FollowWheelRotation : MonoBehaviour
{
	public Transform target;
	public Transform suspensionReference;

	private float initY;

	private void Start()
	{
	    initY = transform.localPosition.y;
		transform.rotation = target.rotation;
		transform.localPosition = new Vector3(transform.localPosition.x, initY - GetSuspensionTravel(), 
		                                      transform.localPosition.z);
	}

	private void Update()
	{
		transform.rotation = target.rotation;
		transform.localPosition = new Vector3(transform.localPosition.x, initY - GetSuspensionTravel(), 
		                                      transform.localPosition.z);
	}

	private float GetSuspensionTravel()
	{
		// Positive when the target sits below the reference: a reference at y 1.0 and a target at
		// 0.7 give 0.3, moving this object 0.3 down.
		return suspensionReference.transform.position.y - target.transform.position.y;
	}
}
