// Stands in for the Unity engine: the player loop, driven by the host (start/ and the tests), Time and Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeat;
        }

        public static float FrameTime = 1f / 30f;
        public static bool IsQuit { get; internal set; }
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        internal static string level;
        internal static AsyncOperation levelOp;

        public static List<GameObject> AllObjects => world.Where(g => !g.destroyed).ToList();

        // A fresh world whose data (persistentDataPath, PlayerPrefs) lives in dataFolder.
        public static void Reset(string dataFolder)
        {
            foreach (var g in world.ToList())
            {
                if (g.transform.parentT == null)
                {
                    g.Kill();
                }
            }
            world.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
            level = null; levelOp = null;
            Physics.touching.Clear();
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            PlayerPrefs.prefs = null;
            Resources.cache.Clear();
            Time.Reset();
            Input.Reset();
            FingerGestures.Reset();
            IsQuit = false;
            Errors.Clear();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !IsQuit; i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            Time.Advance(FrameTime);
            Input.NextFrame();
            foreach (var m in Live())
            {
                if (!m.started && m.live)
                {
                    m.started = true;
                    m.Call("Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, on the same time step as Update. Unity
            // runs it zero or more times per frame, as Time.fixedDeltaTime dictates.
            Pass("FixedUpdate");
            Physics.Triggers();
            Resume(0);
            Pass("Update");
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.time > Time.time)
                {
                    continue;
                }
                if (i.repeat > 0f)
                {
                    i.time += i.repeat;
                }
                else
                {
                    invokes.Remove(i);
                }
                if (!i.owner.Call(i.method))
                {
                    Debug.LogError("Trying to Invoke method: " + i.method + " couldn't be called.");
                }
            }
            Resume(1);
            Pass("LateUpdate");
            Resume(2);
            foreach (var d in doomed.ToList())
            {
                if (d.time <= Time.time)
                {
                    doomed.Remove(d);
                    d.obj.Kill();
                }
            }
            LoadLevel();
        }

        static List<MonoBehaviour> Live() => behaviours.ToList();

        static void Pass(string message)
        {
            foreach (var m in Live())
            {
                if (m.started && m.live)
                {
                    m.Call(message);
                }
            }
        }

        static void Resume(int phase)
        {
            foreach (var c in coroutines.ToList())
            {
                if (!c.done && c.Ready(phase))
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void LoadLevel()
        {
            if (level == null)
            {
                return;
            }
            if (!levelOp.allowSceneActivation)
            {
                levelOp.progress = 0.9f;
                return;
            }
            foreach (var g in world.ToList())
            {
                if (g.transform.parentT == null && !g.keep)
                {
                    g.Kill();
                }
            }
            level = null;
            levelOp.progress = 1f;
            levelOp.isDone = true;
            levelOp = null;
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine(e);
            Errors.Add(e);
        }

        public static void PressKey(KeyCode key) => Input.pending.Add(key);
        public static void SetMouse(Vector3 position) => Input.mousePosition = position;
        public static void SetMouseButton(int button, bool down) => Input.mouseSet[button] = down;

        // A tap on a 3D object: a finger down and, a frame later, up over its collider's screen point through
        // the main camera, raised as FingerGestures' events; then a frame runs.
        public static void Tap(GameObject target)
        {
            Collider collider = target.GetComponent<Collider>();
            Vector2 point = Camera.main.WorldToScreenPoint(collider != null ? collider.bounds.center : target.transform.position);
            FingerGestures.RaiseFingerDown(0, point);
            RunFrame();
            FingerGestures.RaiseFingerUp(0, point, FrameTime);
            RunFrame();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Follows the simulated frame clock rather than the wall clock as in Unity, so it moves
        /// only when a frame is run, and then by exactly FrameTime.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; timeScale = 1f; frameCount = 0; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        internal static bool[] mouseSet = new bool[3], mouseNow = new bool[3], mouseWas = new bool[3];

        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseNow[button] && !mouseWas[button];

        // A pressed key is down for one frame.
        internal static void NextFrame()
        {
            held = pending;
            pending = new HashSet<KeyCode>();
            mouseWas = mouseNow;
            mouseNow = (bool[])mouseSet.Clone();
        }

        internal static void Reset()
        {
            pending.Clear(); held.Clear();
            mouseSet = new bool[3]; mouseNow = new bool[3]; mouseWas = new bool[3];
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Holds only a subset of Unity's KeyCode members.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
