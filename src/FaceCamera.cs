/*
 * Turns this object each frame so its forward axis points at the main camera found in Awake.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour{
	private Transform myTransform;
	private Transform cam;
	private void Awake()
	{
		myTransform = transform;
		if (Camera.main != null) cam = Camera.main.transform;
	}
	private void Update()
	{
		if (cam != null ) myTransform.LookAt(cam);
	}
}
