// Part of the stand-in for the Unity engine: members that the platform classes call (DeviceInfo, InGameLog).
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

    /// <summary>The device as this machine stands in for it: fixed values that a test may set.</summary>
    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier = "0123456789abcdef0123456789abcdef";
        public static string deviceModel = "Android Device";
        public static string deviceName = "Android";
        public static string operatingSystem = "Android OS 4.4.2 / API-19";
        public static string processorType = "ARMv7";
        public static int processorCount = 4;
        public static int systemMemorySize = 2048;
        public static string graphicsDeviceName = "Adreno";
        public static int graphicsMemorySize = 512;
        public static bool supportsRenderTextures = true;
    }
}
