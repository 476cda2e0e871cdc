// Stand-in for UnityEngine.Screen: a fixed landscape display (no real window).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1136;
        public static int height { get; internal set; } = 640;
        public static bool showCursor { get; set; } = true;
    }
}
