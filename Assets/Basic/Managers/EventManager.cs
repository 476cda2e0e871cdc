/*
 * Keeps a table from a (target, event name) pair to an ordered list of delegates. The static
 * methods work on the single lazily made instance and reach the same _Add and _Remove as the
 * instance methods. A dispatch walks a snapshot of the matching list and calls each delegate in
 * its own way. String targets match by value and every other target matches by reference, so two
 * equal but distinct objects are separate dispatchers.
 */
using System;
using System.Collections.Generic;

namespace Basic.Managers
{
    // Events keyed by (dispatcher, event name). A listener is any delegate: one without parameters is called bare,
    // one taking object[] (params object[]) gets the dispatch arguments, others get them positionally.
    // The static AddListener/RemoveListener/Dispatch and the instance AddEventListener/... share one table.
    public class EventManager
    {
        private static EventManager _instance;

        public static EventManager instance
        {
            get
            {
                if (_instance == null) _instance = new EventManager();
                return _instance;
            }
        }

        private struct Key : IEquatable<Key>
        {
            public object target;
            public string type;

            public bool Equals(Key other)
            {
                // Equal strings can be different objects, so they compare by value. Anything else,
                // boxed numbers included, compares by reference, so a boxed int key matches only
                // that same box. Two null targets are equal.
                return type == other.type && (ReferenceEquals(target, other.target) || (target is string && Equals(target, other.target)));
            }

            public override bool Equals(object obj) { return obj is Key && Equals((Key)obj); }

            public override int GetHashCode()
            {
                // The hash must agree with Equals: strings use their value hash, other targets use
                // their identity hash. RuntimeHelpers.GetHashCode returns 0 for null, so a null
                // target still hashes.
                int h = target is string ? target.GetHashCode() : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(target);
                return h * 31 + (type == null ? 0 : type.GetHashCode());
            }
        }

        private readonly Dictionary<Key, List<Delegate>> _listeners = new Dictionary<Key, List<Delegate>>();

        public void Init()
        {
            // Drops every listener of every target.
            _listeners.Clear();
        }

        public void AddEventListener(object target, string type, Action listener, bool useCapture = false, bool useWeakReference = false)
        {
            _Add(target, type, listener);
        }

        public void AddEventListener(object target, string type, Action<object[]> listener, bool useCapture = false, bool useWeakReference = false)
        {
            _Add(target, type, listener);
        }

        public void AddEventListener<T>(object target, string type, T listener, bool useCapture = false, bool useWeakReference = false) where T : Delegate
        {
            _Add(target, type, listener);
        }

        public void RemoveEventListener(object target, string type, Action listener)
        {
            _Remove(target, type, listener);
        }

        public void RemoveEventListener(object target, string type, Action<object[]> listener)
        {
            _Remove(target, type, listener);
        }

        public void RemoveEventListener<T>(object target, string type, T listener) where T : Delegate
        {
            _Remove(target, type, listener);
        }

        public void DispatchEvent(object target, string type, params object[] args)
        {
            Key key = new Key { target = target, type = type };
            List<Delegate> list;
            if (!_listeners.TryGetValue(key, out list)) return;
            // Iterates a copy, so listeners may add or remove during a dispatch. The Contains
            // check skips a listener removed by an earlier one in the same dispatch; a listener
            // added during the dispatch is first called on the next one.
            foreach (Delegate d in list.ToArray())
                if (list.Contains(d)) _Invoke(d, args ?? new object[0]);
        }

        public static void AddListener(object target, string type, Action listener, bool useCapture = false, bool useWeakReference = false)
        {
            instance._Add(target, type, listener);
        }

        public static void AddListener(object target, string type, Action<object[]> listener, bool useCapture = false, bool useWeakReference = false)
        {
            instance._Add(target, type, listener);
        }

        public static void AddListener<T>(object target, string type, T listener, bool useCapture = false, bool useWeakReference = false) where T : Delegate
        {
            instance._Add(target, type, listener);
        }

        public static void RemoveListener(object target, string type, Action listener)
        {
            instance._Remove(target, type, listener);
        }

        public static void RemoveListener(object target, string type, Action<object[]> listener)
        {
            instance._Remove(target, type, listener);
        }

        public static void RemoveListener<T>(object target, string type, T listener) where T : Delegate
        {
            instance._Remove(target, type, listener);
        }

        public static void Dispatch(object target, string type, params object[] args)
        {
            instance.DispatchEvent(target, type, args);
        }

        private void _Add(object target, string type, Delegate listener)
        {
            if (listener == null) return;
            Key key = new Key { target = target, type = type };
            List<Delegate> list;
            if (!_listeners.TryGetValue(key, out list)) _listeners[key] = list = new List<Delegate>();
            // A delegate equal to one already listed (same method, same target object) is not
            // added twice, so a single remove takes it off.
            if (!list.Contains(listener)) list.Add(listener);
        }

        private void _Remove(object target, string type, Delegate listener)
        {
            Key key = new Key { target = target, type = type };
            List<Delegate> list;
            if (listener == null || !_listeners.TryGetValue(key, out list)) return;
            list.Remove(listener);
            // A key whose list is empty is removed, so the table does not grow with targets that
            // have no listeners left.
            if (list.Count == 0) _listeners.Remove(key);
        }

        private static void _Invoke(Delegate d, object[] args)
        {
            Action bare = d as Action;
            if (bare != null) { bare(); return; }
            Action<object[]> withArgs = d as Action<object[]>;
            if (withArgs != null) { withArgs(args); return; }
            System.Reflection.ParameterInfo[] ps = d.Method.GetParameters();
            // A delegate type other than Action<object[]> that takes one object[] still receives
            // the whole argument array as that one parameter.
            if (ps.Length == 1 && ps[0].ParameterType == typeof(object[])) { d.DynamicInvoke(new object[] { args }); return; }
            object[] call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                call[i] = i < args.Length ? args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
            d.DynamicInvoke(call);
        }
    }
}
