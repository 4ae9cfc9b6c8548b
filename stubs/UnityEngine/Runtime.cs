// Stand-in for the Unity engine: time, application, logging, resources, saved prefs, input and screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scaledTime, unscaled, dt;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float time { get { return scaledTime; } }
        public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : dt; } }
        public static float realtimeSinceStartup { get { return unscaled; } }
        /// <summary>
        /// Each frame advances time by a fixed length from targetFrameRate, or 1/60 when that is
        /// unset, rather than by wall-clock time as in Unity; realtimeSinceStartup therefore also
        /// ignores real time.
        /// </summary>
        static float FrameLength { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
        internal static void BeginFrame()
        {
            frameCount++;
            dt = FrameLength * timeScale;
            scaledTime += dt;
            unscaled += FrameLength;
        }
        internal static void Reset() { scaledTime = unscaled = dt = 0; timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; }
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; } = -1;
        /// <summary>
        /// Fixed at Android here, while Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Path.GetFullPath(Engine.DataPath); } }
        /// <summary>
        /// Fixed at 1.0, unlike Unity, which returns the project's version.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueAsync(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueAsync(name, true); }
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Output("[OpenURL] " + url); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        /// <summary>
        /// Warnings and errors go out exactly like Log, with no level attached, unlike Unity.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogWarning(object message, Object context) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogError(object message, Object context) { Log(message); }
        public static void LogException(Exception ex) { Log(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }
        public static void Break() { }
    }

    /// Art paths give blank placeholder assets (one per path); prefab paths give what the start registered.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static void Register(string path, Object obj) { registered[path] = obj; }
        internal static void Clear() { assets.Clear(); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out var r) && type.IsInstanceOfType(r)) return r;
            // An unregistered prefab or component path gives null, whereas Unity loads it from a
            // Resources folder.
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) return null;
            string key = type.Name + ":" + path;
            if (!assets.TryGetValue(key, out var a)) assets[key] = a = (Object)Activator.CreateInstance(type, true);
            a.name = path.Substring(path.LastIndexOf('/') + 1);
            return a;
        }
        /// <summary>
        /// Does nothing, unlike Unity, which frees the asset.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var all = Engine.AllObjects().SelectMany(g => new Object[] { g }.Concat(g.components)).Concat(assets.Values).Concat(registered.Values);
            return all.Where(o => !o.destroyed && type.IsInstanceOfType(o)).Distinct().ToArray();
        }
    }

    /// Typed as in Unity (an int key read with GetFloat gives the default); written to the save folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        prefs[key] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
                    }
                return prefs;
            }
        }
        internal static void Reload() { prefs = null; }
        static T Get<T>(string key, T def) { return Prefs.TryGetValue(key, out var v) && v is T t ? t : def; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int def) { return Get(key, def); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float def) { return Get(key, def); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string def) { return Get(key, def); }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void DeleteAll() { Prefs.Clear(); }
        public static void Save()
        {
            var lines = Prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
        public float deltaTime;
    }
    public enum KeyCode { None, A, D, W, S, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0 }

    /// Touches, keys and axes come from the start's commands.
    public static class Input
    {
        public static readonly List<Touch> HostTouches = new List<Touch>();
        public static readonly HashSet<KeyCode> HostKeys = new HashSet<KeyCode>();
        public static int touchCount { get { return HostTouches.Count; } }
        public static Touch[] touches { get { return HostTouches.ToArray(); } }
        public static Touch GetTouch(int i) { return HostTouches[i]; }
        public static bool GetKey(KeyCode k) { return HostKeys.Contains(k); }
        public static bool GetKey(string k) { return Enum.TryParse(k, true, out KeyCode c) && GetKey(c); }
        /// <summary>
        /// Fire1 means Space or any touch; any other name is read as a key name rather than coming
        /// from Unity's input settings.
        /// </summary>
        public static bool GetButton(string name) { return name == "Fire1" ? HostKeys.Contains(KeyCode.Space) || HostTouches.Count > 0 : GetKey(name); }
        public static float GetAxis(string axis)
        {
            // Returns raw -1, 0 or 1 with no smoothing, unlike Unity's GetAxis for keys.
            if (axis == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
            if (axis == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
            return 0;
        }
    }

    public struct Resolution { public int width, height, refreshRate; }
    public static class Screen
    {
        public static int width = 720, height = 1280;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }
}
