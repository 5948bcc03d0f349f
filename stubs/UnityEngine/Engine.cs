// Stand-in for the Unity engine: the player loop (life cycle, frames, destruction, scene loading) that
// the start drives. Game code never sees this namespace; the start and the tests do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static float fixedAccumulator;
        internal static string sceneName = string.Empty;
        internal static string pendingScene;
        internal static double levelLoadTime;
        internal static bool quitRequested;
        internal static int building;

        /// <summary>The scenes of the build, in order (Application.LoadLevel by index reads it).</summary>
        public static List<string> SceneNames = new List<string>();
        /// <summary>Builds a scene's root objects; the start sets it.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Set when the game asks to quit.</summary>
        public static bool QuitRequested { get { return quitRequested; } }
        public static string SceneName { get { return sceneName; } }

        internal static int SceneIndex(string name) { return SceneNames.IndexOf(name); }

        /// <summary>Drops every object and all engine state, for a fresh start (tests call it).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); startQueue.Clear(); destroyQueue.Clear();
            Coroutines.Clear(); Invokes.Clear(); Animator.Clear(); Physics2D.Clear(); Input.Clear(); Placeholders.Given.Clear();
            sceneName = string.Empty; pendingScene = null; quitRequested = false; fixedAccumulator = 0f;
            Time.gameTime = 0f; Time.realTime = 0f; Time.frameCount = 0; Time.timeScale = 1f; levelLoadTime = 0f; Random.seed = 0;
            PlayerPrefs.Reload();
        }

        /// <summary>Loads a scene now: what is not kept is dropped and the new scene is built.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            sceneName = name;
            levelLoadTime = Time.gameTime;
            SceneBuilder?.Invoke(name);
            int index = SceneIndex(name);
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToList()) if (c is MonoBehaviour) Messages.Call(c, "OnLevelWasLoaded", index);
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.gameTime += (double)Time.frameDelta * Time.timeScale;
            Time.realTime += Time.unscaledDeltaTime;
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            CallAll("Update");
            Coroutines.Resume(false);
            Invokes.Run();
            RunStarts();
            // The animators' update, as Unity's comes after the coroutines, before LateUpdate: an object hidden by
            // now (a view that hides itself on its Start) does not play.
            Animator.SendFinished();
            CallAll("LateUpdate");
            Coroutines.Resume(true);
            EndOfFrame();
        }

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        static void EndOfFrame()
        {
            var due = destroyQueue.Where(d => d.Value <= Time.gameTime).ToList();
            foreach (var d in due) { destroyQueue.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key); }
            if (pendingScene != null) LoadScene(pendingScene);
        }

        internal static List<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void MakeAsset(GameObject go)
        {
            foreach (Transform t in go.transform.Subtree()) { t.gameObject.isAsset = true; objects.Remove(t.gameObject); }
        }

        static void CallAll(string message)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour b && b.enabled && b.awoken && !b.destroyed && !startQueue.Contains(b)) Messages.Call(b, message, null);
            }
        }

        static void RunStarts()
        {
            while (true)
            {
                var ready = startQueue.Where(b => b.destroyed || b.isActiveAndEnabled).ToList();
                if (ready.Count == 0) return;
                foreach (MonoBehaviour b in ready)
                {
                    startQueue.Remove(b);
                    if (!b.destroyed) Messages.Call(b, "Start", null);
                }
            }
        }

        // ---- life cycle ----
        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (building == 0 && !go.isAsset && go.activeInHierarchy) Awake(c);
        }

        /// <summary>A component a placeholder adds on request stood in the prefab: it is awoken as the prefab's own were, when
        /// the object was made, though it is inactive now (it is enabled when it shows).</summary>
        internal static void AwakeRequested(Component c)
        {
            if (c.awoken || building > 0 || c.gameObject.isAsset) return;
            c.awoken = true;
            Messages.Call(c, "Awake", null);
            if (!c.destroyed && c is MonoBehaviour mb) startQueue.Add(mb);
        }

        static void Awake(Component c)
        {
            c.awoken = true;
            Messages.Call(c, "Awake", null);
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) startQueue.Add(mb);
            if (!(c is Behaviour b) || b.enabled) Enable(c);
        }

        internal static void Activated(GameObject go)
        {
            if (go.isAsset || building > 0) return;
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed || !go.activeInHierarchy) continue;
                if (!c.awoken) Awake(c);
                else if (!(c is Behaviour b) || b.enabled) Enable(c);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!c.awoken || c.destroyed) continue;
                if (!(c is Behaviour b) || b.enabled) Disable(c);
                if (c is MonoBehaviour mb) Coroutines.Stop(mb, x => true);
            }
        }

        internal static void Enable(Component c)
        {
            if (c is Collider2D col) Physics2D.Add(col);
            if (c is Animator animator) animator.Schedule("");
            if (c is MonoBehaviour) Messages.Call(c, "OnEnable", null);
        }

        internal static void Disable(Component c)
        {
            if (c is Collider2D col) Physics2D.Remove(col);
            // A body leaves the simulation with its object and comes back at rest.
            if (c is Rigidbody2D body) { body.velocity = Vector2.zero; body.angularVelocity = 0f; }
            if (c is MonoBehaviour) Messages.Call(c, "OnDisable", null);
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive == now || go.isAsset) return;
            foreach (Transform t in go.transform.Subtree())
            {
                GameObject g = t.gameObject;
                if (g != go && !IsActiveUnder(g, go)) continue;
                if (now) Activated(g); else Deactivated(g);
            }
        }

        static bool IsActiveUnder(GameObject g, GameObject top)
        {
            for (Transform t = g.transform; t != null && t.gameObject != top; t = t.parent) if (!t.gameObject.activeSelf) return false;
            return true;
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.gameTime + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) if (!(c is Transform)) DestroyComponent(c, active);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c) DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c.awoken && active && (!(c is Behaviour b) || b.enabled)) Disable(c);
            if (c is MonoBehaviour mb) { Coroutines.Stop(mb, x => true); Invokes.Cancel(mb, null); startQueue.Remove(mb); }
            if (c.awoken && c is MonoBehaviour) Messages.Call(c, "OnDestroy", null);
            c.gameObject?.components.Remove(c);
            c.destroyed = true;
        }
    }

    /// <summary>Finds and calls the engine's messages (Awake, Update, OnCollisionEnter2D, ...) by name.</summary>
    public static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            cache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the method; a coroutine method is started as one. Exceptions are logged, as Unity does.</summary>
        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            object result = InvokeMethod(c, m, arg);
            // Unity logs an error when a coroutine is started on an inactive object; here the
            // returned routine is silently dropped and its body never runs.
            if (result is IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine);
            return true;
        }

        internal static object Invoke(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) { Debug.LogError("Method " + name + " not found on " + c.GetType().Name); return null; }
            return InvokeMethod(c, m, arg);
        }

        static object InvokeMethod(Component c, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            try { return m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            catch (ArgumentException e) { Debug.LogException(e); return null; }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && !c.destroyed) any |= Call(c, name, value);
            return any;
        }
    }

    static class Invokes
    {
        class Entry { public MonoBehaviour owner; public string method; public double at; public float repeat; }
        static readonly List<Entry> entries = new List<Entry>();
        public static void Clear() { entries.Clear(); }
        public static void Add(MonoBehaviour owner, string method, float delay, float repeat) { entries.Add(new Entry { owner = owner, method = method, at = Time.gameTime + delay, repeat = repeat }); }
        public static void Cancel(MonoBehaviour owner, string method) { entries.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method)); }
        public static bool IsInvoking(MonoBehaviour owner, string method) { return entries.Any(e => e.owner == (object)owner && (method == null || e.method == method)); }
        public static void Run()
        {
            foreach (Entry e in entries.ToList())
            {
                if (!entries.Contains(e) || e.at > Time.gameTime) continue;
                if (e.owner.destroyed) { entries.Remove(e); continue; }
                if (e.repeat > 0f) e.at += e.repeat; else entries.Remove(e);
                if (e.owner.gameObject.activeInHierarchy) Messages.Invoke(e.owner, e.method, null);
            }
        }
    }
}
