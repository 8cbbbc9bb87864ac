// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, system info, debug
// output, PlayerPrefs (a JSON file whose path the Player sets), Resources and the immediate-mode GUI.
// The Player feeds the input and the GUI clicks and reads what was logged and drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>A frame lasts 1/60 s times timeScale.</summary>
    public static class Time
    {
        public const float FrameSeconds = 1f / 60f;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// smoothDeltaTime gives the plain deltaTime in this stub, unlike Unity, which smooths it
        /// over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// unscaledDeltaTime is always one sixtieth of a second here, whereas Unity measures the
        /// real time between frames.
        /// </summary>
        public static float unscaledDeltaTime { get { return FrameSeconds; } }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        internal static float levelLoadTime;
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void BeginFrame()
        {
            frameCount++;
            deltaTime = FrameSeconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0f;
            time = 0f;
            frameCount = 0;
            levelLoadTime = 0f;
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRate { get; set; }
    }

    /// <summary>
    /// The Player presses keys and moves fingers; each change is seen during the next frame.
    /// </summary>
    public static class Input
    {
        class Finger
        {
            public int id;
            public Vector2 position;
            public Vector2 delta;
            public TouchPhase phase;
        }

        static readonly List<Finger> fingers = new List<Finger>();
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] frameTouches = new Touch[0];
        static Gyroscope gyroscope = new Gyroscope();

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static Gyroscope gyro { get { return gyroscope; } }

        /// <summary>Finger id goes down at (x, y), or moves there if it is down.</summary>
        public static void SetFinger(int id, float x, float y)
        {
            Finger f = fingers.FirstOrDefault(t => t.id == id && t.phase != TouchPhase.Ended);
            Vector2 p = new Vector2(x, y);
            if (f == null) fingers.Add(new Finger { id = id, position = p, phase = TouchPhase.Began });
            else
            {
                f.delta = p - f.position;
                f.position = p;
                if (f.phase != TouchPhase.Began) f.phase = TouchPhase.Moved;
            }
        }

        public static void LiftFinger(int id)
        {
            Finger f = fingers.FirstOrDefault(t => t.id == id);
            if (f != null) { f.phase = TouchPhase.Ended; f.delta = Vector2.zero; }
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        internal static void BeginFrame()
        {
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();
            frameTouches = fingers.Select(f => new Touch { fingerId = f.id, position = f.position, deltaPosition = f.delta, phase = f.phase }).ToArray();
        }

        internal static void EndFrame()
        {
            fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
            foreach (Finger f in fingers) { f.phase = TouchPhase.Stationary; f.delta = Vector2.zero; }
        }

        internal static void Reset()
        {
            fingers.Clear();
            keysNext.Clear();
            keysDown.Clear();
            frameTouches = new Touch[0];
            gyroscope = new Gyroscope();
            acceleration = Vector3.zero;
            mousePosition = Vector3.zero;
        }

        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch[] touches { get { return frameTouches.ToArray(); } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// GetKey is true only during the one frame after PressKey, the same as GetKeyDown. Unity
        /// keeps GetKey true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// The mouse button queries always give false in this stub, unlike Unity, which reports the
        /// mouse.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 0f;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { English, Korean, Japanese, Chinese, Thai, Unknown }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// platform is always Android here, whatever the machine, while Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>The last address OpenURL was asked to open.</summary>
        public static string LastOpenedURL { get; private set; }

        /// <summary>From the LANG setting of the environment, as a phone's language setting.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
                if (lang.StartsWith("th")) return SystemLanguage.Thai;
                return SystemLanguage.Unknown;
            }
        }

        public static void Quit() { Engine.Quit(); }

        /// <summary>
        /// OpenURL only records and logs the address here, where Unity asks the system to open it.
        /// </summary>
        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void Reset() { targetFrameRate = -1; LastOpenedURL = null; }
    }

    public static class SystemInfo
    {
        static string id;

        /// <summary>
        /// supportsGyroscope is always false in this stub, unlike Unity, which reports whether the
        /// device has one.
        /// </summary>
        public static bool supportsGyroscope { get { return false; } }

        /// <summary>A hex digest of this machine's id, stable between runs.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    string seed = Environment.MachineName;
                    try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim(); } catch (IOException) { }
                    byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.LogSink(message == null ? "Null" : message.ToString(), false); }
        /// <summary>
        /// Warnings go through Log here and reach the sink as plain messages, whereas Unity logs
        /// them as warnings.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Engine.LogSink(message == null ? "Null" : message.ToString(), true); }
    }

    /// <summary>
    /// Keeps ints, floats and strings by key in a JSON file; changes are written at the end of each
    /// frame and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string path;
        static bool dirty;

        /// <summary>Where the prefs live; loads what the file already holds.</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                store = new Store();
                if (path != null && File.Exists(path) && new FileInfo(path).Length > 0)
                    store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
                dirty = false;
            }
        }

        static void Remove(string key)
        {
            store.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
            dirty = true;
        }

        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return store.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return store.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return store.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); }

        public static void DeleteAll()
        {
            store = new Store();
            dirty = true;
        }

        public static void Save() { dirty = true; Flush(); }

        internal static void Flush()
        {
            if (!dirty || path == null) return;
            File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
            dirty = false;
        }

        internal static void Reset()
        {
            store = new Store();
            path = null;
            dirty = false;
        }
    }

    /// <summary>Assets the Player registers under the paths the game loads them by.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

        internal static void Reset() { assets.Clear(); }
    }

    /// <summary>
    /// Immediate-mode GUI: a button reports a click in the frame after the Player clicked its
    /// caption; what is drawn in a frame is kept for the Player to show.
    /// </summary>
    public static class GUI
    {
        static readonly List<string> drawing = new List<string>();
        static readonly HashSet<string> pending = new HashSet<string>();
        static HashSet<string> clicks = new HashSet<string>();

        /// <summary>The captions of the labels and buttons drawn in the last frame.</summary>
        public static IReadOnlyList<string> LastFrame { get; private set; } = new List<string>();

        public static void Click(string caption) { pending.Add(caption); }

        internal static void BeginFrame()
        {
            drawing.Clear();
            clicks = new HashSet<string>(pending);
            pending.Clear();
        }

        internal static void EndFrame() { LastFrame = drawing.ToList(); }

        internal static void Reset()
        {
            drawing.Clear();
            pending.Clear();
            clicks.Clear();
            LastFrame = new List<string>();
        }

        /// <summary>
        /// The rect is ignored, so a button is matched by its caption alone. Unity lays the button
        /// out in the rect and tests the pointer against it. Removing the click also means only the
        /// first button with that caption in a frame reports it.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            drawing.Add(text);
            return clicks.Remove(text);
        }

        public static void Label(Rect position, string text) { drawing.Add(text); }
    }
}
