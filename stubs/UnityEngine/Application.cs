// Stand-in for UnityEngine.Application: the device stand-in (not the editor, not a web player); browser and quit calls are logged.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;

        // Unity's dataPath is the project's Assets folder: the parent of the Resources folder the engine reads.
        public static string dataPath
        {
            get
            {
                string res = EngineHost.resourcesPath;
                // With no Resources folder found, this gives the working directory.
                return res != null ? Path.GetDirectoryName(Path.GetFullPath(res)).Replace('\\', '/') : Directory.GetCurrentDirectory().Replace('\\', '/');
            }
        }

        public static void Quit() { Debug.Log("[device] Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("[device] Application.OpenURL " + url); }
        public static void ExternalCall(string functionName, params object[] args)
        {
            Debug.Log("[device] Application.ExternalCall " + functionName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
        public static void ExternalEval(string script) { Debug.Log("[device] Application.ExternalEval " + script); }
    }
}
