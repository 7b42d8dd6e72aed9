// Stand-in for the Unity engine (headless): the immediate-mode GUI (GUI, GUILayout). Nothing is drawn;
// a button returns true once for a click that the host queued with UnityHost.ClickGui(caption),
// and a text field returns the text it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle { }

    public class GUISkin : Object { }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        static readonly List<string> clicks = new List<string>();

        public static GUISkin skin { get; set; }
        public static bool enabled { get; set; } = true;

        public static bool Button(Rect position, string text) { return TakeClick(text); }

        // A disabled GUI takes no clicks.
        internal static bool TakeClick(string caption)
        {
            return enabled && clicks.Remove(caption);
        }

        internal static void QueueClick(string caption) { clicks.Add(caption); }

        // Around the OnGUI pass of a frame: each pass starts with the default state; clicks that no
        // button took are dropped at its end.
        internal static void BeginFrame()
        {
            enabled = true;
            skin = null;
        }

        internal static void EndFrame() { clicks.Clear(); }

        internal static void ResetState()
        {
            clicks.Clear();
            BeginFrame();
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void EndArea() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.TakeClick(text); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return text; }
        public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] options) { return password; }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }
}
