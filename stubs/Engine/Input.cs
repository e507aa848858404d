// Stand-in for Unity's engine (UnityEngine): Input (keys pressed by EngineHost.PressKey), KeyCode, Screen, SleepTimeout.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Key state comes from a queue that NextFrame shifts into down and then up, not from a device,
    /// and SetResolution ignores its fullscreen argument.
    /// </summary>
    public static class Input
    {
        internal static List<KeyCode> queued = new List<KeyCode>(), down = new List<KeyCode>(), up = new List<KeyCode>();

        internal static void NextFrame()
        {
            up = down;
            down = queued;
            queued = new List<KeyCode>();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
