// Stand-in for the Unity engine (headless): Transform and RectTransform, the place of an object in
// the hierarchy. World pose = parent's world pose * local pose (position, rotation, scale), with real
// quaternion math; foreach over a Transform gives its direct children in order.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform() { }

        // A rotation is kept a unit quaternion, as Unity does (a script may zero parts of one).
        static Quaternion Unit(Quaternion q)
        {
            float n = Quaternion.Dot(q, q);
            return n > 0.9999f && n < 1.0001f ? q : Quaternion.Normalized(q);
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = Unit(value); } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = Unit(m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        /// <summary>
        /// forward, right and up can only be read here, while Unity also lets a script set them to
        /// turn the object toward a direction.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalRotation * Vector3.Scale(m_LocalScale, point) + m_LocalPosition;
            return m_Parent is null ? p : m_Parent.TransformPoint(p);
        }

        /// <summary>
        /// Internal here, so scripts cannot call it, whereas Unity's InverseTransformPoint is
        /// public.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (m_Parent is null ? point : m_Parent.InverseTransformPoint(point)) - m_LocalPosition;
            return Divide(Quaternion.Inverse(m_LocalRotation) * p, m_LocalScale);
        }

        static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x != 0f ? v.x / s.x : v.x, s.y != 0f ? v.y / s.y : v.y, s.z != 0f ? v.z / s.z : v.z);
        }

        // Along the object's own axes.
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        // About the object's own axes.
        public void Rotate(Vector3 eulerAngles) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            Vector3 p = position;
            Quaternion r = rotation;
            Vector3 s = lossyScale;
            AttachTo(parent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                m_LocalScale = m_Parent is null ? s : Divide(s, m_Parent.lossyScale);
            }
            UnityHost.RefreshTree(m_GameObject);
        }

        // Moves in the hierarchy, local values unchanged.
        internal void AttachTo(Transform parent)
        {
            if (m_Parent is not null) m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent is not null) parent.m_Children.Add(this);
        }

        internal void CopyLocal(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        // Takes the place of another transform of the same object (AddComponent<RectTransform>).
        internal void ReplaceInHierarchy(Transform old)
        {
            m_Parent = old.m_Parent;
            if (m_Parent is not null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(old)] = this;
            m_Children.AddRange(old.m_Children);
            foreach (Transform child in m_Children) child.m_Parent = this;
            old.m_Children.Clear();
        }

        public void SetAsFirstSibling()
        {
            if (m_Parent is null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        // A child by name, or a descendant by path ("Layout/LandingHelper"); inactive ones too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_Children)
                    if (child.m_GameObject.name == part) { next = child; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        // Like Unity's, the enumerator reads the live child list by index.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }

        /// <summary>
        /// Both are plain stored values tied to nothing else: unlike Unity, setting
        /// anchoredPosition does not move localPosition, and sizeDelta gives the object no size.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
