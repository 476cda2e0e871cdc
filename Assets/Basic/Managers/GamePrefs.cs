/*
 * Wraps PlayerPrefs one to one, with the same keys. A missing key reads as the given default,
 * which is 0 or "" if none is passed. Writes are put on disk by Save.
 */
using UnityEngine;

namespace Basic.Managers
{
    // The game's saved preferences (local language, sound switches, last server …) over PlayerPrefs.
    public static class GamePrefs
    {
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
