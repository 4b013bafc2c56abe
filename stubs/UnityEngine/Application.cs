// Stands in for the Unity engine: Application, Time, Screen, SystemInfo, Debug and their enums.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's application, time, screen, device and logging classes without an engine.
    /// </summary>
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, WindowsPlayer = 2, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public enum LogType { Error, Warning = 2, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform => EngineHost.Platform;

        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;

        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");

        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        public static string version => EngineHost.Version;

        /// <summary>
        /// Always reachable over a local network here; Unity reports the device's actual connection
        /// state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit() => EngineHost.Quit();

        // There is no screen: the file is a blank 1x1 PNG.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(AppContext.BaseDirectory, filename);
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
        }

        // Like the engine, the event is raised only for messages logged on the main thread.
        internal static void Log(string condition, string stackTrace, LogType type)
        {
            if (EngineHost.mainThread == -1 || EngineHost.mainThread == Environment.CurrentManagedThreadId)
                logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Time
    {
        internal static float unscaledTime, fixedTime;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup => unscaledTime;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            unscaledTime = fixedTime = time = deltaTime = unscaledDeltaTime = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280x720 here, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width => 1280;

        public static int height => 720;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed "PC" here; Unity reports the actual device model.
        /// </summary>
        public static string deviceModel => "PC";

        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);

        public static void LogWarning(object message) => Write(message, LogType.Warning);

        public static void LogError(object message) => Write(message, LogType.Error);

        internal static void LogException(Exception e) => Write(e, LogType.Exception);

        /// <summary>
        /// Draws nothing in this stub; Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (message is Exception e) Application.Log(e.GetType().FullName + ": " + e.Message, e.StackTrace, type);
            else Application.Log(text, type == LogType.Error ? Environment.StackTrace : "", type);
        }
    }
}
