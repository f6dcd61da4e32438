// Stand-in for the game engine's player loop, scene loading, time and input (namespaces
// UnityEngine and UnityEngine.SceneManagement). The host registers a builder for each scene,
// sets the input of a frame and calls Engine.Frame; everything else happens as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop and the lifecycle calls, for the host to drive.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Builds scene N in code, as a saved scene holds it.
        /// </summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int pendingScene = -1;
        internal static AsyncOperation loading;
        private static bool building;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Runs a script's code; what it throws is logged and the frame goes on.
        /// </summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        /// <summary>
        /// Calls a lifecycle method by name, public or private, when the script has it.
        /// </summary>
        internal static void Call(Behaviour behaviour, string method, params object[] args)
        {
            var key = (behaviour.GetType(), method);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var type = key.Item1; found == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    found = type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                methods[key] = found;
            }
            if (found != null) Run(() => found.Invoke(behaviour, args));
        }

        /// <summary>
        /// Gives a new component's serialized fields the values the engine's serializer gives
        /// them: empty strings, arrays and lists, and new event objects.
        /// </summary>
        internal static void Serialize(Component component)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    var t = f.FieldType;
                    if (f.GetValue(component) != null || t.IsValueType || typeof(Object).IsAssignableFrom(t) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (t == typeof(string)) f.SetValue(component, "");
                    else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(component, Activator.CreateInstance(t));
                }
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (building) return;
            foreach (var c in go.components.ToArray()) Refresh(c);
            if (!go.activeInHierarchy) coroutines.RemoveAll(c => c.owner.gameObject == go);
            foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        /// <summary>
        /// Calls Awake, OnEnable or OnDisable as the script enters or leaves the active hierarchy.
        /// </summary>
        internal static void Refresh(Component component)
        {
            if (building || !(component is MonoBehaviour b) || b.destroyed) return;
            if (b.gameObject.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            var on = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
            if (on == b.enabledCalled) return;
            b.enabledCalled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void Step(Coroutine c)
        {
            var more = false;
            Run(() => more = c.routine.MoveNext());
            if (!more || !coroutines.Contains(c))
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = Time.frameCount;
            c.current = c.routine.Current;
            c.until = c.current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>
        /// One frame: time, pending Starts, Updates, coroutines, the engine's own steps, then
        /// pending destroys and a pending scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            var live = Active().OfType<MonoBehaviour>().Where(b => b.enabledCalled).ToList();
            foreach (var b in live.Where(b => !b.started && b.enabledCalled))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.started && b.enabledCalled)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && c.frame < Time.frameCount && Time.time >= c.until && !(c.current is YieldInstruction y && y.keepWaiting)) Step(c);
            }
            foreach (var c in Active().ToList()) c.Step(deltaTime);
            Input.Clear();
            EndOfFrame();
        }

        internal static IEnumerable<Component> Active() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);

        private static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            var op = loading;
            if (op != null && (op.progress = Math.Min(0.9f, op.progress + 0.3f)) >= 0.9f)
            {
                loading = null;
                Load(op.scene);
                op.progress = 1;
                op.isDone = true;
            }
            if (pendingScene < 0) return;
            Load(pendingScene);
            EndOfFrame();
        }

        /// <summary>
        /// Destroys every root not kept by DontDestroyOnLoad, then builds the scene; its scripts
        /// wake once the whole scene stands.
        /// </summary>
        private static void Load(int index)
        {
            pendingScene = -1;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            building = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                building = false;
            }
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var tree = go != null ? go.Tree().ToList() : new List<GameObject>();
            var parts = go != null ? tree.SelectMany(g => g.components).ToList() : new List<Component> { (Component)o };
            foreach (var g in tree) g.destroyed = true;
            foreach (var b in parts.OfType<MonoBehaviour>().Where(b => b.enabledCalled))
            {
                b.enabledCalled = false;
                Call(b, "OnDisable");
            }
            foreach (var c in parts)
            {
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
                coroutines.RemoveAll(r => r.owner == c);
            }
            if (go == null) parts[0].gameObject.components.Remove(parts[0]);
            else go.transform.parent?.children.Remove(go.transform);
            objects.RemoveAll(tree.Contains);
        }

        /// <summary>
        /// Tells the scripts that the application was paused or resumed.
        /// </summary>
        public static void Pause(bool pause)
        {
            foreach (var b in Active().OfType<MonoBehaviour>().ToList()) Call(b, "OnApplicationPause", pause);
        }

        /// <summary>
        /// Destroys everything and starts time again, so that a test begins anew.
        /// </summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            destroyQueue.Clear();
            coroutines.Clear();
            pendingScene = -1;
            loading = null;
            Time.time = 0;
            Input.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        G,
        K,
        T
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// What the host sets for one frame; cleared after it.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        internal static int mouseButtonDown = -1, mouseButtonUp = -1;
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => mouseButtonDown == button;
        public static bool GetMouseButtonUp(int button) => mouseButtonUp == button;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

        internal static void Clear()
        {
            mouseButtonDown = mouseButtonUp = -1;
            touches.Clear();
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of this frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        /// <summary>
        /// Progress rises over a few frames, then the scene loads and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }

        internal override bool keepWaiting => !isDone;
    }
}
