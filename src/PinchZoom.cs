/*
 * Zooms the camera on this object with a two-finger pinch: each frame it compares the distance
 * between two touches now with their distance one frame earlier, then changes the orthographic
 * size or field of view by that change times a speed.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
    #region Private fields

    [SerializeField]
    private float _orthoZoomMin;

    private Camera _camera;

    #endregion

    #region Inspector fields

    [SerializeField]
    [Header("Perspective")]
    private float _perspectiveZoomSpeed = 0.5f;

    [SerializeField]
    private float _perspectiveZoomMin = 30f;

    [SerializeField]
    private float _perspectiveZoomMax = 90f;

    [Header("Ortho")]
    [SerializeField]
    private float _orthoZoomSpeed = 0.5f;

    [SerializeField]
    private float _orthoZoomMax = 0.1f;

    #endregion

    #region Methods

    private void Awake()
    {
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
    }

    private void Update()
    {
        if (_camera == null)
        {
            return;
        }

        if (Input.touchCount == 2)
        {
            var touchZero = Input.GetTouch(0);
            var touchOne = Input.GetTouch(1);

            // Subtracting this frame's movement gives where each touch was on the previous frame.
            var touchZeroPrevious = touchZero.position - touchZero.deltaPosition;

            var touchOnePrevious = touchOne.position - touchOne.deltaPosition;

            var previousMagnitude = (touchZeroPrevious - touchOnePrevious).magnitude;
            var currentMagnitude = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move together, so the view widens: touches going from 200
            // to 180 pixels apart give 20, adding 10 degrees to the field of view at speed 0.5.
            var difference = previousMagnitude - currentMagnitude;

            if (_camera.orthographic)
            {
                _camera.orthographicSize += difference * _orthoZoomSpeed;
                _camera.orthographicSize = Mathf.Max(_camera.orthographicSize, _orthoZoomMin, _orthoZoomMax);
            }
            else
            {
                _camera.fieldOfView += difference * _perspectiveZoomSpeed;
                // Keeps the field of view within the perspective min and max, 30 and 90 by
                // default.
                _camera.fieldOfView = Mathf.Clamp(_camera.fieldOfView, _perspectiveZoomMin, _perspectiveZoomMax);
            }
        }
    }

    #endregion
}
