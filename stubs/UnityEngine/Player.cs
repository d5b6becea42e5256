// Stand-in for the Unity player: the host API that runs frames (Player.Step/Run/Reset), the lifecycle
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, destroys,
// Instantiate's deep copy and scene loads (UnityEngine.SceneManagement).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<(MonoBehaviour mb, string method, float time, float repeat)> s_Invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> s_Deferred;
        internal static Scene SceneForNewObjects = new Scene { name = "" };
        internal static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_PendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();

        /// <summary>Raised at the start of each frame, after Time and Input (EasyTouch turns touches into gestures here).</summary>
        internal static event Action EarlyUpdate;
        /// <summary>Raised by Reset so that stand-ins clear their static state.</summary>
        internal static event Action OnReset;

        internal static IEnumerable<GameObject> LiveObjects() { return s_Objects.ToArray().Where(g => !g.m_Destroyed && !g.m_IsAsset); }
        internal static void Register(GameObject go) { s_Objects.Add(go); }

        /// <summary>Runs the host's build with the lifecycle held back, then wakes what it made (Awake, OnEnable), as a scene load does.</summary>
        public static void Build(Action build)
        {
            if (s_Deferred != null) { build(); return; }
            s_Deferred = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                List<MonoBehaviour> list = s_Deferred;
                s_Deferred = null;
                foreach (MonoBehaviour mb in list) if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
                foreach (MonoBehaviour mb in list) if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
            }
        }

        /// <summary>Runs the static methods marked [RuntimeInitializeOnLoadMethod] of the game's assembly, as the player does at launch.</summary>
        public static void Launch(Assembly game)
        {
            foreach (Type t in game.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
        }

        /// <summary>Host API: the application loses or gets focus or is paused (OnApplicationFocus/OnApplicationPause).</summary>
        public static void SendToAll(string message, object value)
        {
            foreach (GameObject go in LiveObjects()) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            EarlyUpdate?.Invoke();
            Physics.Simulate();
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.m_Started && Runs(mb)) { mb.m_Started = true; Call(mb, "Start"); }
            // FixedUpdate is never called in this stub, and neither is OnGUI; Unity calls
            // FixedUpdate on each running MonoBehaviour at its fixed timestep before Update.
            foreach (MonoBehaviour mb in live) if (mb.m_Started && Runs(mb)) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is Behaviour b && !(c is MonoBehaviour) && b.enabled && !b.m_Destroyed) b.EngineUpdate(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && Runs(mb)) Call(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in s_Destroys.ToArray())
                if (d.time <= Time.time) { s_Destroys.Remove(d); DestroyNow(d.obj); }
            SceneManager.DoPendingLoads();
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_PendingLoads.Clear();
            s_Deferred = null;
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.timeScale = 1f;
            Application.HasQuit = false; Application.systemLanguage = SystemLanguage.English; Application.targetFrameRate = -1;
            Debug.Lines.Clear();
            PlayerPrefs.ResetState(); Resources.ResetState(); SceneManager.ResetState();
            Input.ResetState(); Screen.ResetState(); Physics.ResetState(); Random.ResetState();
            HedgehogTeam.EasyTouch.EasyTouch.ResetState(); Fabric.FabricManager.ResetState(); Fabric.EventManager.ResetState();
            Fabric.Answers.Answers.ResetState(); GooglePlayDownloader.ResetState(); AndroidJavaSide.ResetState();
            OnReset?.Invoke();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components) if (c is MonoBehaviour mb && mb.enabled && !mb.m_Destroyed) list.Add(mb);
            return list;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return s_Methods[(type, name)] = m;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            object r = Invoke(mb, m, null);
            if (r is IEnumerator e && name == "Start") StartCoroutine(mb, e, null);
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object r = Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            if (r is IEnumerator e) StartCoroutine(mb, e, null);
            return true;
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
            if (s_Deferred != null) { s_Deferred.Add(mb); return; }
            Awake(mb);
            Enable(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.m_Awoken) return;
            mb.m_Awoken = true;
            Call(mb, "Awake");
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.m_OnEnableCalled || !mb.enabled || mb.m_Destroyed) return;
            mb.m_OnEnableCalled = true;
            Call(mb, "OnEnable");
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (s_Deferred != null && !mb.m_Awoken) return;
            if (enabled) { Awake(mb); Enable(mb); } else Disable(mb);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            var list = new List<MonoBehaviour>();
            Gather(go.transform, list);
            if (active)
            {
                if (s_Deferred != null) { s_Deferred.AddRange(list); return; }
                foreach (MonoBehaviour mb in list) if (mb.gameObject.activeInHierarchy) Awake(mb);
                foreach (MonoBehaviour mb in list) if (mb.gameObject.activeInHierarchy) Enable(mb);
            }
            else
            {
                foreach (MonoBehaviour mb in list) Disable(mb);
                StopCoroutines(null, c => !c.m_Owner.gameObject.activeInHierarchy);
            }
        }

        static void Gather(Transform t, List<MonoBehaviour> list)
        {
            foreach (Component c in t.gameObject.m_Components) if (c is MonoBehaviour mb && !mb.m_Destroyed) list.Add(mb);
            foreach (Transform child in t.m_Children) if (child.gameObject.m_ActiveSelf) Gather(child, list);
        }

        internal static void QueueDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToArray().Reverse()) DestroyComponent(c);
                go.m_Destroyed = true;
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                s_Objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.gameObject.activeInHierarchy) Disable(mb);
                if (mb.m_Awoken) Call(mb, "OnDestroy");
                s_Invokes.RemoveAll(i => i.mb == mb);
                StopCoroutines(mb, x => true);
            }
            c.m_Destroyed = true;
        }

        internal static void MakeAsset(GameObject go)
        {
            go.m_IsAsset = true;
            foreach (Transform child in go.transform.m_Children) MakeAsset(child.gameObject);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) { s_Invokes.Add((mb, method, Time.time + time, repeat)); }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_Invokes.Any(i => i.mb == (object)mb && (method == null || i.method == method)); }

        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.time > Time.time + 1e-5f || !s_Invokes.Remove(inv) || inv.mb.m_Destroyed) continue;
                // A repeat rate below a thousandth of a second is raised to a thousandth here, so
                // the call repeats at most once per such step; Unity instead throws for an
                // InvokeRepeating rate of 0.00001 or less.
                if (inv.repeat >= 0) s_Invokes.Add((inv.mb, inv.method, inv.time + Math.Max(inv.repeat, 1e-3f), inv.repeat));
                MethodInfo m = FindMethod(inv.mb.GetType(), inv.method);
                if (m != null) Invoke(inv.mb, m, null);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if ((owner == null || co.m_Owner == (object)owner) && which(co)) { co.m_Stopped = true; s_Coroutines.Remove(co); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Stopped || co.m_Owner.m_Destroyed) { s_Coroutines.Remove(co); continue; }
                if ((co.m_Waiting is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && co.m_Frame == Time.frameCount)) continue;
                if (Waiting(co)) continue;
                Advance(co);
            }
        }

        static bool Waiting(Coroutine co)
        {
            switch (co.m_Waiting)
            {
                case WaitForSeconds _: return Time.time + 1e-5f < co.m_WaitUntil;
                case Coroutine inner: return !inner.m_Done && !inner.m_Stopped;
                case AsyncOperation op: return !op.isDone;
                case CustomYieldInstruction cy: return cy.keepWaiting;
                default: return false;
            }
        }

        static void Advance(Coroutine co)
        {
            co.m_Frame = Time.frameCount;
            while (co.m_Stack.Count > 0 && !co.m_Stopped)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch { s_Coroutines.Remove(co); co.m_Done = true; throw; }
                if (!more) { co.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.m_Stack.Push(nested); continue; }
                co.m_Waiting = y;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
                if (!Waiting(co) && y is CustomYieldInstruction) continue;
                return;
            }
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Scene before = SceneForNewObjects;
            SceneForNewObjects = SceneManager.GetActiveScene();
            try { Build(() =>
            {
                copy = CopyHierarchy(source, map);
                foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                copy.transform.localPosition = source.transform.localPosition;
                copy.transform.localRotation = source.transform.localRotation;
                copy.transform.localScale = source.transform.localScale;
                copy.name = source.name + "(Clone)";
                foreach (var pair in map) if (pair.Value is Component c) c.AfterClone();
            }); }
            finally { SceneForNewObjects = before; }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, hideFlags = source.hideFlags };
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            if (source.transform is RectTransform)
            {
                go.m_Components[0] = new RectTransform { m_GameObject = go };
                map[source.transform] = go.transform;
            }
            foreach (Component c in source.m_Components)
                if (!(c is Transform) && !c.m_Destroyed)
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.m_GameObject = go;
                    go.m_Components.Add(n);
                    map[c] = n;
                }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject cc = CopyHierarchy(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
                cc.transform.localScale = child.localScale;
            }
            foreach (Component c in go.m_Components) ComponentAdded(c);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    // Every instance field of the component and its base classes up to Component
                    // is copied here, private and non-serialized ones included, and only fields
                    // declared on MonoBehaviour itself are skipped. Unity's Instantiate copies
                    // only serialized fields and leaves the rest at the values the constructor
                    // gives.
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return v;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal static readonly Scene DontDestroy = new Scene { name = "DontDestroyOnLoad" };
        public string name { get; internal set; }
        /// <summary>
        /// Scenes compare by name here, so two loads of one scene give equal Scene values; Unity
        /// compares scenes by their handle, so each load there is a distinct Scene.
        /// </summary>
        public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
        public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return name == null ? 0 : name.GetHashCode(); }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static Scene s_Active = new Scene { name = "" };
        /// <summary>Host view: the scenes loaded so far, in order.</summary>
        public static readonly List<string> Loaded = new List<string>();

        internal static void ResetState() { s_Builders.Clear(); s_Active = new Scene { name = "" }; Loaded.Clear(); Player.SceneForNewObjects = s_Active; }

        /// <summary>Host API: what LoadScene(name) builds, since scenes are not written.</summary>
        public static void AddScene(string name, Action build) { s_Builders[name] = build; }

        public static Scene GetActiveScene() { return s_Active; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Player.s_PendingLoads.Add((sceneName, mode, null)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Player.s_PendingLoads.Add((sceneName, mode, op));
            return op;
        }

        internal static void DoPendingLoads()
        {
            foreach (var load in Player.s_PendingLoads.ToArray())
            {
                if (load.op != null && !load.op.allowSceneActivation) { load.op.progress = 0.9f; continue; }
                Player.s_PendingLoads.Remove(load);
                Load(load.name, load.mode);
                if (load.op != null) { load.op.progress = 1f; load.op.isDone = true; }
            }
        }

        /// <summary>Loads a scene at once: the host's first scene, or a load the game asked for at the end of a frame.</summary>
        public static void Load(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var scene = new Scene { name = name };
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Player.LiveObjects().ToArray())
                    if (go.m_Scene != Scene.DontDestroy && go.transform.m_Parent == null) Player.DestroyNow(go);
                s_Active = scene;
            }
            Loaded.Add(name);
            Scene before = Player.SceneForNewObjects;
            Player.SceneForNewObjects = scene;
            try
            {
                // A name the host did not add only logs a warning here, and a Single load has by
                // then already destroyed the old scene's root objects and made the new name
                // active; Unity logs an error and loads nothing for a scene missing from the
                // build.
                if (!s_Builders.TryGetValue(name, out Action build)) Debug.LogWarning("Scene '" + name + "' was not added by the host");
                else Player.Build(build);
            }
            finally { Player.SceneForNewObjects = mode == LoadSceneMode.Single ? scene : before; }
            // The level passed is the number of loads so far minus one, so the third load passes 2
            // whichever scene it was; Unity passes the scene's build index to OnLevelWasLoaded.
            if (mode == LoadSceneMode.Single) Player.SendToAll("OnLevelWasLoaded", Loaded.Count - 1);
        }
    }
}
