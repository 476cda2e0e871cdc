/*
 * Loads prefabs from Resources by a key built with Resourcer.PathOf from bundle and name,
 * instantiates them, and keeps recycled views in per-key stacks under a hidden "Pool" root that
 * survives scene loads. _keys records the key of each instance made by name; only those instances
 * can go back into a stack, so copies made by Get(prefab) are destroyed by Recycle. GetUI adds the
 * panel named after a Layout_ component and reopens it; Recycle closes the panel before pooling or
 * destroying the view.
 */
using System;
using System.Collections.Generic;
using Basic.Views;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Basic.Managers
{
    // Creates views from their prefabs and takes them back. A view named N of bundle B is the prefab Resources "B/N"
    // (bundle GUI when none is named), i.e. Assets/Resources/GUI/GUI_X.prefab for Pool.GetUI("GUI_X").
    // A GUI view whose root holds a Layout_X gets the panel X (when such a class exists) added beside it.
    // Recycle closes a panel; views whose Layout_Panel says canPool are kept (inactive) and handed out again.
    public static class Pool
    {
        public const string GUI_BUNDLE = "GUI";

        /// <summary>
        /// Inactive instances waiting for reuse, one stack per resource key; an entry may have been
        /// destroyed meanwhile, which _TakePooled skips.
        /// </summary>
        private static readonly Dictionary<string, Stack<GameObject>> _pooled = new Dictionary<string, Stack<GameObject>>();
        /// <summary>
        /// Destroy removes the entry, while pooling keeps it, so a reused instance can be pooled
        /// again.
        /// </summary>
        private static readonly Dictionary<GameObject, string> _keys = new Dictionary<GameObject, string>();
        private static Transform _poolRoot;

        // GetPrefab(name) or GetPrefab(bundle, name), as the game calls it: Pool.GetPrefab("HERO", "10011") is HERO/10011
        public static GameObject GetPrefab(string name)
        {
            return _LoadPrefab(name, null);
        }

        public static GameObject GetPrefab(string bundle, string name)
        {
            return _LoadPrefab(name, bundle);
        }

        private static GameObject _LoadPrefab(string name, string bundle)
        {
            // A null bundle means GUI_BUNDLE, so GetPrefab("X") loads GUI/X.
            GameObject prefab = UnityEngine.Resources.Load<GameObject>(Resourcer.PathOf(bundle ?? GUI_BUNDLE, name));
            if (prefab == null) Log.Warning("Pool: no view " + Resourcer.PathOf(bundle ?? GUI_BUNDLE, name));
            return prefab;
        }

        public static GameObject Get(string name, string bundle = null)
        {
            return Get(name, (Transform)null, bundle);
        }

        public static GameObject Get(string name, Transform parent, string bundle = null)
        {
            string key = Resourcer.PathOf(bundle ?? GUI_BUNDLE, name);
            // A pooled instance is taken first; the prefab is loaded only when no live instance is
            // stacked for this key.
            GameObject go = _TakePooled(key);
            bool reused = go != null;
            if (go == null)
            {
                GameObject prefab = _LoadPrefab(name, bundle);
                if (prefab == null) return null;
                go = (GameObject)Object.Instantiate(prefab);
                // The name is set to the bare view name, which is what GetUI later matches open
                // panels against.
                go.name = name;
                // Only fresh name-based instances are keyed here; this is what lets Recycle pool
                // them later.
                _keys[go] = key;
            }
            _Attach(go, parent);
            if (!go.activeSelf) go.SetActive(true);
            // Only a reused instance has its panel reopened here; a fresh one is not.
            Panel panel = reused ? go.GetComponent<Panel>() : null;
            if (panel != null) panel.Reopen();
            return go;
        }

        public static GameObject Get(string name, Vector3 position, Quaternion rotation, string bundle = null)
        {
            GameObject go = Get(name, (Transform)null, bundle);
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return go;
        }

        public static GameObject Get(string name, Transform parent, Vector3 localPosition, Quaternion localRotation)
        {
            // The (string)null cast picks the Get(name, Transform, bundle) overload, so the GUI
            // bundle is used.
            GameObject go = Get(name, parent, (string)null);
            if (go != null)
            {
                go.transform.localPosition = localPosition;
                go.transform.localRotation = localRotation;
            }
            return go;
        }

        public static GameObject Get(string name, Transform parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
        {
            GameObject go = Get(name, parent, localPosition, localRotation);
            if (go != null) go.transform.localScale = localScale;
            return go;
        }

        public static GameObject Get(GameObject prefab)
        {
            return Get(prefab, (Transform)null);
        }

        public static GameObject Get(GameObject prefab, Transform parent)
        {
            if (prefab == null) return null;
            GameObject go = (GameObject)Object.Instantiate(prefab);
            go.name = prefab.name;
            // With no parent given, the copy goes under the prefab's own parent, i.e. beside a
            // scene template; these copies get no key, so Recycle destroys them.
            _Attach(go, parent != null ? parent : prefab.transform.parent);
            if (!go.activeSelf) go.SetActive(true);
            return go;
        }

        public static GameObject Get(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            GameObject go = Get(prefab, (Transform)null);
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return go;
        }

        public static GameObject GetUI(string name)
        {
            return GetUI(name, false);
        }

        // multiple: open another instance even when a view of this name is open already (alerts stack).
        public static GameObject GetUI(string name, bool multiple)
        {
            if (!multiple)
            {
                // Without multiple, an active panel with the same GameObject name is brought to
                // the front and returned instead of opening a second one.
                Panel open = Panel.allPanelsWithFixDepth.Find(p => p != null && p.gameObject.name == name && p.gameObject.activeSelf);
                if (open != null)
                {
                    open.AdjustPanelDepth();
                    return open.gameObject;
                }
            }
            // Views go under the scene's 2D UI layer, or to the root when there is no Scene
            // instance.
            return GetUI(name, Scene.Instance != null ? Scene.Instance.uiLayer2D : null);
        }

        public static GameObject GetUI(string name, Transform parent)
        {
            GameObject go = Get(name, parent, GUI_BUNDLE);
            if (go == null) return null;
            // The Layout_ step runs before the Panel lookup, so a panel added just now is reopened
            // too.
            _AddPanelOfLayout(go);
            Panel panel = go.GetComponent<Panel>();
            if (panel != null) panel.Reopen();
            return go;
        }

        public static T GetUI<T>(string name) where T : Component
        {
            return _PanelOf<T>(GetUI(name));
        }

        public static T GetUI<T>(string name, bool multiple) where T : Component
        {
            return _PanelOf<T>(GetUI(name, multiple));
        }

        public static T GetUI<T>(string name, Transform parent) where T : Component
        {
            return _PanelOf<T>(GetUI(name, parent));
        }

        public static T GetComponent<T>(GameObject go) where T : Component
        {
            if (go == null) return null;
            T c = go.GetComponent<T>();
            // Adds the component when missing, so for a non-null object the result is never null;
            // GetUI<T> therefore attaches T when the view lacks it.
            return c != null ? c : go.AddComponent<T>();
        }

        public static T GetComponent<T>(Component component) where T : Component
        {
            return component == null ? null : GetComponent<T>(component.gameObject);
        }

        public static void Recycle(GameObject go)
        {
            if (go == null) return;
            Panel panel = go.GetComponent<Panel>();
            if (panel != null) panel.Close();
            string key;
            Layout_Panel layout = go.GetComponent<Layout_Panel>();
            // Pooled only when the view's Layout_Panel allows it and the object was created by
            // name; everything else is destroyed.
            if (layout != null && layout.canPool && _keys.TryGetValue(go, out key))
            {
                go.SetActive(false);
                // Under the inactive root the object stays inactive in the hierarchy and is kept
                // across scene loads.
                go.transform.parent = _PoolRoot();
                Stack<GameObject> stack;
                if (!_pooled.TryGetValue(key, out stack)) _pooled[key] = stack = new Stack<GameObject>();
                // The Contains check keeps a second Recycle of the same object from pushing it
                // twice, which would hand it out twice.
                if (!stack.Contains(go)) stack.Push(go);
                return;
            }
            Destroy(go);
        }

        public static void Recycle(Component component)
        {
            if (component != null) Recycle(component.gameObject);
        }

        public static void Destroy(GameObject go)
        {
            if (go == null) return;
            _keys.Remove(go);
            Object.Destroy(go);
        }

        private static GameObject _TakePooled(string key)
        {
            Stack<GameObject> stack;
            if (!_pooled.TryGetValue(key, out stack)) return null;
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                // Objects destroyed while pooled compare equal to null and are dropped from the
                // stack.
                if (go != null) return go;
            }
            return null;
        }

        private static void _Attach(GameObject go, Transform parent)
        {
            // Assigning transform.parent keeps the world pose, so the local values are saved first
            // and restored after; the object keeps its prefab-local position, rotation and scale
            // relative to the new parent.
            Vector3 scale = go.transform.localScale;
            Vector3 position = go.transform.localPosition;
            Quaternion rotation = go.transform.localRotation;
            go.transform.parent = parent;
            go.transform.localPosition = position;
            go.transform.localRotation = rotation;
            go.transform.localScale = scale;
            // Only the root takes the parent's layer; its children keep theirs.
            if (parent != null) go.layer = parent.gameObject.layer;
        }

        private static Transform _PoolRoot()
        {
            if (_poolRoot == null)
            {
                GameObject root = new GameObject("Pool");
                Object.DontDestroyOnLoad(root);
                root.SetActive(false);
                _poolRoot = root.transform;
            }
            return _poolRoot;
        }

        private static T _PanelOf<T>(GameObject go) where T : Component
        {
            return GetComponent<T>(go);
        }

        /// <summary>
        /// Short class name to Panel type, built on the first GetUI and reused afterwards.
        /// </summary>
        private static Dictionary<string, Type> _panelTypes;

        // The panel class named like the view's Layout_X (X), among the game's Panel classes.
        private static void _AddPanelOfLayout(GameObject go)
        {
            if (_panelTypes == null)
            {
                _panelTypes = new Dictionary<string, Type>();
                // Only the assembly that declares Panel is scanned; when two classes share a short
                // name, the first one found wins.
                foreach (Type t in typeof(Panel).Assembly.GetTypes())
                    if (typeof(Panel).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && !_panelTypes.ContainsKey(t.Name))
                        _panelTypes[t.Name] = t;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c == null) continue;
                string layoutName = c.GetType().Name;
                Type panelType;
                // E.g. a Layout_Shop component on the root adds the Panel class named Shop when
                // one was found and none is attached yet; components on children are not
                // considered.
                if (layoutName.StartsWith("Layout_") && _panelTypes.TryGetValue(layoutName.Substring("Layout_".Length), out panelType)
                    && go.GetComponent(panelType) == null)
                    go.AddComponent(panelType);
            }
        }
    }
}
