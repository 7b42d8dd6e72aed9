// Stand-in for the Unity engine (headless): PlayerPrefs. Values live in memory; Save() writes them as
// JSON to playerprefs.json under Application.persistentDataPath, where the next start (Reload) reads
// them back; Application.Quit saves them, as Unity does when the game quits. Values set but not
// saved are lost then.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Store Values
        {
            get
            {
                if (store == null) Reload();
                return store;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values.strings.Remove(key);
            Values.ints[key] = value;
        }

        public static string GetString(string key)
        {
            string value;
            return Values.strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values.ints.Remove(key);
            Values.strings[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        // Forgets what was not saved and reads the file of the current persistentDataPath.
        internal static void Reload()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }
    }
}
