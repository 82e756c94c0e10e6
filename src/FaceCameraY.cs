/*
 * Turns this object each frame to face the main camera found in Awake, rotating only around the
 * vertical axis.
 */
using UnityEngine;

public class FaceCameraY : MonoBehaviour{
	private Transform myTransform;
	private Transform cam;
	private void Awake()
	{
		myTransform = transform;
		if (Camera.main != null) cam = Camera.main.transform;
	}
	private void Update()
	{
		if (cam != null )
		{
			Vector3 lookY = cam.position;
			lookY = cam.position-transform.position;
			// Dropping height keeps the object upright however high the camera is.
			lookY.y = 0.0f;
			Quaternion rot = Quaternion.LookRotation(lookY);
			transform.rotation = rot;
		}
	}
}
