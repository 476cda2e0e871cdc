using System;

namespace Basic.Managers
{
    // The game's log: Debug lines only while isDebug, warnings and errors always. After InitErrorHandler, every
    // error (Log.Error and uncaught exceptions) is also handed to the handler (PingManager pushes it to the server).
    public static class Log
    {
        public static bool isDebug = true;
        private static Action<string> _errorHandler;

        public static void Debug(object message)
        {
            if (isDebug) UnityEngine.Debug.Log(message);
        }

        public static void Warning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void Error(object message)
        {
            UnityEngine.Debug.LogError(message);
            if (_errorHandler != null) _errorHandler(Convert.ToString(message));
        }

        public static void InitErrorHandler(Action<string> handler)
        {
            if (_errorHandler == null)
                AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                {
                    if (_errorHandler != null) _errorHandler(Convert.ToString(e.ExceptionObject));
                };
            _errorHandler = handler;
        }
    }
}
