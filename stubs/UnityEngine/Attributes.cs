// Stand-in for the Unity engine (headless): the script attributes, ScriptableObject, and the
// UnityEngine.UI, UnityEngine.SceneManagement and TMPro namespaces (imported, nothing used from them).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }

        public Type type { get; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}

namespace UnityEngine.UI
{
    // A type so that the namespace exists in the compiled stand-in.
    internal static class Placeholder { }
}

namespace UnityEngine.SceneManagement
{
    internal static class Placeholder { }
}

namespace TMPro
{
    internal static class Placeholder { }
}
