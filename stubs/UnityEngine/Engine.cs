// Stand-in for the Unity engine: the host API (scenes, prefabs, frame loop) and the message/lifecycle machinery, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 30f;

        internal static double GameTime;
        internal static float DeltaTime;
        internal static int FrameCount;
        internal static string ActiveSceneName = "";
        internal static readonly List<GameObject> RootList = new List<GameObject>();

        static readonly List<GameObject> prefabs = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static int deferDepth;     // > 0 while a scene or extra objects are being built: no Awake/OnEnable yet
        static int dispatchDepth;  // > 0 inside a frame, a message or a UnityEvent: Destroy and LoadScene wait

        public static bool QuitRequested { get; set; }
        public static List<Exception> LoggedExceptions { get; } = new List<Exception>();
        public static IEnumerable<GameObject> Roots => RootList.Where(g => !g.destroyed).ToArray();

        // ---- host API ----

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void Building(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) foreach (GameObject root in RootList.ToArray()) ActivateTree(root);
        }

        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name, false) { prefabRoot = true };
            prefabs.Add(go);
            return go;
        }

        public static Sprite BlankSprite(string name) =>
            Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));

        public static void Frame()
        {
            dispatchDepth++;
            try
            {
                FlushDestroys();
                FrameCount++;
                // Each frame advances time by exactly FrameStep, one thirtieth of a second,
                // whereas Unity's deltaTime is the measured length of the last frame.
                DeltaTime = FrameStep;
                GameTime += FrameStep;
                List<MonoBehaviour> live = LiveBehaviours();
                for (int pass = 0; pass < 10; pass++)
                {
                    var toStart = live.Where(mb => mb.enabledSent && !mb.started).ToList();
                    if (toStart.Count == 0) break;
                    foreach (MonoBehaviour mb in toStart)
                        if (!mb.destroyed && mb.enabledSent && !mb.started) { mb.started = true; Send(mb, "Start"); }
                    live = LiveBehaviours();
                }
                // Only Start and Update reach behaviours each frame; Unity also sends FixedUpdate
                // and LateUpdate, which this loop never calls.
                foreach (MonoBehaviour mb in live)
                    if (mb.started && !mb.destroyed && mb.enabledSent) Send(mb, "Update");
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.finished || c.lastFrame >= FrameCount || !c.Ready) continue;
                    if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.finished = true; continue; }
                    c.Step();
                }
                coroutines.RemoveAll(c => c.finished);
            }
            finally { dispatchDepth--; }
            FlushDestroys();
            FlushSceneLoad();
        }

        public static void Wait(float seconds)
        {
            double end = GameTime + seconds - 1e-6;
            while (GameTime < end) Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in RootList.Concat(prefabs).ToArray()) MarkDestroyed(go);
            RootList.Clear();
            prefabs.Clear();
            scenes.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingScene = null;
            deferDepth = dispatchDepth = 0;
            GameTime = 0;
            DeltaTime = 0;
            FrameCount = 0;
            ActiveSceneName = "";
            QuitRequested = false;
            LoggedExceptions.Clear();
            PlayerPrefs.Reload();
        }

        // ---- scenes ----

        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                var e = new ArgumentException($"Scene '{name}' couldn't be loaded because it has not been registered (Engine.RegisterScene).");
                // Outside any frame an unregistered name throws here, while Unity's scene loading
                // only logs an error.
                if (dispatchDepth == 0) throw e;
                LogException(e);
                return;
            }
            pendingScene = name;
            if (dispatchDepth == 0) FlushSceneLoad();
        }

        static void FlushSceneLoad()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in RootList.ToArray())
                if (!root.kept) DestroyNow(root);
            ActiveSceneName = name;
            Building(scenes[name]);
        }

        // ---- hierarchy bookkeeping ----

        internal static void AddRoot(GameObject go)
        {
            if (!go.prefabRoot && !RootList.Contains(go)) RootList.Add(go);
        }
        internal static void RemoveRoot(GameObject go) => RootList.Remove(go);

        // The object and its descendants in hierarchy order (depth first), skipping inactive branches if asked.
        static List<GameObject> Walk(GameObject go, bool activeOnly, List<GameObject> into = null)
        {
            into ??= new List<GameObject>();
            if (go.destroyed || (activeOnly && !go.active)) return into;
            into.Add(go);
            foreach (Transform child in go.transform.children) Walk(child.gameObject, activeOnly, into);
            return into;
        }

        internal static List<GameObject> LiveActiveObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in RootList) Walk(root, true, all);
            return all;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in LiveActiveObjects())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive, bool wasLive)
        {
            bool nowActive = go.activeInHierarchy && go.IsLive;
            bool before = wasActive && wasLive;
            if (before && !nowActive) Deactivate(go);
            else if (!before && nowActive) Activate(go);
        }

        // ---- lifecycle messages ----

        internal static void Activate(GameObject go)
        {
            if (deferDepth == 0) ActivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) ActivateCore(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (go.activeInHierarchy) ActivateTree(child.gameObject);
        }

        internal static void ActivateComponent(MonoBehaviour mb)
        {
            if (deferDepth == 0) ActivateCore(mb);
        }

        static void ActivateCore(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.enabledSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Walk(go, false))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, _ => true);
                        DisableComponent(mb);
                    }
        }

        internal static void DisableComponent(MonoBehaviour mb)
        {
            if (!mb.enabledSent) return;
            mb.enabledSent = false;
            Send(mb, "OnDisable");
        }

        // Calls a parameterless message (private too, declared in the type or a base class); logs what it throws.
        internal static void Send(object target, string message)
        {
            Type type = target.GetType();
            if (!messageCache.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messageCache[(type, message)] = m;
            }
            if (m == null) return;
            dispatchDepth++;
            try
            {
                object result = m.Invoke(target, null);
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // and Update included; Unity does this for Start but not for Awake or Update.
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            finally { dispatchDepth--; }
        }

        // UnityEvent.Invoke outside a frame stands for a UI event in a frame of its own: what it asks to destroy
        // or load is done when the outermost one returns.
        internal static void EnterDispatch() => dispatchDepth++;
        internal static void ExitDispatch()
        {
            if (--dispatchDepth > 0) return;
            FlushDestroys();
            FlushSceneLoad();
        }

        internal static void LogException(Exception e)
        {
            LoggedExceptions.Add(e);
            Debug.LogException(e);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.gameObject.IsLive || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, Routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            dispatchDepth++;
            try { c.Step(); }
            finally { dispatchDepth--; }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)mb && which(c)) c.finished = true;
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed) pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    bool live = go.IsLive;
                    if (live) Deactivate(go);
                    var all = Walk(go, false);
                    if (live)
                        foreach (GameObject g in all)
                            foreach (Component c in g.components.ToArray())
                                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                    if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                    go.transform.parentT = null;
                    MarkDestroyed(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component comp:
                    if (comp is MonoBehaviour m)
                    {
                        StopCoroutines(m, _ => true);
                        if (comp.gameObject.IsLive)
                        {
                            DisableComponent(m);
                            if (m.awoken) Send(m, "OnDestroy");
                        }
                    }
                    comp.gameObject.components.Remove(comp);
                    comp.destroyed = true;
                    break;
                default:
                    if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
                    obj.destroyed = true;
                    break;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (GameObject g in Walk(go, false))
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) StopCoroutines(mb, _ => true);
                }
                g.destroyed = true;
            }
            RootList.Remove(go);
            prefabs.Remove(go);
        }
    }
}
