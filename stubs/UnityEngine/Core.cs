// Part of the stand-in for the Unity engine: Time, Debug, Application, PlayerPrefs, Screen, Input and the other engine statics.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static partial class Time
    {
        /// <summary>The fixed length of one frame in seconds of unscaled time.</summary>
        public static float step = 1f / 30f;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// The same every frame, where Unity measures each frame's real length; with timeScale 0.5
        /// every frame is 1/60 s.
        /// </summary>
        public static float deltaTime { get { return step * timeScale; } }
        public static float unscaledDeltaTime { get { return step; } }
        /// <summary>
        /// Assignments are dropped and the value scales with timeScale; in Unity fixedDeltaTime can
        /// be set and is not multiplied by timeScale.
        /// </summary>
        public static float fixedDeltaTime { get { return step * timeScale; } set { } }
        /// <summary>
        /// realtimeSinceStartup grows by one step a frame rather than by wall-clock time as in
        /// Unity, so with step at 1/30, 30 frames add exactly 1 second.
        /// </summary>
        internal static void Advance() { frameCount++; time += deltaTime; unscaledTime += step; realtimeSinceStartup += step; }
        internal static void Reset() { frameCount = 0; time = unscaledTime = realtimeSinceStartup = 0; timeScale = 1; }
    }

    public static partial class Debug
    {
        /// <summary>Prints the message and hands it to the handler that Application.RegisterLogCallback set, as Unity does.</summary>
        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            Application.logCallback?.Invoke(text, stackTrace, type);
        }
        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(LogType.Error, message, ""); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e)
        {
            EngineLoop.Exceptions.Add(e);
            Console.WriteLine("Exception: " + e);
            Application.logCallback?.Invoke(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
        }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum SystemLanguage { Chinese, English, Korean, Unknown }

    public static partial class Application
    {
        /// <summary>The folder for saved data (env UNITY_DATA_PATH; default: a folder of this process under the temp dir).</summary>
        public static string DataFolder
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-data-" + Environment.ProcessId);
                Directory.CreateDirectory(p);
                return p;
            }
        }
        static string Sub(string name) { string p = Path.Combine(DataFolder, name); Directory.CreateDirectory(p); return p; }
        /// <summary>
        /// Always Android, whatever machine runs it; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath { get { return Sub("persistent"); } }
        public static string dataPath { get { return Sub("data"); } }
        public static string loadedLevelName = "";
        /// <summary>The machine's user-interface language, as Unity reads the device's (Unknown for one not listed).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "zh": return SystemLanguage.Chinese;
                    case "en": return SystemLanguage.English;
                    case "ko": return SystemLanguage.Korean;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
        public static void Quit() { EngineLoop.QuitRequested = true; }
        /// <summary>
        /// The URL is only recorded in EngineLoop.OpenedUrls and nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { EngineLoop.OpenedUrls.Add(url); }
        public static void LoadLevel(string name) { EngineLoop.QueueScene(name, false); }
        public static void LoadLevelAdditive(string name) { EngineLoop.QueueScene(name, true); }
    }

    /// <summary>Kept in prefs.json in the data folder.</summary>
    public static partial class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath { get { return Path.Combine(Application.DataFolder, "prefs.json"); } }
        internal static void Load()
        {
            prefs = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
        }
        static Dictionary<string, object> P { get { if (prefs == null) Load(); return prefs; } }
        static object Get(string key) { object v; return P.TryGetValue(key, out v) ? v : null; }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(P, Formatting.Indented)); }
        public static bool HasKey(string key) { return P.ContainsKey(key); }
        public static void DeleteKey(string key) { P.Remove(key); }
        public static void DeleteAll() { P.Clear(); }
        public static void SetInt(string key, int value) { P[key] = (long)value; }
        public static void SetString(string key, string value) { P[key] = value; }
        public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is long l ? (int)l : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is double d ? (float)d : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Get(key) as string ?? defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless code assigns them; in Unity these are read-only and come
        /// from the display.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public partial struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    /// <summary>
    /// No device here: a test or run sets the touches, the mouse position, and the keys held, pressed and
    /// released (mouse buttons are KeyCode.Mouse0..2); pressed and released are cleared after each frame.
    /// </summary>
    public static partial class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static Vector3 mousePosition;
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static bool GetMouseButtonDown(int b) { return pressed.Contains(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return released.Contains(KeyCode.Mouse0 + b); }
        internal static void EndFrame() { pressed.Clear(); released.Clear(); }
    }

    public enum KeyCode { Escape = 27, Mouse0 = 323, Mouse1, Mouse2 }

    public enum AndroidActivityIndicatorStyle { Large = 0 }
    public static partial class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public static partial class QualitySettings
    {
        static int level = 2;
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int antiAliasing;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level + 1); }
        public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level - 1); }
    }

    public enum FogMode { Exponential, ExponentialSquared }
    public static partial class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Color fogColor = Color.gray, ambientLight = Color.gray;
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300;
    }

    public partial struct LayerMask
    {
        /// <summary>Unity's built-in layers, then the project's own (user layers 8 and up), by the names the code asks for.</summary>
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI", "Cell", "DangerousArea", "DefaultLarge",
            "DefaultMiddle", "DefaultSmall", "DriftNoticeZone", "Friend", "Garage3D", "Gate", "GuardRail", "HUV", "Player", "Rival", "Shadow", "Traffic" };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }
    }

    public static partial class Caching
    {
        /// <summary>
        /// Nothing is ever cached here: ready is always true and no version counts as cached; Unity
        /// answers from its cache.
        /// </summary>
        public static bool ready { get { return true; } }
        public static bool IsVersionCached(string url, int version) { return false; }
    }

    public static partial class AudioListener
    {
        public static float volume = 1;
    }
}
