// Stand-in for UnityEngine.Screen: a fixed 640x1136 portrait screen (the size the game's layout is made for);
// SetResolution and sleepTimeout hold the values set on them.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 640;
        public static int height { get; private set; } = 1136;
        /// <summary>-1 keeps the screen on, -2 (the start value) leaves it to the device, as in Unity.</summary>
        public static int sleepTimeout { get; set; } = -2;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
