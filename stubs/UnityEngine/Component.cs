// Stand-in for the Unity engine (headless): Component, Behaviour and MonoBehaviour. The engine calls a
// script's Awake, Start, Update ... by reflection (see UnityHost), so none is declared here; Invoke,
// InvokeRepeating and coroutines run on the frame loop's clock.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject is null ? null : m_GameObject.m_Transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }

        // Unity 4 shortcuts.
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        // Turning a script on or off runs its OnEnable or OnDisable (when its object is active).
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) UnityHost.Refresh(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal ScriptInfo m_Info;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_Live;   // OnEnable delivered, OnDisable not yet

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { AddInvoke(methodName, time, 0f, false); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f) throw new ArgumentException("Invoke repeat rate has to be larger than 0.00001F");
            AddInvoke(methodName, time, repeatRate, true);
        }

        void AddInvoke(string methodName, float time, float repeatRate, bool repeating)
        {
            MethodInfo m = ScriptInfo.Get(GetType()).Method(methodName);
            if (m == null)
            {
                // A name with no matching method is only logged here with Debug.Log, a plain
                // message, where Unity reports the same text as an error.
                Debug.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            UnityHost.AddInvoke(this, m, methodName, time, repeatRate, repeating);
        }

        public void CancelInvoke() { UnityHost.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { UnityHost.CancelInvokes(this, methodName); }

        // Runs the routine at once up to its first yield; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                // Also logged as a plain message here; Unity logs this as an error. In both, null
                // is returned and the routine does not run.
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return UnityHost.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = ScriptInfo.Get(GetType()).Method(methodName);
            if (m == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine(UnityHost.Call(m, this, null) as IEnumerator);
        }

        public void StopAllCoroutines() { UnityHost.StopCoroutines(this); }
    }
}
