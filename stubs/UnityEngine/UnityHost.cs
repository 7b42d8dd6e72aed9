// Stand-in for the Unity engine (headless): the core part of UnityHost, through which the host (the
// Player or a test) registers scenes and prefabs and runs frames; and the frame loop itself, which
// calls the scripts' messages by reflection the way Unity does. A frame: time advances by
// FrameTime*timeScale; Input; Start (before a script's first Update; an IEnumerator Start runs as a
// coroutine); FixedUpdate (not while timeScale is 0); Update; due Invoke timers; coroutines;
// LateUpdate; OnPreRender/OnPostRender on camera objects; OnGUI; Destroy; a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public string name;
            public double due;
            public float repeat;
            public bool repeating;
            public bool cancelled;
            public long seq;
        }

        const double Epsilon = 1e-5;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static int defer, buildingPrefab, frame;
        static long invokeSeq;
        static double unscaledTime;
        static bool inFrame, dirty;
        static string pendingLevel, asyncLevel;
        static AsyncOperation asyncOperation;

        // The unscaled time a frame takes.
        public static float FrameTime { get; set; } = 0.02f;

        // Raised with the scene's name after its builder ran.
        public static event Action<string> SceneLoaded;

        // An exception thrown by a script's message, Invoke or coroutine; Unity logs it and goes on,
        // and so does this loop (it also writes it to standard error).
        public static event Action<Exception> ScriptException;

        public static string LoadedLevel { get; private set; }

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // Forgets every object, timer, coroutine, the clock and the loaded level (registrations stay).
        public static void Reset(string persistentDataPath = null)
        {
            foreach (GameObject go in objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            prefabs.Clear();
            Resources.Forget();
            defer = buildingPrefab = frame = 0;
            unscaledTime = 0;
            inFrame = dirty = false;
            pendingLevel = asyncLevel = null;
            asyncOperation = null;
            LoadedLevel = null;
            QuitRequested = false;
            Time.s_Time = 0;
            Time.s_DeltaTime = 0f;
            Time.timeScale = 1f;
            Input.ResetState();
            GUI.ResetState();
            Application.SetPersistentDataPath(persistentDataPath);
            PlayerPrefs.Reload();
        }

        // The builder creates the scene's objects; their Awake and OnEnable run when it returns.
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Resources.Load(path) answers the object built (once); a prefab stays out of the scene.
        public static void RegisterPrefab(string path, Func<Object> build)
        {
            prefabBuilders[path] = build;
            prefabs.Remove(path);
        }

        public static void LoadFirstScene(string name) { DoLoad(name); }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Step();
        }

        // Frames until that much unscaled time has passed.
        public static void RunSeconds(float seconds)
        {
            double end = unscaledTime + seconds - Epsilon;
            while (unscaledTime < end) Step();
        }

        public static void Step()
        {
            inFrame = true;
            try
            {
                frame++;
                // Every frame's deltaTime is the fixed FrameTime times timeScale, for example 0.02
                // × 0.5 = 0.01, and 0 while timeScale is 0. Unity instead measures the real time
                // the previous frame took, so frame times here never vary unless FrameTime is
                // changed.
                Time.s_DeltaTime = FrameTime * Time.timeScale;
                Time.s_Time += Time.s_DeltaTime;
                unscaledTime += FrameTime;
                Input.BeginFrame();
                for (int i = 0; i < behaviours.Count; i++)
                {
                    MonoBehaviour b = behaviours[i];
                    if (!b.m_Live || b.m_Started || b.m_Destroyed) continue;
                    b.m_Started = true;
                    IEnumerator routine = Call(b.m_Info.Start, b, null) as IEnumerator;
                    if (routine != null && b.m_GameObject.activeInHierarchy) StartCoroutine(b, routine);
                }
                // In this stub, FixedUpdate runs exactly once per frame while timeScale is above
                // 0. Unity runs it zero or more times per frame, on its own fixed timestep, as
                // many times as the elapsed time calls for.
                if (Time.timeScale > 0f) Phase(ScriptInfo.FixedUpdate, false);
                Phase(ScriptInfo.Update, false);
                RunInvokes();
                RunCoroutines();
                Phase(ScriptInfo.LateUpdate, false);
                Phase(ScriptInfo.OnPreRender, true);
                Phase(ScriptInfo.OnPostRender, true);
                GUI.BeginFrame();
                // In this stub, OnGUI is called once per frame, between GUI.BeginFrame and
                // GUI.EndFrame. Unity calls it several times a frame, once per GUI event such as
                // layout, repaint and each input event.
                Phase(ScriptInfo.OnGUI, false);
                GUI.EndFrame();
                RunDestroys();
                RunLoads();
                if (dirty)
                {
                    objects.RemoveAll(go => go.m_Destroyed);
                    behaviours.RemoveAll(b => b.m_Destroyed);
                    dirty = false;
                }
                coroutines.RemoveAll(c => c.m_Done);
                invokes.RemoveAll(e => e.cancelled);
            }
            finally { inFrame = false; }
        }

        static void Phase(int message, bool camerasOnly)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.m_Live || !b.m_Started || b.m_Destroyed) continue;
                MethodInfo m = b.m_Info.Messages[message];
                if (m == null) continue;
                if (camerasOnly)
                {
                    Camera cam = b.m_GameObject.GetComponent<Camera>();
                    if (cam is null || !cam.enabled) continue;
                }
                Call(m, b, null);
            }
        }

        // ---- scenes and prefabs ----

        internal static void LoadLevel(string name)
        {
            if (inFrame) pendingLevel = name;
            else DoLoad(name);
        }

        // The scene loads over a few frames; isDone once it is built.
        internal static AsyncOperation LoadLevelAsync(string name)
        {
            asyncLevel = name;
            return asyncOperation = new AsyncOperation();
        }

        static void RunLoads()
        {
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                pendingLevel = null;
                DoLoad(name);
            }
            if (asyncOperation == null) return;
            if (asyncOperation.progress < 0.9f)
            {
                // In this stub, progress climbs by a fixed 0.45 at the end of each frame: 0 to
                // 0.45, then to 0.9. On the third frame that ends after the call, the scene is
                // built and isDone turns true. In Unity, progress follows the real loading work.
                asyncOperation.progress = Math.Min(0.9f, asyncOperation.progress + 0.45f);
                return;
            }
            AsyncOperation op = asyncOperation;
            asyncOperation = null;
            DoLoad(asyncLevel);
            op.progress = 1f;
            op.isDone = true;
        }

        // The scene's objects go (not those kept by DontDestroyOnLoad, nor their children), then the
        // builder runs with the scene's render settings; an unknown name leaves an empty scene.
        static void DoLoad(string name)
        {
            bool was = inFrame;
            inFrame = true;
            Action build;
            bool found = scenes.TryGetValue(name, out build);
            try
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent is null && !go.m_DontDestroy) DestroyNow(go);
                LoadedLevel = name;
                if (found)
                {
                    RenderSettings.Load();
                    BeginDefer();
                    try { build(); }
                    finally { EndDefer(); }
                    foreach (MonoBehaviour b in behaviours.ToArray()) Refresh(b);
                }
                else Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            }
            finally { inFrame = was; }
            if (found && SceneLoaded != null) SceneLoaded(name);
        }

        internal static Object Prefab(string path)
        {
            Object built;
            if (prefabs.TryGetValue(path, out built)) return built;
            Func<Object> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            built = BuildPrefab(build);
            if (built is not null && (string.IsNullOrEmpty(built.name) || built.name == "New Game Object"))
                built.name = path.Substring(path.LastIndexOf('/') + 1);
            prefabs[path] = built;
            return built;
        }

        internal static IEnumerable<string> PrefabPaths() { return new List<string>(prefabBuilders.Keys); }

        // Objects created meanwhile belong to a prefab: out of the scene, never awake.
        internal static Object BuildPrefab(Func<Object> build)
        {
            buildingPrefab++;
            try { return build(); }
            finally { buildingPrefab--; }
        }

        // ---- objects ----

        internal static void AddObject(GameObject go)
        {
            if (buildingPrefab > 0) go.m_Prefab = true;
            else objects.Add(go);
        }

        internal static List<GameObject> SceneObjects() { return objects; }

        internal static Component CreateComponent(Type type) { return (Component)Activator.CreateInstance(type, true); }

        internal static void AddBehaviour(MonoBehaviour b)
        {
            b.m_Info = ScriptInfo.Get(b.GetType());
            behaviours.Add(b);
        }

        // Active objects only; components of disabled scripts too.
        internal static Object[] FindObjects(Type type, bool firstOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                else
                    foreach (Component c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
                if (firstOnly && found.Count > 0) break;
            }
            // Typed as asked, as Unity does: callers cast the result to T[].
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        // While deferred (a scene or a copy being built), scripts get no Awake/OnEnable yet.
        internal static void BeginDefer() { defer++; }
        internal static void EndDefer() { defer--; }

        // Brings a script's state in line with its object's: Awake once the object is active,
        // OnEnable/OnDisable as it goes live or not; an inactive object's coroutines stop.
        internal static void Refresh(MonoBehaviour b)
        {
            GameObject go = b.m_GameObject;
            if (defer > 0 || b.m_Destroyed || go is null || go.m_Prefab) return;
            bool active = go.activeInHierarchy;
            if (active && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b.m_Info.Awake, b, null);
                if (b.m_Destroyed) return;
                active = go.activeInHierarchy;
            }
            bool live = active && b.m_Enabled && b.m_Awoken;
            if (live != b.m_Live)
            {
                b.m_Live = live;
                Call(live ? b.m_Info.OnEnable : b.m_Info.OnDisable, b, null);
            }
            if (!active) StopCoroutines(b);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (defer > 0 || go.m_Prefab) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Refresh(mb);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                RefreshTree(child.m_GameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is not null) destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
        }

        static void RunDestroys()
        {
            double now = Time.s_Time + Epsilon;
            for (int i = 0; i < destroys.Count; i++)
            {
                if (destroys[i].Value > now) continue;
                Object obj = destroys[i].Key;
                destroys.RemoveAt(i--);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            dirty = true;
            if (obj is GameObject go)
            {
                go.m_Transform.AttachTo(null);
                DestroyTree(go);
            }
            else if (obj is Transform)
                Debug.Log("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
        }

        /// <summary>
        /// In this stub, destroying a script calls OnDisable if it was live, stops its coroutines
        /// and cancels its Invoke timers, but calls no OnDestroy. Unity sends OnDestroy to a
        /// destroyed script that had been awoken.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb is not null)
            {
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    Call(mb.m_Info.OnDisable, mb, null);
                }
                StopCoroutines(mb);
                CancelInvokes(mb, null);
            }
            c.m_Destroyed = true;
        }

        // SendMessage: the method on every script of an active object (none: logged).
        internal static void Send(GameObject go, string methodName, object value, bool hasValue)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is null || mb.m_Destroyed) continue;
                MethodInfo m = mb.m_Info.Message(methodName);
                if (m == null) continue;
                received = true;
                Call(m, mb, m.GetParameters().Length == 0 ? null : new object[] { hasValue ? value : null });
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour target, MethodInfo method, string name, float delay, float repeat, bool repeating)
        {
            invokes.Add(new InvokeEntry
            {
                target = target, method = method, name = name, due = Time.s_Time + delay,
                repeat = repeat, repeating = repeating, seq = ++invokeSeq
            });
        }

        internal static void CancelInvokes(MonoBehaviour target, string name)
        {
            foreach (InvokeEntry e in invokes)
                if (ReferenceEquals(e.target, target) && (name == null || e.name == name)) e.cancelled = true;
        }

        // Timers run on scaled time, whether the script is enabled or not, in order of due time.
        static void RunInvokes()
        {
            double now = Time.s_Time + Epsilon;
            List<InvokeEntry> due = null;
            foreach (InvokeEntry e in invokes)
                if (!e.cancelled && e.due <= now) (due ?? (due = new List<InvokeEntry>())).Add(e);
            if (due == null) return;
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (InvokeEntry e in due)
            {
                if (e.cancelled) continue;
                if (e.target.m_Destroyed) { e.cancelled = true; continue; }
                if (e.repeating) e.due += e.repeat;
                else e.cancelled = true;
                Call(e.method, e.target, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the routine to its next yield; it resumes in a later frame once what it yielded is done.
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || c.m_Done)
            {
                c.m_Done = true;
                return;
            }
            c.m_Wait = c.m_Routine.Current;
            c.m_ResumeFrame = frame + 1;
        }

        static void RunCoroutines()
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = coroutines[i];
                if (c.m_Done || frame < c.m_ResumeFrame) continue;
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
                object wait = c.m_Wait;
                // Only these three kinds of yielded value are waited on here; any other value
                // counts as ready, so the coroutine resumes on the next frame. A yielded
                // WaitForSeconds therefore waits one frame here, while in Unity it waits the given
                // number of scaled seconds.
                bool ready = wait is AsyncOperation op ? op.isDone
                    : wait is WWW www ? www.isDone
                    : wait is Coroutine other ? other.m_Done
                    : true;
                if (ready) Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.m_Owner, owner)) c.m_Done = true;
        }

        // ---- calling scripts ----

        internal static object Call(MethodInfo method, object target, object[] args)
        {
            if (method == null) return null;
            try { return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
            if (ScriptException != null) ScriptException(e);
        }
    }

    // The messages of a script class, found by reflection (any access, in the class or its bases) and
    // cached per class.
    sealed class ScriptInfo
    {
        internal const int Update = 0, FixedUpdate = 1, LateUpdate = 2, OnGUI = 3, OnPreRender = 4, OnPostRender = 5;
        static readonly string[] messageNames = { "Update", "FixedUpdate", "LateUpdate", "OnGUI", "OnPreRender", "OnPostRender" };
        static readonly Dictionary<Type, ScriptInfo> cache = new Dictionary<Type, ScriptInfo>();

        readonly Type type;
        readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        readonly Dictionary<string, MethodInfo> receivers = new Dictionary<string, MethodInfo>();
        internal readonly MethodInfo Awake, Start, OnEnable, OnDisable;
        internal readonly MethodInfo[] Messages;

        ScriptInfo(Type type)
        {
            this.type = type;
            Awake = Method("Awake");
            Start = Method("Start");
            OnEnable = Method("OnEnable");
            OnDisable = Method("OnDisable");
            Messages = new MethodInfo[messageNames.Length];
            for (int i = 0; i < messageNames.Length; i++) Messages[i] = Method(messageNames[i]);
        }

        internal static ScriptInfo Get(Type type)
        {
            ScriptInfo info;
            if (!cache.TryGetValue(type, out info)) cache[type] = info = new ScriptInfo(type);
            return info;
        }

        // A method of that name without parameters (messages, Invoke, StartCoroutine(string)).
        internal MethodInfo Method(string name)
        {
            MethodInfo m;
            if (!methods.TryGetValue(name, out m)) methods[name] = m = Find(name, 0);
            return m;
        }

        // A method of that name with no parameter or one (SendMessage).
        internal MethodInfo Message(string name)
        {
            MethodInfo m;
            if (!receivers.TryGetValue(name, out m)) receivers[name] = m = Find(name, 1);
            return m;
        }

        MethodInfo Find(string name, int maxParameters)
        {
            for (Type k = type; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParameters) return m;
            return null;
        }
    }
}
