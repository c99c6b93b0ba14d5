// Stands in for the Unity engine: the frame loop, scenes, time, screen, input, logging and resources,
// with the calls a host program makes to drive it. Written from the game's calls, not Unity's code.
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What a host calls: register scenes, run frames, empty the world.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int? pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly RenderTexture screenSource = new RenderTexture(), screenTarget = new RenderTexture();

        /// <summary>The build's scene list: build index to the code that builds that scene.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int SceneIndex { get; private set; } = -1;
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>One frame: Start where due, FixedUpdate and the physics step, Update,
        /// OnRenderImage on the main camera, a pending scene load, then the input edges cleared.</summary>
        public static void Frame()
        {
            Run("FixedUpdate");
            Physics2D.Step(Time.fixedDeltaTime);
            Run("Update");
            var camera = Camera.main;
            if (camera != null)
            {
                screenSource.width = screenTarget.width = Screen.width;
                screenSource.height = screenTarget.height = Screen.height;
                foreach (var b in camera.gameObject.GetComponents<MonoBehaviour>())
                    if (b.enabled) Call(b, "OnRenderImage", screenSource, screenTarget);
            }
            if (pendingScene is int index)
            {
                pendingScene = null;
                LoadScene(index);
            }
            Input.EndFrame();
        }

        /// <summary>Empties the world, tweens and input included; the scene list stays.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) g.Destroy();
            DG.Tweening.DOTween.KillAll();
            pendingScene = null;
            SceneIndex = -1;
            QuitRequested = false;
            Input.Reset();
        }

        static void LoadScene(int index)
        {
            if (!Scenes.TryGetValue(index, out var build))
            {
                Debug.LogError("Scene with build index " + index + " is not in the build");
                return;
            }
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.kept) g.Destroy();
            int first = objects.Count;
            SceneIndex = index;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var g in objects.Skip(first).ToArray())
                if (g.transform.parent == null) Activate(g);
        }

        static void Run(string method)
        {
            foreach (var g in objects.ToArray())
                foreach (var b in g.GetComponents<MonoBehaviour>())
                {
                    if (b.destroyed || !b.enabled || !b.awoken || !g.activeInHierarchy) continue;
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    Call(b, method);
                }
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.GetComponents<MonoBehaviour>()) Wake(b);
            foreach (var child in g.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        /// <summary>Calls a script's message method by name; an exception is logged, as Unity does.</summary>
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 1600;
        public static int height = 900;
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>The asset of that name from the Resources folder beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (typeof(T) != typeof(AudioClip) || !Directory.Exists(dir)) return null;
            return Directory.EnumerateFiles(dir, path + ".*").Any() ? new AudioClip { name = path } as T : null;
        }
    }

    public enum KeyCode { P, Space }
    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public int tapCount;
        public Vector2 position;
    }

    /// <summary>Input as the host sets it between frames; Down and Up hold for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly List<Touch> touches = new List<Touch>();
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void SetMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed) return;
            held[button] = pressed;
            (pressed ? down : up)[button] = true;
        }

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keys.Clear();
            touches.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = Vector3.zero;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: every object not kept is destroyed, then the scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
