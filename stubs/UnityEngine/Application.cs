// Stand-in for the Unity engine (headless): Application (scene loading through UnityHost, OpenURL
// logged, Quit recorded after saving PlayerPrefs, an Android device, the persistent data folder),
// SystemInfo, RenderSettings (loaded with each scene: the defaults).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, BlackBerryPlayer, WP8Player, BB10Player }

    public static class Application
    {
        static string dataPath;

        public static void LoadLevel(string name) { UnityHost.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return UnityHost.LoadLevelAsync(name); }
        public static string loadedLevelName { get { return UnityHost.LoadedLevel; } }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { PlayerPrefs.Save(); UnityHost.QuitRequested = true; }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        // Default: $UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local application data.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) SetPersistentDataPath(null);
                return dataPath;
            }
        }

        internal static void SetPersistentDataPath(string path)
        {
            string setting = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
            dataPath = path ?? (string.IsNullOrEmpty(setting)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "flightsim-standin")
                : setting);
            Directory.CreateDirectory(dataPath);   // the device's data folder always exists
        }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogDensity { get; set; }
        public static Color fogColor { get; set; }

        internal static void Load()
        {
            fog = false;
            fogDensity = 0.01f;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }
}
