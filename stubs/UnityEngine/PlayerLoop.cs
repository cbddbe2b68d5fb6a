// Stand-in for Unity's player loop, scenes, time, input, resources and logging: what the engine does between
// the game's scripts. PlayerLoop is the host's part: the example and the tests drive the frames with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<Component> all = new List<Component>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static List<Behaviour> deferred;
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> Invokes = new List<Invoke>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        internal static int frame;

        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
        }

        internal static void Register(Component c) => all.Add(c);

        internal static IEnumerable<Component> Find(bool includeInactive)
            => all.Where(c => !c.destroyed && !c.pendingDestroy && (includeInactive || c.gameObject.activeInHierarchy)).ToList();

        // Awake, OnEnable and OnDisable as the component's state asks for them.
        internal static void Refresh(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (deferred != null) { if (!deferred.Contains(b)) deferred.Add(b); return; }
            bool active = b.gameObject.activeInHierarchy && !b.pendingDestroy;
            if (!active) Coroutines.RemoveAll(r => r.owner == (object)b);
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool want = active && b.enabled && !b.pendingDestroy;
            if (want && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!want && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static void RefreshTree(Transform t)
        {
            foreach (Component c in t.gameObject.components.ToList()) Refresh(c);
            foreach (Transform child in t.children.ToList()) RefreshTree(child);
        }

        internal static void Send(Behaviour b, string message, object arg = null)
        {
            if (!(b is MonoBehaviour)) return;
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (arg == null ? 0 : 1));
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                object result = method.Invoke(b, arg == null ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || o.pendingDestroy) return;
            List<GameObject> tree = o is GameObject g ? g.Tree(true).ToList() : new List<GameObject>();
            tree.ForEach(x => x.pendingDestroy = true);
            foreach (Component c in o is Component one ? new List<Component> { one } : tree.SelectMany(x => x.components).ToList())
            {
                // Destroy sends only OnDisable, at once, and OnDestroy is never sent; Unity sends
                // both when the destroy takes effect at the end of the frame.
                c.pendingDestroy = true;
                Refresh(c);
            }
            destroyQueue.Add(o);
        }

        // The objects destroyed in this frame go now.
        static void Flush()
        {
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        // Destroys the scene's root objects that the filter picks, at once.
        static void DestroyRoots(Func<GameObject, bool> pick)
        {
            foreach (GameObject g in all.Select(c => c.gameObject).Distinct().Where(g => g.transform.parent == null && pick(g)).ToList())
                Destroy(g);
            Flush();
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.parentField?.children.Remove(g.transform);
                foreach (GameObject x in g.Tree(true).ToList())
                {
                    x.destroyed = true;
                    foreach (Component c in x.components) c.destroyed = true;
                }
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            all.RemoveAll(c => c.destroyed);
            Coroutines.RemoveAll(r => r.owner.destroyed);
            Invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.wait = c.routine.Current;
                    c.frame = frame;
                    c.resumeAt = c.wait is WaitForSeconds w ? Time.timeDouble + w.seconds : 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Coroutines.Remove(c);
        }

        static IEnumerable<Behaviour> Live => all.OfType<Behaviour>().Where(b => b.live && !b.pendingDestroy).ToList();

        // One frame: pending Starts, FixedUpdate, physics and triggers, Update, coroutines and invokes, end of frame.
        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.unscaledDeltaTime = deltaTime;
            Time.timeDouble += Time.deltaTime;
            AudioSettings.dspTime += deltaTime;
            Input.NewFrame();
            OVRInput.NewFrame();

            List<Behaviour> starting;
            while ((starting = Live.Where(b => !b.started).ToList()).Count > 0)
                foreach (Behaviour b in starting)
                    if (b.live && !b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
            // FixedUpdate runs exactly once per Step, while Unity runs it zero or more times a
            // frame at a fixed timestep.
            foreach (Behaviour b in Live) if (b.started && b.live) Send(b, "FixedUpdate");
            Physics.Simulate(all);
            foreach (Behaviour b in Live) if (b.started && b.live) Send(b, "Update");

            foreach (Coroutine c in Coroutines.ToList())
                if (Coroutines.Contains(c) && !(c.wait is WaitForEndOfFrame)
                    && (c.wait is WaitForSeconds ? Time.timeDouble >= c.resumeAt - 1e-6 : c.frame < frame))
                    Advance(c);
            foreach (Invoke i in Invokes.ToList())
                if (Invokes.Contains(i) && Time.timeDouble >= i.next - 1e-6 && i.owner.gameObject.activeInHierarchy)
                {
                    Invokes.Remove(i);
                    MethodInfo m = i.owner.GetType().GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    try { m.Invoke(i.owner, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }

            foreach (Coroutine c in Coroutines.ToList())
                if (Coroutines.Contains(c) && c.wait is WaitForEndOfFrame && c.frame == frame)
                    Advance(c);
            Flush();
            Input.keysDown.Clear();
            if (pendingScene != null) LoadNow();
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        // Everything destroyed, time at zero, input released: a fresh engine for the next test.
        public static void Reset()
        {
            DestroyRoots(g => true);
            all.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            pendingScene = null;
            SceneManager.active = new Scene();
            Time.timeDouble = 0;
            Time.timeScale = 1;
            AudioSettings.dspTime = 0;
            Input.keysDown.Clear();
            Input.pending.Clear();
            OVRInput.Release();
        }

        internal static void RequestLoad(string scene) => pendingScene = scene;

        static void LoadNow()
        {
            string scene = pendingScene;
            pendingScene = null;
            DestroyRoots(g => !g.keep);
            SceneManager.active = new Scene { name = scene };
            // Objects created or activated inside sceneLoaded handlers get Awake and OnEnable only
            // after every handler returns, while Unity's AddComponent and Instantiate run Awake at
            // once.
            deferred = new List<Behaviour>();
            try
            {
                SceneManager.RaiseLoaded();
            }
            finally
            {
                List<Behaviour> added = deferred;
                deferred = null;
                foreach (Behaviour b in added) Refresh(b);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        internal static double timeDouble;
        public static float time => (float)timeDouble;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { B, Space }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // Host: the key goes down in the next frame.
        public static void PressKey(KeyCode key) => pending.Add(key);

        internal static void NewFrame()
        {
            keysDown.UnionWith(pending);
            pending.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// This gives the entry assembly's version, or null, not the version from Unity's player
        /// settings.
        /// </summary>
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
    }

    public static class Debug
    {
        // Host: the errors and exceptions logged since the last Reset of this list.
        public static readonly List<string> Errors = new List<string>();

        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message)
        {
            Errors.Add(message?.ToString());
            Console.WriteLine("Error: " + message);
        }
        public static void LogException(Exception e) => LogError(e);
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only .json and .txt files under a Resources folder beside the app are found, always
            // as a TextAsset, while Unity loads any asset type from its Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".json", ".txt" })
                if (File.Exists(file + ext)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) };
            return null;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json fills public fields and public properties, so private SerializeField
        /// fields stay unset and properties get filled, unlike Unity's JsonUtility.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => PlayerLoop.RequestLoad(sceneName);
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        // Set by the host: a VR run or a 2D run.
        public static bool enabled { get; set; }
    }
}
