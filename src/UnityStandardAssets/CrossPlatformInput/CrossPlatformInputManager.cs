using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// The game's virtual input: the on-screen handlers beside this class set named axes and
    /// buttons, and the vehicles read them. A name comes into being the first time it is used. A
    /// press or release is reported by GetButtonDown or GetButtonUp for one frame, the frame after
    /// it happened; GetButton stays true from the press until the release.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, VirtualAxis> _axes = new Dictionary<string, VirtualAxis>();
        private static readonly Dictionary<string, VirtualButton> _buttons = new Dictionary<string, VirtualButton>();

        public static float GetAxis(string name)
        {
            return Axis(name).GetValue;
        }

        public static void SetAxis(string name, float value)
        {
            Axis(name).Update(value);
        }

        public static bool GetButton(string name)
        {
            return Button(name).IsPressed;
        }

        public static bool GetButtonDown(string name)
        {
            return Button(name).LastPressedFrame == Time.frameCount - 1;
        }

        public static bool GetButtonUp(string name)
        {
            return Button(name).LastReleasedFrame == Time.frameCount - 1;
        }

        public static void SetButtonDown(string name)
        {
            VirtualButton button = Button(name);
            // A press while already held is no new press.
            if (button.IsPressed)
            {
                return;
            }

            button.IsPressed = true;
            button.LastPressedFrame = Time.frameCount;
        }

        public static void SetButtonUp(string name)
        {
            VirtualButton button = Button(name);
            if (!button.IsPressed)
            {
                return;
            }

            button.IsPressed = false;
            button.LastReleasedFrame = Time.frameCount;
        }

        /// <summary>
        /// Tells the controls of that name whether they can be used.
        /// </summary>
        public static void SetActive(string name, bool isActive)
        {
            VirtualButton button = Button(name);
            button.IsActive = isActive;
            button.ActiveCallBack = (Action<bool>)CallLive(button.ActiveCallBack, isActive);
        }

        /// <summary>
        /// Tells the controls of that name which label to show.
        /// </summary>
        public static void SetName(string name, string displayName)
        {
            VirtualButton button = Button(name);
            button.DisplayName = displayName;
            button.NameCallBack = (Action<string>)CallLive(button.NameCallBack, displayName);
        }

        /// <summary>
        /// Calls back on every SetActive of that name, and at once with the current state (active
        /// until set otherwise).
        /// </summary>
        public static void GetActiveCallBack(string name, Action<bool> callBack)
        {
            VirtualButton button = Button(name);
            button.ActiveCallBack += callBack;
            callBack(button.IsActive);
        }

        /// <summary>
        /// Calls back on every SetName of that name, and at once if a label has been set already.
        /// </summary>
        public static void GetNameCallBack(string name, Action<string> callBack)
        {
            VirtualButton button = Button(name);
            button.NameCallBack += callBack;
            if (button.DisplayName != null)
            {
                callBack(button.DisplayName);
            }
        }

        /// <summary>
        /// Calls each callback and returns the list without those whose control was destroyed.
        /// </summary>
        private static Delegate CallLive(Delegate callBacks, object value)
        {
            if (callBacks == null)
            {
                return null;
            }

            foreach (Delegate callBack in callBacks.GetInvocationList())
            {
                var owner = callBack.Target as UnityEngine.Object;
                if (!ReferenceEquals(owner, null) && owner == null)
                {
                    callBacks = Delegate.Remove(callBacks, callBack);
                    continue;
                }

                callBack.DynamicInvoke(value);
            }

            return callBacks;
        }

        private static VirtualAxis Axis(string name)
        {
            VirtualAxis axis;
            if (!_axes.TryGetValue(name, out axis))
            {
                axis = new VirtualAxis(name);
                _axes.Add(name, axis);
            }

            return axis;
        }

        private static VirtualButton Button(string name)
        {
            VirtualButton button;
            if (!_buttons.TryGetValue(name, out button))
            {
                button = new VirtualButton();
                _buttons.Add(name, button);
            }

            return button;
        }

        /// <summary>
        /// A named axis holding the last value set.
        /// </summary>
        public class VirtualAxis
        {
            private float _value;

            public VirtualAxis(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            public float GetValue { get { return _value; } }

            public void Update(float value)
            {
                _value = value;
            }
        }

        private class VirtualButton
        {
            public bool IsPressed;
            public int LastPressedFrame = -5;
            public int LastReleasedFrame = -5;
            public bool IsActive = true;
            public string DisplayName;
            public Action<bool> ActiveCallBack;
            public Action<string> NameCallBack;
        }
    }
}
