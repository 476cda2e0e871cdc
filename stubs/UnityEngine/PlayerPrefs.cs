// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { lock (_values) _values[key] = value; }
        public static void SetFloat(string key, float value) { lock (_values) _values[key] = value; }
        public static void SetString(string key, string value) { lock (_values) _values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { lock (_values) return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { lock (_values) return _values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { lock (_values) return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { lock (_values) return _values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (_values) _values.Remove(key); }
        public static void DeleteAll() { lock (_values) _values.Clear(); }
        /// <summary>
        /// Nothing is written out in this stub, so values last only for the run, whereas Unity
        /// stores saved preferences on disk.
        /// </summary>
        public static void Save() { }
    }
}
