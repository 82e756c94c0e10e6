using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TouchOrbit : MonoBehaviour {

	public Transform target;
	float lastX = 0;
	float lastY = 0;
	float curX = 0;
	float curY = 0;
	bool touchDown = false;

	public float rotationSpeedY;
	public float rotationSpeedX;

	public float rotationDecayY;
	public float rotationDecayX;
	public float fastDecayFactor = 10;

	bool fastDecayX = false;
	bool fastDecayY = false;
	private bool maxX=false;
	private bool minX=false;

	private float rotateFactorY = 0.0f;
	private float rotateFactorX = 0.0f;

	// Use this for initialization
	void OnEnable ()
	{
		if (!target && Camera.main != null)
			target = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {

		// Both axis names must be registered with CrossPlatformInputManager.
		curX = CrossPlatformInputManager.GetAxis("CameraOrbitX");
		curY = CrossPlatformInputManager.GetAxis("CameraOrbitY");
		if (CrossPlatformInputManager.GetButtonDown("CameraTouchBegin"))
			TouchDown();

		// Input is collected only between TouchDown and TouchUp. Each frame adds the change since
		// the last frame, so rotation carries on after release until it decays.
		if (touchDown) {
			if (curX != lastX)
				rotateFactorY = rotateFactorY + (curX - lastX);
			if (curY != lastY)
				rotateFactorX = rotateFactorX - (curY - lastY);
			lastX = curX;
			lastY = curY;
		}

	}

	public void TouchDown ()
	{
		touchDown = true;
		// Syncing the last values makes the first frame after a press add nothing. A drag's start is
		// set after the press, so Update calls this again once UITouchCameraOrbit reports it.
		lastX = curX;
		lastY = curY;
		Debug.Log("Touch Down");
	}

	public void TouchUp ()
	{
		touchDown = false;
	}

	void LateUpdate() {

		if (target != null)
		{
			// Yaw turns around the world up axis through the target.
			transform.RotateAround (target.position, Vector3.up, rotationSpeedY * rotateFactorY * Time.deltaTime);

			// eulerAngles.x reads 0..360. Pitch may move below 80 or above 350; between them it
			// stops, and maxX/minX let the next move back out.
			if  (rotateFactorX >0)
			{
				if (transform.eulerAngles.x < 80 || minX)
				{
					minX = false;
					transform.RotateAround (target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
				}
				else if (transform.eulerAngles.x > 350 )
				{
					transform.RotateAround (target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
				}
				else 
				{
					maxX = true;
					rotateFactorX =0;
				}
			}

			if  (rotateFactorX < 0)
			{
				if (transform.eulerAngles.x > 350 || maxX)
				{
					maxX = false;
					transform.RotateAround (target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
				}
				else if (transform.eulerAngles.x < 80 )
				{
					transform.RotateAround (target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
				}
				else 
				{
					minX = true;
					rotateFactorX =0;
				}
			}
			// When pitch has left the band, both flags are set so the next move either way is
			// allowed.
			if (transform.eulerAngles.x > 90.0f)
			{
				if (transform.eulerAngles.x  < 350 )
				{
					maxX = true;
				}
			}

			if (transform.eulerAngles.x  < 350 )
			{
				if (transform.eulerAngles.x > 90.0f)
				{
					minX = true;
				}
			}
			print (transform.eulerAngles);

			// Each frame takes the fraction rotationDecay*deltaTime off the factors (Lerp clamps t at
			// 1), so the rotation coasts to a stop after release.
			rotateFactorX = Mathf.Lerp (rotateFactorX, 0, rotationDecayX * Time.deltaTime);

			rotateFactorY = Mathf.Lerp (rotateFactorY, 0, rotationDecayY * Time.deltaTime);
		}
	}
}
