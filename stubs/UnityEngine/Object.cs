// Stand-in for the Unity engine (headless): Object, the base of every engine object: its name, Unity's
// null semantics (a destroyed object compares equal to null and converts to false), Destroy at the end
// of the frame, DontDestroyOnLoad, Instantiate as a deep copy and the scene searches FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Gives engine objects Unity's identity rules and a reflection-based Instantiate. Equality and
    /// the bool conversion treat a destroyed object as null, while hashing stays by reference;
    /// destroying, scene searches and tree refresh go through UnityHost. Cloner copies a hierarchy
    /// in two passes: CopyObject builds every object and component and records them in one map,
    /// then CopyFields fills the fields, so any reference into the copied hierarchy resolves to its
    /// copy. All of this runs between BeginDefer and EndDefer, before RefreshTree.
    /// </summary>
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        // A component shares its GameObject's name.
        public string name
        {
            get
            {
                Component c = this as Component;
                return c is not null && c.m_GameObject is not null ? c.m_GameObject.m_Name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c is not null && c.m_GameObject is not null) c.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        public static bool operator ==(Object x, Object y) { return Same(x, y); }
        public static bool operator !=(Object x, Object y) { return !Same(x, y); }
        public static implicit operator bool(Object o) { return o is not null && !o.m_Destroyed; }

        static bool Same(Object x, Object y)
        {
            if (x is null) return y is null || y.m_Destroyed;
            if (y is null) return x.m_Destroyed;
            return ReferenceEquals(x, y);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Same(this, (Object)other);
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        internal object CloneMemberwise() { return MemberwiseClone(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { UnityHost.ScheduleDestroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { UnityHost.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { UnityHost.DestroyNow(obj); }

        // Kept when another scene loads, with its children.
        public static void DontDestroyOnLoad(Object target)
        {
            // Any GameObject gets the flag here, a child as well, whereas Unity keeps only root
            // objects and just warns for a child.
            GameObject go = target as GameObject ?? (target is Component c ? c.m_GameObject : null);
            if (go is not null) go.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = UnityHost.FindObjects(type, true);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type) { return UnityHost.FindObjects(type, false); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, default(Vector3), default(Quaternion)); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, true, position, rotation);
        }
    }

    // Instantiate: the GameObject hierarchy with its components, fields copied by reflection the way
    // Unity serializes them (scripts: public and [SerializeField] fields of serializable types; engine
    // components: all their state); references into the copied hierarchy point at the copies.
    static class Cloner
    {
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original is null || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component oc ? oc.m_GameObject : null);
            if (source is null)
            {
                // Such an object is copied member by member with its references shared, so a list
                // in the copy is the original's list, whereas Unity's Instantiate serializes the
                // object and gives the copy its own lists and arrays.
                Object copy = (Object)original.CloneMemberwise();
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            UnityHost.BeginDefer();
            GameObject root;
            try
            {
                root = CopyObject(source, null, map, pairs);
                foreach (KeyValuePair<Component, Component> p in pairs)
                    CopyFields(p.Key, p.Value, map);
                root.name = source.name + "(Clone)";
                Transform t = root.transform;
                if (parent is not null) t.SetParent(parent, false);
                if (place)
                {
                    t.position = position;
                    t.rotation = rotation;
                }
            }
            finally { UnityHost.EndDefer(); }
            UnityHost.RefreshTree(root);
            if (original is Component) return (Object)map[original];
            return root;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            Transform st = src.transform;
            Transform dt = st.GetType() == typeof(Transform) ? dst.transform : (Transform)dst.AddComponent(st.GetType());
            map[st] = dt;
            dt.CopyLocal(st);
            if (parent is not null) dt.AttachTo(parent);
            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = UnityHost.CreateComponent(c.GetType());
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children.ToArray())
                CopyObject(child.m_GameObject, dt, map, pairs);
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map, IsEngine(f.DeclaringType), 0);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static bool IsEngine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal); }

        // The fields copied for a type: below the engine's own bookkeeping (Object, Component,
        // Behaviour, MonoBehaviour, Transform).
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] cached;
            if (fieldCache.TryGetValue(type, out cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component)
                 && k != typeof(Behaviour) && k != typeof(MonoBehaviour) && k != typeof(Transform); k = k.BaseType)
            {
                bool engine = IsEngine(k);
                foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Every auto-property backing field is copied here, even without the [field:
                    // SerializeField] that Unity's serialization requires.
                    if (engine || f.Name.EndsWith("k__BackingField", StringComparison.Ordinal)
                        || (!f.IsInitOnly && (f.IsPublic || HasSerializeField(f))))
                        list.Add(f);
                }
            }
            cached = list.ToArray();
            fieldCache[type] = cached;
            return cached;
        }

        static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(false))
                if (a.GetType().Name == "SerializeField") return true;
            return false;
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool engine, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o is not null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate || depth > 8) return Skip;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            Array array = v as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[v] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    object e = CopyValue(array.GetValue(i), map, engine, depth + 1);
                    if (e != Skip) copy.SetValue(e, i);
                }
                return copy;
            }
            // A dictionary is copied with its entries here, whereas Unity does not serialize
            // dictionaries.
            if ((v is IList || v is IDictionary) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t);
                map[v] = copy;
                if (v is IList list)
                {
                    foreach (object e in list)
                    {
                        object c = CopyValue(e, map, engine, depth + 1);
                        ((IList)copy).Add(c == Skip ? null : c);
                    }
                }
                else
                {
                    foreach (DictionaryEntry e in (IDictionary)v)
                    {
                        object c = CopyValue(e.Value, map, engine, depth + 1);
                        ((IDictionary)copy)[e.Key] = c == Skip ? null : c;
                    }
                }
                return copy;
            }
            if (t.Assembly == typeof(object).Assembly || !(engine || t.IsDefined(typeof(SerializableAttribute), false))) return Skip;
            object clone = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = clone;
            foreach (FieldInfo f in Fields(t))
            {
                object c = CopyValue(f.GetValue(v), map, engine || IsEngine(f.DeclaringType), depth + 1);
                if (c != Skip) f.SetValue(clone, c);
            }
            return clone;
        }
    }
}
