// Stand-in for UnityEngine.Time: simulated clock advanced by a fixed step per frame (see EngineHost).
namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1f;
        internal static float _time, _deltaTime, _unscaledTime, _unscaledDeltaTime;
        internal static int _frameCount;

        public static float time { get { return _time; } }
        public static float deltaTime { get { return _deltaTime; } }
        public static float unscaledTime { get { return _unscaledTime; } }
        public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
        /// <summary>
        /// smoothDeltaTime, realtimeSinceStartup and timeSinceLevelLoad only mirror the simulated
        /// clocks in this stub, whereas Unity smooths the first over frames, reads real time for
        /// the second and restarts the third on each scene load.
        /// </summary>
        public static float smoothDeltaTime { get { return _deltaTime; } }
        public static float realtimeSinceStartup { get { return _unscaledTime; } }
        public static float timeSinceLevelLoad { get { return _time; } }
        public static int frameCount { get { return _frameCount; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        /// <summary>
        /// The step is not limited by maximumDeltaTime in this stub, whereas Unity caps deltaTime
        /// at that value.
        /// </summary>
        internal static void Advance(float frameTime)
        {
            _frameCount++;
            _unscaledDeltaTime = frameTime;
            _unscaledTime += frameTime;
            _deltaTime = frameTime * _timeScale;
            _time += _deltaTime;
        }

        internal static void Reset()
        {
            _timeScale = 1f;
            _time = _deltaTime = _unscaledTime = _unscaledDeltaTime = 0f;
            _frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
