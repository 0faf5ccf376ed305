// Stand-in for UnityEngine.Application: the player's settings, its data folder, URLs opened (printed),
// and scene loads by name (alone or beside the loaded ones), which the frame loop carries out at the end of the frame.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum ThreadPriority { Low = 0, Normal = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isPlaying { get { return true; } }
        /// <summary>The app's version (PlayerSettings.bundleVersion, not in the scripts): Unity's default.</summary>
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        /// <summary>The player's data folder: NEPTUNE_DATA, else a folder under the system's temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("NEPTUNE_DATA") ?? Path.Combine(Path.GetTempPath(), "neptune-player");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("[Player] open URL " + url); }
        public static void LoadLevel(string name) { StandIn.Engine.RequestScene(name); }
        /// <summary>Builds the named scene beside the loaded ones at the end of the frame.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return StandIn.Engine.RequestAdditiveScene(name); }
        /// <summary>Ends the run after this frame; each script gets OnApplicationQuit.</summary>
        public static void Quit() { StandIn.Engine.RequestQuit(); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
