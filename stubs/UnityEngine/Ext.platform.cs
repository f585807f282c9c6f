// Part of the stand-in for the Unity engine: members that the platform classes call (see the README).
namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>The handler that the game registered for log messages (kept; null when none).</summary>
        public static LogCallback logCallback;

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
    }
}
