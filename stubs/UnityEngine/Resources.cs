// Stand-in for the Unity engine (headless): Resources and TextAsset. A path answers, in this order, the
// prefab or asset the host registered (UnityHost.RegisterPrefab), a file of Resources/ as a
// TextAsset (the file's name less its last extension is the path), and for a form that asks for a
// type, a blank object of that type (missing art); else null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_Text;

        internal TextAsset(string text) { m_Text = text; }

        public string text { get { return m_Text; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static string root;

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = UnityHost.Prefab(path);
            if (found is not null && systemTypeInstance.IsInstanceOfType(found)) return found;
            found = LoadFile(path);
            if (found is not null && systemTypeInstance.IsInstanceOfType(found)) return found;
            // Unity's Load gives null for a missing path, but past this check a typed request gets
            // a blank object instead. The blank is kept under the type name and the path, so every
            // later load of that pair returns the same object until Forget clears the cache.
            if (systemTypeInstance == typeof(Object)) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            if (!loaded.TryGetValue(key, out found))
            {
                found = Blank(systemTypeInstance);
                if (found is null) return null;
                found.name = Path.GetFileName(path);
                loaded[key] = found;
            }
            return found;
        }

        // The registered prefabs and the files directly in that folder.
        public static Object[] LoadAll(string path)
        {
            string folder = path.TrimEnd('/');
            SortedDictionary<string, Object> all = new SortedDictionary<string, Object>(StringComparer.Ordinal);
            foreach (string p in UnityHost.PrefabPaths())
                if (string.Equals(Folder(p), folder, StringComparison.OrdinalIgnoreCase)) all[p] = UnityHost.Prefab(p);
            string dir = Root() == null ? null : Path.Combine(Root(), folder);
            if (dir != null && Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                    string p = (folder.Length > 0 ? folder + "/" : "") + Path.GetFileNameWithoutExtension(file);
                    if (!all.ContainsKey(p)) all[p] = LoadFile(p);
                }
            }
            return new List<Object>(all.Values).ToArray();
        }

        /// <summary>
        /// Frees nothing and returns an operation already finished at progress 1, where Unity
        /// unloads unused assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

        internal static void Forget() { loaded.Clear(); }

        static string Folder(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? "" : path.Substring(0, slash);
        }

        static TextAsset LoadFile(string path)
        {
            Object cached;
            if (loaded.TryGetValue(path, out cached)) return (TextAsset)cached;
            string dir = Root() == null ? null : Path.Combine(Root(), Folder(path));
            if (dir == null || !Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)
                    || !string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) continue;
                TextAsset asset = new TextAsset(File.ReadAllText(file)) { name = name };
                loaded[path] = asset;
                return asset;
            }
            return null;
        }

        // The folder Resources, found upwards from the program's folder or the current one.
        static string Root()
        {
            if (root != null) return root;
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "Resources");
                    if (Directory.Exists(candidate)) return root = candidate;
                }
            return null;
        }

        // A new object of the type: a prefab-like GameObject, else the type's simplest constructor
        // with default arguments.
        static Object Blank(Type type)
        {
            if (type == typeof(GameObject)) return UnityHost.BuildPrefab(() => new GameObject());
            ConstructorInfo best = null;
            foreach (ConstructorInfo c in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (best == null || c.GetParameters().Length < best.GetParameters().Length) best = c;
            if (type.IsAbstract) return null;
            if (best == null) return (Object)RuntimeHelpers.GetUninitializedObject(type);
            ParameterInfo[] ps = best.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            return (Object)best.Invoke(args);
        }
    }
}
