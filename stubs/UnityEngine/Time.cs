// Stand-in for the Unity engine (headless): Time, the frame loop's clock. Each frame advances it by
// UnityHost.FrameTime times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static float s_DeltaTime;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float timeScale { get; set; } = 1f;
    }
}
