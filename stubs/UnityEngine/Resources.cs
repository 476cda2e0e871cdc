// Stand-in for UnityEngine.Resources: loads views (.prefab text), data (.json) and texts from EngineHost.resourcesPath; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        internal static void ClearCache() { lock (_cache) _cache.Clear(); }
        internal static bool IsCached(Object o) { lock (_cache) return _cache.ContainsValue(o); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            if (type == typeof(Object) && FileFor(path, ".prefab") != null) type = typeof(GameObject);
            string key = path + "|" + type.FullName;
            lock (_cache)
                if (_cache.TryGetValue(key, out Object hit) && hit != null) return hit;
            Object result = LoadUncached(path, type);
            if (result != null) lock (_cache) _cache[key] = result;
            return result;
        }

        static string FileFor(string path, params string[] extensions)
        {
            string root = EngineHost.resourcesPath;
            if (root == null) return null;
            foreach (string ext in extensions)
            {
                string f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        static string AssetName(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        static Object LoadUncached(string path, Type type)
        {
            string file;
            bool wantsView = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsView && (file = FileFor(path, ".prefab")) != null)
            {
                if (type == typeof(GameObject)) return PrefabLoader.Load(file, AssetName(path));
                GameObject prefab = (GameObject)Load(path, typeof(GameObject));
                return prefab != null ? prefab.GetComponent(type) : null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && (file = FileFor(path, ".json", ".asset")) != null)
            {
                try { return JsonAsset.Load(File.ReadAllText(file), type, AssetName(path)); }
                catch (Exception e) { Debug.LogError("Resources.Load " + path + ": " + e.Message); return null; }
            }
            if ((type == typeof(TextAsset) || type == typeof(Object)) && (file = FileFor(path, ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml")) != null)
                return new TextAsset(File.ReadAllBytes(file), AssetName(path));
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type)
                || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            // For a type with no matching file, this stub makes a blank object of that type named
            // after the last path segment, whereas Unity's Resources.Load returns null when
            // nothing exists at the path.
            if (type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object placeholder = (Object)Activator.CreateInstance(type);
            placeholder.name = AssetName(path);
            return placeholder;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string root = EngineHost.resourcesPath;
            path = (path ?? "").Replace('\\', '/').Trim('/');
            string dir = root == null ? null : Path.Combine(root, path);
            if (dir != null && Directory.Exists(dir))
            {
                SortedSet<string> names = new SortedSet<string>(StringComparer.Ordinal);
                foreach (string f in Directory.GetFiles(dir)) names.Add(Path.GetFileNameWithoutExtension(f));
                foreach (string n in names)
                {
                    Object o = Load(path.Length == 0 ? n : path + "/" + n, systemTypeInstance);
                    if (o != null && systemTypeInstance.IsInstanceOfType(o)) list.Add(o);
                }
            }
            else
            {
                Object o = Load(path, systemTypeInstance);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Both calls do nothing in this stub, and loaded objects stay in the cache, whereas Unity
        /// frees asset memory here.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }
}
