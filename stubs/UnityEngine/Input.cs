// Stand-in for Unity's Input, Touch, TouchPhase, KeyCode and Screen (UnityEngine): the caller sets keys, touches and the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> _downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> _upFrame = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static Touch[] _touches = new Touch[0];

        public static int touchCount
        {
            get { return _touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])_touches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return _downFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int frame;
            return _upFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        /// <summary>Stand-in only: presses or releases a key; GetKeyDown/GetKeyUp answer true during the next frame only.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == _held.Contains(key))
            {
                return;
            }
            if (down)
            {
                _held.Add(key);
                _downFrame[key] = Time.frameCount + 1;
            }
            else
            {
                _held.Remove(key);
                _upFrame[key] = Time.frameCount + 1;
            }
        }

        /// <summary>Stand-in only: the touches on the screen from now on (none for an empty call).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            _touches = (Touch[])touches.Clone();
        }

        internal static void Reset()
        {
            _held.Clear();
            _downFrame.Clear();
            _upFrame.Clear();
            _touches = new Touch[0];
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97
    }

    public static class Screen
    {
        /// <summary>Settable here, so a test can pick the device's size.</summary>
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
        }
    }
}
