/*
 * Turns single-finger drags into horizontal and vertical values reported through UnityEvents.
 * Touches in the bottom fifth or top eleventh of the screen are ignored. The horizontal value
 * builds up a fixed per-frame step in the drag direction and loses 10% each frame, while the
 * vertical value is the clamped vertical delta times verticalSpeed.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel;

public class TouchCameraOrbit : MonoBehaviour {


	[System.Serializable]
	public class FloatEvent : UnityEvent<float>
	{
		
	}

	private float h = 0.0f;
	private float v = 0.0f;
	public FloatEvent OnHorizontalValueChanged;
	public FloatEvent OnVerticalValueChanged;
	Vector3 delta = Vector3.zero;
	Vector3 lastPos = Vector3.zero;

	public float horizontalSpeed = 1.0f;
	public float verticalSpeed = 1.0f;
	public int MaxSMoveSpeed = 4;
    float lastHorizontal = -1.0f;
    float newHorizontal;

    void OnEnable() {
        // Example: width 2400 gives ratio 0.5, so horizontalSpeed 1 becomes 2 and is clamped to
        // 1.0; width 600 gives 0.5.
        float widthRatio = 1200f / Screen.width;
        newHorizontal = Mathf.Clamp(horizontalSpeed / widthRatio,0.25f,1.0f);
    }
	
	void Update()
	{
        float touchHeight = Screen.height / 5.0f;
        // Decays even without touch, but events fire only on moving frames.
        h *= 0.9f;
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.position.y < touchHeight || touch.position.y > Screen. height-Screen. height/11)
			{
				return;
			}

			if (touch.phase == TouchPhase.Moved)
			{
				delta = touch.deltaPosition;
				if (delta.y > MaxSMoveSpeed)
				{
					delta.y = MaxSMoveSpeed;
				}
				if (delta.y < -MaxSMoveSpeed)
				{
					delta.y = -MaxSMoveSpeed;
				}
				if (delta.x > MaxSMoveSpeed)
				{
					delta.x = MaxSMoveSpeed;
				}
				if (delta.x < -MaxSMoveSpeed)
				{
					delta.x = -MaxSMoveSpeed;
				}

				// Only the sign of delta.x counts, e.g. newHorizontal 0.5 at 60 fps adds about
				// 0.83.
				h += newHorizontal*(Time.deltaTime * 100.0f * Mathf.Sign(delta.x));
				// Example: MaxSMoveSpeed 4, verticalSpeed 1, delta.y 10 gives 4.
				v = verticalSpeed * delta.y;
				lastHorizontal = Mathf.Sign(delta.y);

                if (OnHorizontalValueChanged != null)
                    OnHorizontalValueChanged.Invoke(h);

                if (OnVerticalValueChanged != null)
                    OnVerticalValueChanged.Invoke(v);
			}
		}
	}
}
