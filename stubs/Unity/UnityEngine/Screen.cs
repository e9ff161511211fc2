// Stand-in of the Unity engine's Screen (display modes): the display's resolutions and current mode, and
// the player's window size and full-screen mode, which SetResolution and fullScreenMode change.
namespace UnityEngine
{
    public static partial class Screen
    {
        /// <summary>The display's modes, as the driver gives them (a 60 Hz and a 144 Hz monitor's list by default).</summary>
        public static Resolution[] resolutions = DefaultResolutions();
        /// <summary>The display's own mode; the window's size is width and height.</summary>
        public static Resolution currentResolution = new Resolution(1920, 1080, 60);
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

        public static bool fullScreen
        {
            get { return fullScreenMode != FullScreenMode.Windowed; }
            set { if (value != fullScreen) fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullscreen;
        }
        public static void SetResolution(int width, int height, FullScreenMode mode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = mode;
        }

        static Screen() { EngineLoop.ResetHooks += ResetModes; }

        static Resolution[] DefaultResolutions()
        {
            return new[]
            {
                new Resolution(1280, 720, 60), new Resolution(1280, 720, 144), new Resolution(1600, 900, 60),
                new Resolution(1920, 1080, 60), new Resolution(1920, 1080, 144), new Resolution(2560, 1440, 60)
            };
        }
        static void ResetModes()
        {
            resolutions = DefaultResolutions();
            currentResolution = new Resolution(1920, 1080, 60);
            fullScreenMode = FullScreenMode.FullScreenWindow;
            width = 1920;
            height = 1080;
        }
    }
}
