// Stand-in for the Unity engine (headless): Input, the device's keys, mouse, touches and tilt as the
// host sets them through UnityHost (PressKey, HoldKey, SetMouse, SetTouches, SetAcceleration); read
// once a frame, the tilt as it stands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, G = 103, H = 104, T = 116 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> current = new HashSet<KeyCode>();
        static Vector3 pendingMouse, mouse, mouseDelta;
        static bool pendingButton, button, lastButton;
        static Touch[] pendingTouches;
        static Touch[] currentTouches = new Touch[0];

        public static bool GetKey(KeyCode key) { return current.Contains(key); }
        public static bool GetKey(string name) { return current.Contains(Key(name)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int b) { return b == 0 && button; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && button && !lastButton; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && !button && lastButton; }

        // "Mouse X"/"Mouse Y": the mouse movement of this frame times the usual sensitivity 0.1.
        public static float GetAxis(string axis)
        {
            if (axis == "Mouse X") return mouseDelta.x * 0.1f;
            if (axis == "Mouse Y") return mouseDelta.y * 0.1f;
            return 0f;
        }

        public static Touch[] touches { get { return currentTouches; } }

        // The device's tilt: gravity in the device's axes, in g.
        public static Vector3 acceleration { get; internal set; }

        // A key name as Unity writes it ("g", "escape", "space").
        internal static KeyCode Key(string name)
        {
            KeyCode key;
            if (name == null || !Enum.TryParse(name, true, out key) || char.IsDigit(name[0]))
                throw new ArgumentException("Input Key named: " + name + " is unknown");
            return key;
        }

        internal static void Press(KeyCode key) { pendingDown.Add(key); }

        internal static void Hold(KeyCode key, bool isDown)
        {
            if (!isDown) held.Remove(key);
            else if (held.Add(key)) pendingDown.Add(key);
        }

        internal static void SetMouse(Vector3 position, bool button0Down)
        {
            pendingMouse = position;
            pendingButton = button0Down;
        }

        internal static void SetTouches(Touch[] list) { pendingTouches = list ?? new Touch[0]; }

        // Called by the frame loop at the start of each frame: what the host set since the last frame
        // takes effect; a pressed key and the touches given are seen during this frame only.
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pendingDown);
            current.Clear();
            current.UnionWith(held);
            current.UnionWith(pendingDown);
            pendingDown.Clear();
            mouseDelta = pendingMouse - mouse;
            mouse = pendingMouse;
            lastButton = button;
            button = pendingButton;
            currentTouches = pendingTouches ?? new Touch[0];
            pendingTouches = null;
        }

        internal static void ResetState()
        {
            held.Clear(); pendingDown.Clear(); down.Clear(); current.Clear();
            pendingMouse = mouse = mouseDelta = Vector3.zero;
            pendingButton = button = lastButton = false;
            pendingTouches = null;
            currentTouches = new Touch[0];
            acceleration = Vector3.zero;
        }
    }
}
