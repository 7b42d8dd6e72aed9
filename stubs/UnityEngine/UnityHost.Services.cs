// Stand-in for the Unity engine (headless): the services part of UnityHost, through which the host
// plays the device: keys, mouse, touches, tilt, clicks on immediate-mode GUI buttons, the screen
// size, and where WWW requests go.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        // Down (GetKeyDown and GetKey true) during the next frame, released after it.
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void PressKey(string name) { Input.Press(Input.Key(name)); }

        // Held from the next frame until released.
        public static void HoldKey(KeyCode key, bool down) { Input.Hold(key, down); }

        // GUI.Button / GUILayout.Button with this caption returns true once in the next OnGUI pass.
        public static void ClickGui(string caption) { GUI.QueueClick(caption); }

        // From the next frame on; the button's press and release show in GetMouseButtonDown/Up.
        public static void SetMouse(Vector3 position, bool button0Down) { Input.SetMouse(position, button0Down); }

        // Input.touches during the next frame only.
        public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

        // Input.acceleration from now on: the device held tilted so.
        public static void SetAcceleration(Vector3 tilt) { Input.acceleration = tilt; }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // Host name in the code -> "address:port" on this machine; from $UNITY_WWW_HOST_MAP
        // ("host=127.0.0.1:8089;host2=...").
        public static readonly Dictionary<string, string> WwwHostMap = ReadHostMap(Environment.GetEnvironmentVariable("UNITY_WWW_HOST_MAP"));

        static Dictionary<string, string> ReadHostMap(string setting)
        {
            Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string entry in (setting ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq > 0) map[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
            }
            return map;
        }
    }
}
