/*
 * An on-screen joystick, driven by dragging, that writes normalized offsets into two
 * cross-platform input axes. Start converts MovementRange from a fraction of the screen height
 * into pixels and records the rest position. Pointer down and drag move stickMovement to a point
 * within that radius of the rest position. UpdateAxes then turns the stick position into axis
 * values, with optional inversion, a deadzone and highlight alphas for each direction. Pointer up
 * and OnDisable set the used axes back to zero.
 */
using System;

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    public class CustomJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        /// <summary>
        /// Compared with the normalized offset, so a value of 0.1 ignores moves smaller than a
        /// tenth of the radius.
        /// </summary>
        public float deadzone;

        public enum AxisOption
        {
            Both, OnlyHorizontal, OnlyVertical
        }

        public float MovementRange = 0.1f;
        public AxisOption axesToUse = AxisOption.Both;
        public VehicleInputs horizontalAxisName;
        public VehicleInputs verticalAxisName;
        public Color highlightColor = Color.white;

        private Vector3 startPos;
        private Vector3 initTouchPos;

        public Transform stickMovement;

        public bool useHighlights;
        public Image highlightUp;
        public Image highlightDown;
        public Image highlightLeft;
        public Image highlightRight;

        bool useX;
        bool useY;
        public bool invertX;
        public bool invertY;

        CrossPlatformInputManager.VirtualAxis horizontalVirtualAxis;
        CrossPlatformInputManager.VirtualAxis verticalVirtualAxis;

        void Start()
        {
            // Runs once per component: 0.1 on a screen 1080 pixels high becomes a radius of 108
            // pixels, and every later use treats MovementRange as pixels.
            MovementRange *= Screen.height;
            startPos = this.transform.position;

            CreateVirtualAxes();
        }

        void UpdateAxes(Vector3 value)
        {
            // The offset is the rest position minus the stick position, so X comes out negative
            // for a push to the right, while flipping Y makes an upward push positive. Dividing by
            // the radius maps the clamped edge to a magnitude of 1, so a 54-pixel push to the
            // right gives -0.5.
            Vector3 offset = startPos - value;
            offset.y *= -1;
            offset /= MovementRange;

            if (useX)
            {
                if (Mathf.Abs(offset.x) > deadzone)
                {
                    CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), invertX ? -offset.x : offset.x);
                }
                else
                {
                    CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), 0);
                }

                // Each highlight's alpha equals the offset's size on the pushed side: a push to
                // the left lights highlightLeft and a push to the right lights highlightRight. All
                // four images must be assigned when useHighlights is set.
                if (useHighlights)
                {
                    highlightLeft.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, offset.x > 0 ? Math.Abs(offset.x) : 0);
                    highlightRight.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, offset.x < 0 ? Math.Abs(offset.x) : 0);
                }
            }

            if (useY)
            {
                if (Mathf.Abs(offset.y) > deadzone)
                {
                    CrossPlatformInputManager.SetAxis(verticalAxisName.ToString(), invertY ? -offset.y : offset.y);
                }
                else
                {
                    CrossPlatformInputManager.SetAxis(verticalAxisName.ToString(), 0);
                }

                if (useHighlights)
                {
                    highlightUp.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, offset.y > 0 ? Math.Abs(offset.y) : 0);
                    highlightDown.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b,
                        offset.y < 0 ? Mathf.Abs(offset.y) : 0);
                }
            }
        }

        /// <summary>
        /// Only works out useX and useY from axesToUse; an axis whose flag is false is never
        /// written by UpdateAxes or OnDisable.
        /// </summary>
        void CreateVirtualAxes()
        {
            // set axes to use
            useX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            useY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);
        }

        public void OnDrag(PointerEventData data)
        {
            Vector3 newPos = Vector3.zero;

            if (useX)
            {
                // Truncates the pixel delta toward zero; an axis that is not used stays at 0,
                // which keeps the stick on the other axis's line.
                int intPos = (int) (data.position.x - startPos.x);
                newPos.x = intPos;
            }

            if (useY)
            {
                int intPos = (int) (data.position.y - startPos.y);
                newPos.y = intPos;
            }

            // ClampMagnitude keeps the stick inside a circle: a (100, 100) delta with a 108-pixel
            // radius becomes about (76.4, 76.4), which UpdateAxes turns into about -0.71 and 0.71.
            stickMovement.position =
                Vector3.ClampMagnitude(new Vector3(newPos.x, newPos.y, newPos.z), MovementRange) + startPos;
            UpdateAxes(stickMovement.position);
        }


        public void OnPointerUp(PointerEventData data)
        {
            // Snaps the stick back to rest and runs UpdateAxes on a zero offset, which writes 0 to
            // each used axis.
            stickMovement.position = startPos;
            UpdateAxes(startPos);
        }


        public void OnPointerDown(PointerEventData data)
        {
            // Reads the rest position again on each press, so the joystick follows its object if
            // it moves. Unlike OnDrag, this delta is neither truncated nor masked by axesToUse
            // before it is clamped.
            startPos = this.transform.position;

            Vector2 pointerDelta;
            pointerDelta.x = data.position.x - startPos.x;
            pointerDelta.y = data.position.y - startPos.y;
            stickMovement.position =
                Vector3.ClampMagnitude(new Vector3(pointerDelta.x, pointerDelta.y, 0),
                    MovementRange) + startPos;
            UpdateAxes(stickMovement.position);
        }

        /// <summary>
        /// Sets only the used axes to zero; the stick image stays where it was.
        /// </summary>
        void OnDisable()
        {
            if (useX)
            {
                CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), 0);
            }
            if (useY)
            {
                CrossPlatformInputManager.SetAxis(verticalAxisName.ToString(), 0);
            }
        }
    }
}
