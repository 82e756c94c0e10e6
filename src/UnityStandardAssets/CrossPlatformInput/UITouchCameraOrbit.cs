/*
 * Maps touch drags on a UI element to camera orbit input. Starting a drag presses a virtual
 * CameraTouchBegin button, and each position update writes the squared, screen-normalised pointer
 * position to the CameraOrbitX and CameraOrbitY axes. Ending the drag releases the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class UITouchCameraOrbit : MonoBehaviour,  IDragHandler, IBeginDragHandler, IEndDragHandler
    {
		public void OnBeginDrag(PointerEventData eventData)
        {
            CrossPlatformInputManager.SetButtonDown("CameraTouchBegin");

			Vector2 mousePosition = new Vector2(eventData.position.x / Screen.width, eventData.position.y / Screen.height);

			// Squaring bends the 0..1 range: a pointer at half the screen width gives 0.25, and
			// one at the right edge gives 1.
			mousePosition = new Vector2(mousePosition.x * mousePosition.x, mousePosition.y * mousePosition.y);

			CrossPlatformInputManager.SetAxis("CameraOrbitX", mousePosition.x);
            CrossPlatformInputManager.SetAxis("CameraOrbitY", mousePosition.y);
        }


		public void OnDrag(PointerEventData pointerEventData)
		{
			Vector2 mousePosition = new Vector2(pointerEventData.position.x / Screen.width, pointerEventData.position.y / Screen.height);

			mousePosition = new Vector2(mousePosition.x * mousePosition.x, mousePosition.y * mousePosition.y);

			CrossPlatformInputManager.SetAxis("CameraOrbitX", mousePosition.x);
			CrossPlatformInputManager.SetAxis("CameraOrbitY", mousePosition.y);
		}

		public void OnEndDrag(PointerEventData eventData)
        {
            CrossPlatformInputManager.SetButtonUp("CameraTouchBegin");
        }
    }
}
