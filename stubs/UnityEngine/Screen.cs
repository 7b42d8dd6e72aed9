// Stand-in for the Unity engine (headless): Screen, the device's screen; its size is set by the host
// (UnityHost.SetScreen), 1280x720 by default.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
    }
}
