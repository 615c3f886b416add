// Stands in for the Unity engine: Application, Screen, PlayerPrefs, Debug, Random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// This always reports a Windows player, whereas Unity gives the platform actually running,
        /// so branches for Android or iPhone are never taken.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Both paths name one host folder here, whereas Unity gives a writable per-app folder and
        /// a separate read-only assets folder.
        /// </summary>
        public static string persistentDataPath => Host.DataFolder;
        public static string streamingAssetsPath => Host.DataFolder;

        // The level loads at the end of the current frame: every root but the DontDestroyOnLoad ones goes.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Host.level = name;
            return Host.levelOp = new AsyncOperation();
        }

        public static void Quit()
        {
            if (Host.IsQuit)
            {
                return;
            }
            Host.IsQuit = true;
            foreach (var m in Host.behaviours.ToList())
            {
                if (m.live)
                {
                    m.Call("OnApplicationQuit");
                }
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 here, whereas Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // Kept in PlayerPrefs.json in the data folder, written on every change.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs;
        static string File => Path.Combine(Host.DataFolder, "PlayerPrefs.json");

        static Dictionary<string, object> P
        {
            get
            {
                if (prefs != null)
                {
                    return prefs;
                }
                prefs = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(File)))
                        prefs[kv.Key] = kv.Value[0] == "i" ? int.Parse(kv.Value[1]) : kv.Value[0] == "f" ? float.Parse(kv.Value[1], CultureInfo.InvariantCulture) : (object)kv.Value[1];
                return prefs;
            }
        }

        static T Get<T>(string key, T def) => P.TryGetValue(key, out var v) && v is T t ? t : def;
        static void Set(string key, object v) { P[key] = v; Save(); }
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => P.ContainsKey(key);
        public static void Save()
        {
            Directory.CreateDirectory(Host.DataFolder);
            var d = P.ToDictionary(kv => kv.Key, kv => kv.Value is int i ? new[] { "i", i.ToString() }
                : kv.Value is float f ? new[] { "f", f.ToString("R", CultureInfo.InvariantCulture) } : new[] { "s", (string)kv.Value });
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(d));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Random
    {
        static System.Random r = new System.Random();
        public static int seed { set { r = new System.Random(value); } }
        public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
        /// <summary>
        /// When max exceeds min, the result here is always below max, whereas Unity's float Range
        /// can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
    }
}
