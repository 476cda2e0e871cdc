// Host API of the engine stand-in: what the Unity player does around the game's scripts (frames, resources path, reset).
// Used by the player program (stubs/Player) and by tests, never by game code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        static string _resourcesPath;
        static bool _resourcesPathSet;

        // Folder that Resources.Load reads. Default: the nearest folder holding Assets/Resources, looked for upwards
        // from Environment.CurrentDirectory, then from AppContext.BaseDirectory.
        public static string resourcesPath
        {
            get
            {
                if (!_resourcesPathSet)
                {
                    _resourcesPath = FindResources(Environment.CurrentDirectory) ?? FindResources(AppContext.BaseDirectory);
                    _resourcesPathSet = true;
                }
                return _resourcesPath;
            }
            set
            {
                _resourcesPath = value;
                _resourcesPathSet = true;
                Resources.ClearCache();
            }
        }

        static string FindResources(string start)
        {
            for (DirectoryInfo d = start == null ? null : new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "Assets", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        // Seconds of unscaled time one Step advances.
        public static float frameTime = 1f / 30f;

        // One frame: advance Time, Start pending, Update, coroutines & invokes, LateUpdate, end-of-frame coroutines, destroy queue.
        public static void Step() { EngineLoop.Step(frameTime); }

        // Step until that much unscaled time passed.
        public static void Run(float seconds)
        {
            int steps = (int)Math.Ceiling(seconds / frameTime - 1e-4);
            for (int i = 0; i < steps; i++) Step();
        }

        // Destroy all objects at once, clear coroutines/invokes, reset Time, PlayerPrefs and the resource cache.
        public static void Reset()
        {
            EngineLoop.Reset();
            Resources.ClearCache();
            Time.Reset();
            PlayerPrefs.DeleteAll();
        }

        // The one touch at a screen point: pressed or released (Input shows it from the next frame on).
        public static void Touch(Vector3 screenPosition, bool pressed) { Input.Touch(screenPosition, pressed); }

        // Root objects of the scene (not prefab templates), in creation order.
        public static IEnumerable<GameObject> roots { get { return EngineLoop.Roots(); } }
    }
}
