// Stand-in of the Unity engine's Application: data folders set by the driver, Quit recorded.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;
        public static string dataPath { get { return DataFolder("data"); } }
        public static string persistentDataPath { get { return DataFolder("persistent"); } }
        public static string streamingAssetsPath { get { return DataFolder("StreamingAssets"); } }
        /// <summary>The folder the driver gives the build; a temporary one when none is set.</summary>
        public static string DataRoot { get { return dataFolder; } set { dataFolder = value; } }
        public static bool QuitCalled { get; private set; }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        /// <summary>
        /// Always WindowsPlayer on any machine, unlike Unity, which reports the platform the build
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static string version = "1.0";
        public static string productName = "ZalveRen";
        public static bool runInBackground;
        public static string LastOpenedURL { get; private set; }

        static string DataFolder(string sub)
        {
            if (dataFolder == null) dataFolder = Path.Combine(Path.GetTempPath(), "zalveren-" + Guid.NewGuid().ToString("N"));
            string path = Path.Combine(dataFolder, sub);
            Directory.CreateDirectory(path);
            return path;
        }
        internal static void Reset()
        {
            QuitCalled = false; LastOpenedURL = null; dataFolder = null;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
        public static void Quit() { QuitCalled = true; EngineLoop.QuitRequested = true; }
        public static void Quit(int exitCode) { Quit(); }
        /// <summary>
        /// Only records the url, unlike Unity, whose OpenURL hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { LastOpenedURL = url; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, Android = 11, IPhonePlayer = 8, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
