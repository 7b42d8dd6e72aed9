// Stand-in for the Unity engine (headless): GameObject, an object of the scene (or of a prefab) with
// its Transform and components, its active flag, the global searches Find and FindGameObjectsWithTag,
// SendMessage to every script on it, and the Unity 4 shortcuts (renderer, rigidbody, camera).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Prefab;
        internal bool m_DontDestroy;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            UnityHost.AddObject(this);
        }

        public Transform transform { get { return m_Transform; } }
        /// <summary>
        /// Any string is taken as a tag here, where Unity throws for a tag that is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        // Active in the scene: itself and all its parents active (a prefab never is).
        public bool activeInHierarchy { get { return !m_Prefab && !m_Destroyed && ActiveChain; } }

        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_Transform; t is not null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            UnityHost.RefreshTree(this);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        // Awake and OnEnable of a script run at once when the object is active.
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.type != null && GetComponent(r.type) is null) AddComponent(r.type);
            Component c = UnityHost.CreateComponent(type);
            Transform t = c as Transform;
            // Any Transform type lands here, so adding a plain Transform also replaces the
            // existing one; Unity refuses a second Transform and adds nothing.
            if (t is not null)
            {
                // A RectTransform takes the place of the plain Transform.
                Transform old = m_Transform;
                t.m_GameObject = this;
                t.CopyLocal(old);
                t.ReplaceInHierarchy(old);
                m_Components[m_Components.IndexOf(old)] = t;
                old.m_Destroyed = true;
                m_Transform = t;
                return t;
            }
            Attach(c);
            if (c is MonoBehaviour mb) UnityHost.Refresh(mb);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_Prefab && c is MonoBehaviour mb) UnityHost.AddBehaviour(mb);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (c.GetType().Name == type && !c.m_Destroyed) return c;
            return null;
        }

        // On this object and its children, active ones only.
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || ActiveChain) Collect(m_Transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            foreach (Component c in t.m_GameObject.m_Components)
                if (c is T && !c.m_Destroyed) list.Add((T)(object)c);
            foreach (Transform child in t.m_Children)
                if (includeInactive || child.m_GameObject.m_ActiveSelf) Collect(child, includeInactive, list);
        }

        // The first active object with that name, or at that path ("a/b", "/root/child").
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            foreach (GameObject go in UnityHost.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                for (; i >= 0 && parts[i].Length > 0; i--)
                {
                    t = t.m_Parent;
                    if (t is null || t.m_GameObject.name != parts[i]) break;
                }
                if ((i < 0 || parts[i].Length == 0) && (!fromRoot || t.m_Parent is null)) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in UnityHost.SceneObjects())
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { UnityHost.Send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { UnityHost.Send(this, methodName, value, true); }
    }
}
