// Stand-in for the Unity engine (headless): Debug. Log prints to standard output; this is not a
// debug build.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }
}
