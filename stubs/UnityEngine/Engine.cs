// Part of the engine stand-in, not a Unity type: the player loop a host steps (lifecycle messages, coroutines, Invoke, destroy, scene loads) and what the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<GameObject> s_assets = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<string> s_sceneOrder = new List<string>();
        static readonly List<KeyValuePair<string, AsyncOperation>> s_levelLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static int s_buildingPrefab;
        static bool s_inStep, s_inEndOfFrame;
        static float s_fixedTime;

        sealed class Invocation { public MonoBehaviour Owner; public string Method; public float Due, Rate; public bool Done; }

        /// <summary>Folder Resources.Load reads &lt;path&gt;.txt from.</summary>
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Where Debug.Log, print and caught script exceptions go.</summary>
        public static Action<string> Log { get; set; } = Console.WriteLine;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }
        /// <summary>The last 1000 exceptions thrown by script callbacks; like Unity, the loop logs them and goes on.</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        /// <summary>Raised after a scene builder has run.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>What Resources.Load(path) returns when no text file holds the path; built once, kept as an inactive prefab.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { s_prefabBuilders[path] = build; s_prefabs.Remove(path); }
        /// <summary>What Application.LoadLevel(name) builds; the index of LoadLevel(int) is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!s_scenes.ContainsKey(name)) s_sceneOrder.Add(name);
            s_scenes[name] = build;
        }

        /// <summary>One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene loads.</summary>
        public static void Step(float deltaTime)
        {
            s_inStep = true;
            try
            {
                Time.Advance(deltaTime);
                RunStarts();
                s_fixedTime += Time.deltaTime;
                // At most five FixedUpdate passes run per frame, and any leftover above one step
                // is dropped. With fixedDeltaTime 0.02, a 0.2 frame runs five passes, and the
                // remaining 0.1 is reset to zero. Unity bounds catch-up by Time.maximumDeltaTime
                // instead.
                for (int i = 0; i < 5 && s_fixedTime >= Time.fixedDeltaTime; i++)
                {
                    s_fixedTime -= Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                }
                if (s_fixedTime > Time.fixedDeltaTime) s_fixedTime = 0f;
                Broadcast("Update");
                Collider.RaiseTriggers();
                RunInvokes();
                RunCoroutines(false);
                Broadcast("LateUpdate");
                GUI.BeginPass();
                Broadcast("OnGUI");
                s_inEndOfFrame = true;
                RunCoroutines(true);
                s_inEndOfFrame = false;
                RunDestroys();
                RunLevelLoads();
                Input.NextFrame();
                s_objects.RemoveAll(g => g._destroyed);
                s_behaviours.RemoveAll(b => b._destroyed);
            }
            finally { s_inStep = false; s_inEndOfFrame = false; }
        }

        /// <summary>Presses the OnGUI button with that label: GUILayout.Button returns true for it in the next pass. False when the last pass drew no such button.</summary>
        public static bool PressGUIButton(string label) { return GUI.Press(label); }

        /// <summary>Drops every object, prefab, scene, coroutine, Invoke and PlayerPrefs value (and PlayerPrefs' file setting), and resets Time (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects) Kill(go);
            foreach (GameObject go in s_assets) Kill(go);
            s_objects.Clear(); s_assets.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            s_prefabBuilders.Clear(); s_prefabs.Clear(); s_scenes.Clear(); s_sceneOrder.Clear(); s_levelLoads.Clear();
            Resources.ClearCache();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.FilePath = null;
            Exceptions.Clear();
            SceneLoaded = null;
            QuitRequested = false;
            Application.loadedLevelName = null;
            s_fixedTime = 0f;
            Time.Reset();
        }

        static void Kill(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components) c._destroyed = true;
        }

        internal static void ReportException(Exception e)
        {
            if (Exceptions.Count >= 1000) Exceptions.RemoveAt(0);
            Exceptions.Add(e);
            Log?.Invoke("Exception: " + e);
        }

        // ---- objects ----

        internal static bool BuildingPrefab { get { return s_buildingPrefab > 0; } }

        internal static void Register(GameObject go) { (go._isAsset ? s_assets : s_objects).Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_objects.ToArray()) if (!go._destroyed) yield return go;
        }

        internal static IEnumerable<Object> FindAll(Type type, bool all)
        {
            List<GameObject> list = new List<GameObject>(s_objects);
            if (all) list.AddRange(s_assets);
            foreach (GameObject go in list)
            {
                if (go._destroyed || (!all && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go._components.ToArray())
                    if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindGameObject(string name)
        {
            string first = name.TrimStart('/'), rest = null;
            int slash = first.IndexOf('/');
            if (slash >= 0) { rest = first.Substring(slash + 1); first = first.Substring(0, slash); }
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != first) continue;
                if (rest == null) return go;
                if (go.transform.parent != null) continue;
                Transform t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static void ComponentAdded(Component c, bool wake = true)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.gameObject._isAsset) return;
            s_behaviours.Add(b);
            if (wake && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b._destroyed) return;
            if (!b._awoken) { b._awoken = true; Messages.Lifecycle(b, "Awake"); }
            if (b.enabled && !b._enableSent && !b._destroyed && b.gameObject.activeInHierarchy)
            {
                b._enableSent = true;
                Messages.Lifecycle(b, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b._enableSent) return;
            b._enableSent = false;
            Messages.Lifecycle(b, "OnDisable");
        }

        // The object's activeInHierarchy may have changed from 'was': Awake/OnEnable or OnDisable down the hierarchy.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go._isAsset || go._destroyed || go.activeInHierarchy == was) return;
            if (was) Deactivate(go); else Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b) Wake(b);
            foreach (Transform child in go.transform._children.ToArray())
                if (child.gameObject._activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b)
                {
                    Sleep(b);
                    StopCoroutines(b, null);
                }
            foreach (Transform child in go.transform._children.ToArray())
                if (child.gameObject._activeSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || b._destroyed || b.gameObject == null || b.gameObject._isAsset || !b._awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            // Outside Step a zero delay destroys at once, so later lines already see the object
            // gone, while Unity always defers Destroy until the current frame's update loop ends.
            if (!s_inStep && delay <= 0f) DestroyNow(obj);
            else s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go._isAsset) Deactivate(go);
                DestroyTree(go);
                Transform p = go.transform.parent;
                if (p != null) p._children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) { Sleep(b); if (b._awoken) Messages.Lifecycle(b, "OnDestroy"); Forget(b); }
                c._destroyed = true;
                c.gameObject?._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go._destroyed) return;
            foreach (Transform child in go.transform._children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b && !b._destroyed)
                {
                    if (b._awoken) Messages.Lifecycle(b, "OnDestroy");
                    Forget(b);
                }
            Kill(go);
        }

        static void Forget(MonoBehaviour b)
        {
            StopCoroutines(b, null);
            CancelInvoke(b, null);
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
                if (d.Value <= Time.time)
                {
                    s_destroys.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        // ---- player loop ----

        static bool Live(MonoBehaviour b) { return !b._destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b._started && b._awoken && Live(b))
                {
                    b._started = true;
                    Messages.Lifecycle(b, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (b._started && Live(b)) Messages.Lifecycle(b, message);
        }

        /// <summary>Sends a message such as OnApplicationPause(true) or OnApplicationQuit to every live script.</summary>
        public static void SendToAll(string message, object value = null)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b._destroyed && b.gameObject.activeInHierarchy)
                {
                    MethodInfo m = Messages.Find(b.GetType(), message, value);
                    if (m != null) Messages.Call(b, m, value);
                }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            s_invokes.Add(new Invocation { Owner = owner, Method = method, Due = Time.time + delay, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (Invocation i in s_invokes) if (i.Owner == (object)owner && (method == null || i.Method == method)) i.Done = true;
            s_invokes.RemoveAll(i => i.Done);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_invokes.Exists(i => !i.Done && i.Owner == (object)owner && (method == null || i.Method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_invokes.ToArray())
            {
                if (i.Done || i.Due > Time.time) continue;
                if (i.Owner._destroyed) { i.Done = true; continue; }
                if (i.Rate < 0f) i.Done = true;
                else i.Due = Math.Max(i.Due + i.Rate, Time.time + (i.Rate > 0f ? 0f : 1e-6f));
                MethodInfo m = Messages.Find(i.Owner.GetType(), i.Method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
                else Messages.Call(i.Owner, m, null);
            }
            s_invokes.RemoveAll(i => i.Done);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { _owner = owner, _name = name };
            c._stack.Push(routine);
            Advance(c);
            if (!c._done) s_coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in s_coroutines)
                if (c._owner == (object)owner && (name == null || c._name == name)) c._done = true;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested.
        static void Advance(Coroutine c)
        {
            while (!c._done)
            {
                IEnumerator top = c._stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { c._done = true; ReportException(e); return; }
                if (c._done) return;
                if (!more)
                {
                    c._stack.Pop();
                    if (c._stack.Count == 0) c._done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c._stack.Push(nested); continue; }
                c._wait = y;
                c._frame = Time.frameCount;
                c._inEndOfFrame = s_inEndOfFrame;
                if (y is WaitForSeconds w) c._resumeAt = Time.time + w._seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c._wait;
            if (y is WaitForEndOfFrame) return endOfFrame && (Time.frameCount > c._frame || !c._inEndOfFrame);
            if (endOfFrame) return false;
            if (y is WaitForSeconds) return Time.frameCount > c._frame && Time.time >= c._resumeAt;
            if (y is Coroutine co) return co._done;
            if (y is AsyncOperation op) return op.isDone;
            if (y is WWW www) return www.isDone;
            return Time.frameCount > c._frame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (!c._done && c._owner._destroyed) c._done = true;
                if (!c._done && Ready(c, endOfFrame)) Advance(c);
            }
            s_coroutines.RemoveAll(c => c._done);
        }

        // ---- resources and scenes ----

        internal static GameObject Prefab(string path)
        {
            if (s_prefabs.TryGetValue(path, out GameObject go) && go != null) return go;
            if (!s_prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            s_buildingPrefab++;
            try { go = build(); }
            finally { s_buildingPrefab--; }
            s_prefabs[path] = go;
            return go;
        }

        internal static IEnumerable<string> PrefabPaths() { return s_prefabBuilders.Keys; }

        internal static void LoadLevel(string name, bool additive, AsyncOperation op)
        {
            // During Step, and for every async load, the load is queued and finished in full at
            // the end of that Step, and the operation is marked done with progress 1. Unity runs
            // an async load in the background over later frames.
            if (s_inStep || op != null) s_levelLoads.Add(new KeyValuePair<string, AsyncOperation>(additive ? "+" + name : name, op));
            else DoLoadLevel(name, additive, null);
        }

        internal static string SceneName(int index) { return index >= 0 && index < s_sceneOrder.Count ? s_sceneOrder[index] : null; }

        static void RunLevelLoads()
        {
            // A load asked for while a scene loads (an additive load in Awake) is done in the same pass.
            while (s_levelLoads.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> l = s_levelLoads[0];
                s_levelLoads.RemoveAt(0);
                bool additive = l.Key.StartsWith("+");
                DoLoadLevel(additive ? l.Key.Substring(1) : l.Key, additive, l.Value);
            }
        }

        static void DoLoadLevel(string name, bool additive, AsyncOperation op)
        {
            if (!s_scenes.TryGetValue(name ?? "", out Action build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                if (op != null) { op.isDone = true; op.progress = 1f; }
                return;
            }
            if (!additive)
                foreach (GameObject go in SceneObjects())
                    if (go.transform.parent == null && !go._dontDestroy) DestroyNow(go);
            Application.loadedLevelName = name;
            try { build(); }
            catch (Exception e) { ReportException(e); }
            if (op != null) { op.isDone = true; op.progress = 1f; }
            SceneLoaded?.Invoke(name);
        }
    }
}
