// Stand-in for the Unity engine's static services: Time, Input, Screen, SceneManager, Resources,
// Application, Debug, PlayerPrefs (in memory for the process) and Analytics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameTime, fixedTime, delta;
        internal static bool inFixedStep;
        public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } internal set { delta = value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        internal static void Reset()
        {
            frameTime = fixedTime = delta = 0; unscaledDeltaTime = unscaledTime = 0;
            timeScale = 1; frameCount = 0; inFixedStep = false;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal struct Pointer { public Vector3 position; public bool pressed; }
        internal static Pointer next, now, before;
        internal static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        internal static void BeginFrame()
        {
            before = now; now = next;
            keys.Clear(); keys.UnionWith(nextKeys); nextKeys.Clear();
        }
        internal static void Reset() { next = now = before = new Pointer(); nextKeys.Clear(); keys.Clear(); }
        public static Vector3 mousePosition { get { return now.position; } }
        /// <summary>
        /// Any button other than 0 reads as not pressed here, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && now.pressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && now.pressed && !before.pressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !now.pressed && before.pressed; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            var o = Host.Resource(path);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }
    }

    public static class Application
    {
        public static string identifier { get { return "com.example.basketball"; } }
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// OpenURL and Quit only record the call, unlike Unity, which opens the link and ends the
        /// player.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
        public static void Quit() { Host.QuitCount++; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Host.Errors.Add(message + ""); Console.Error.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { return values.TryGetValue(key, out var v) && v is T t ? t : def; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Host.pendingAsync = op;
            return op;
        }
        public static Scene GetActiveScene() { return new Scene { name = Host.ActiveScene }; }
    }
}

namespace UnityEngine
{
    /// <summary>An async scene load: progress rises to 0.9 over a few frames, then waits for activation.</summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        internal AsyncOperation(string scene) { this.scene = scene; }
        internal void Advance()
        {
            if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
            if (!allowSceneActivation || isDone) return;
            progress = 1; isDone = true;
            Host.pendingAsync = null;
            Host.LoadScene(scene);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            var text = customEventName;
            if (eventData != null) foreach (var kv in eventData) text += " " + kv.Key + "=" + kv.Value;
            Host.AnalyticsEvents.Add(text);
            return AnalyticsResult.Ok;
        }
    }
}
