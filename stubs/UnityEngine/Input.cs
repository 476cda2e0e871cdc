// Stand-in for UnityEngine.Input: one mouse/touch that the host (player, tests) presses and releases through
// EngineHost.Touch; a press or release shows in GetMouseButtonDown/Up for the frame after it. A tap that NGUI's camera
// delivers (UICamera.Click) leaves its position and release for the next frame's Update. No keyboard.
namespace UnityEngine
{
    public static class Input
    {
        static bool _held, _down, _up;
        static int _upFrame = -1, _tapSeq;

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetMouseButton(int button) { return button == 0 && _held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButtonUp(int button)
        {
            if (button != 0) return false;
            if (_up) return true;
            MonoBehaviour mb = EngineLoop.updating;
            return Time.frameCount == _upFrame && (mb == null || mb._enabledSeq <= _tapSeq);
        }

        // Host side (player `click PATH`, tests): a tap released at this screen point; as in Unity, where the release and
        // NGUI's OnClick come in one frame, what the click enables does not see the release.
        public static void Tap(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            _upFrame = Time.frameCount + 1;
            _tapSeq = EngineLoop._enableSeq;
        }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }

        internal static void Touch(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed != _held) { if (pressed) _down = true; else _up = true; }
            _held = pressed;
        }

        // after a frame: the press or release has been seen
        internal static void EndFrame() { _down = _up = false; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
