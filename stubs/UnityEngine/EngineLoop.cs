// Stand-in for the Unity player loop: object registry, lifecycle messages, coroutines, Invoke and the destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineLoop
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> _messageCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Type> _typeCache = new Dictionary<string, Type>();
        static int _phase;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
            public bool cancelled;
        }

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in _objects.ToArray())
                if (!go._destroyed && !go._transform.root._gameObject._template) yield return go;
        }

        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in _objects.ToArray())
                if (!go._destroyed && go._transform._parent == null && !go._template) yield return go;
        }

        internal static Component CreateComponent(GameObject go, Type type, bool wake = false, bool addRequired = true)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component type");
                return null;
            }
            if (type == typeof(Transform)) return go._transform;
            foreach (object a in addRequired ? type.GetCustomAttributes(true) : Array.Empty<object>())
            {
                if (a.GetType().Name != "RequireComponent") continue;
                foreach (FieldInfo f in a.GetType().GetFields())
                    if (f.GetValue(a) is Type req && req != type && go.GetComponent(req) == null)
                    {
                        Component r = CreateComponent(go, req);
                        if (wake && r is MonoBehaviour rmb && go.activeInHierarchy) Wake(rmb);
                    }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            if (c is MonoBehaviour mb) _behaviours.Add(mb);
            return c;
        }

        internal static ScriptableObject CreateScriptable(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Call(so, "Awake");
            Call(so, "OnEnable");
            return so;
        }

        internal static Type FindType(string name)
        {
            lock (_typeCache)
            {
                if (_typeCache.TryGetValue(name, out Type cached)) return cached;
                Type found = null;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = a.GetType(name, false);
                    if (t != null) { found = t; break; }
                }
                if (found == null)
                {
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type[] types;
                        try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                        foreach (Type t in types)
                            if (t != null && t.Name == name && !t.IsNested) { found = t; break; }
                        if (found != null) break;
                    }
                }
                if (found != null) _typeCache[name] = found;
                return found;
            }
        }

        // ---- messages ----

        internal static MethodInfo Message(Type type, string name)
        {
            lock (_messageCache)
            {
                if (_messageCache.TryGetValue((type, name), out MethodInfo m)) return m;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    m = t.GetMethod(name, All | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m != null) break;
                }
                _messageCache[(type, name)] = m;
                return m;
            }
        }

        // enables counted in order (a tap is seen only by behaviours enabled before it), the behaviour in its Update
        internal static int _enableSeq;
        internal static MonoBehaviour updating;

        internal static object Call(Object target, string name)
        {
            MethodInfo m = Message(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        static void CallMaybeCoroutine(MonoBehaviour mb, string name)
        {
            if (Call(mb, name) is IEnumerator e && !mb._destroyed && mb._gameObject.activeInHierarchy) StartCoroutine(mb, e, null);
        }

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo best = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && best == null) best = m;
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value)))
                        return m;
                }
                if (best != null) return best;
            }
            return best;
        }

        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool any = false;
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), methodName, value);
                if (m == null) continue;
                any = true;
                try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return any;
        }

        // ---- lifecycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb._destroyed) return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                Call(mb, "Awake");
            }
            if (mb._enabled && !mb._enabledState && !mb._destroyed && mb._gameObject.activeInHierarchy)
            {
                mb._enabledState = true;
                mb._enabledSeq = ++_enableSeq;
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb) Wake(mb);
            }
            foreach (Transform child in go._transform._children.ToArray())
                if (child._gameObject._activeSelf && go.activeInHierarchy) Activate(child._gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                StopCoroutines(mb, x => true);
                if (mb._enabledState)
                {
                    mb._enabledState = false;
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go._transform._children.ToArray())
                if (child._gameObject._activeSelf) Deactivate(child._gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb._destroyed || mb._gameObject == null || !mb._gameObject.activeInHierarchy) return;
            if (mb._enabled) Wake(mb);
            else if (mb._enabledState)
            {
                mb._enabledState = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t._parent != null) t._parent._children.Remove(t);
            t._parent = parent;
            if (parent != null) parent._children.Add(t);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj._destroyed) return;
            if (obj is GameObject go)
            {
                if (go._template && go._transform._parent == null && Resources.IsCached(go))
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                if (go.activeInHierarchy) Deactivate(go);
                SendDestroy(go);
                if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
                go._transform._parent = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, x => true);
                    if (mb._enabledState) { mb._enabledState = false; Call(mb, "OnDisable"); }
                    if (mb._awoken) Call(mb, "OnDestroy");
                }
                c._destroyed = true;
                c._gameObject?._components.Remove(c);
            }
            else
            {
                if (obj is ScriptableObject) Call(obj, "OnDestroy");
                obj._destroyed = true;
            }
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed) Call(mb, "OnDestroy");
            foreach (Transform child in go._transform._children.ToArray()) SendDestroy(child._gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components) c._destroyed = true;
            foreach (Transform child in go._transform._children) MarkDestroyed(child._gameObject);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { _owner = owner, _root = routine, _methodName = methodName };
            co._stack.Push(routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in _coroutines)
                if (co._owner == (object)owner && !co._done && match(co)) co._done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co._done)
            {
                if (co._owner._destroyed) { co._done = true; return; }
                if (co._stack.Count == 0) { Finish(co); return; }
                IEnumerator e = co._stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co._done = true; return; }
                if (co._done) return;
                if (!moved) { co._stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { co._stack.Push(nested); continue; }
                co._waitFor = y;
                co._stamp = Time.frameCount * 10 + _phase;
                if (y is WaitForSeconds w) { co._waitKind = 1; co._resumeTime = Time.time + w._seconds; }
                else if (y is WaitForEndOfFrame) co._waitKind = 2;
                else if (y is Coroutine) co._waitKind = 3;
                else if (y != null && PollProperty(y) != null) co._waitKind = 4;
                else co._waitKind = 0;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co._done = true;
            foreach (Coroutine w in _coroutines.ToArray())
                if (!w._done && w._waitKind == 3 && w._waitFor == co) Advance(w);
        }

        static PropertyInfo PollProperty(object y)
        {
            return y.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public) is PropertyInfo p && p.PropertyType == typeof(bool) ? p : null;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            int now = Time.frameCount * 10 + _phase;
            switch (co._waitKind)
            {
                case 1: return !endOfFrame && co._stamp / 10 < Time.frameCount && Time.time >= co._resumeTime;
                case 2: return endOfFrame && co._stamp < now;
                case 3: return !endOfFrame && ((Coroutine)co._waitFor)._done;
                case 4:
                    if (endOfFrame) return false;
                    try { return (bool)PollProperty(co._waitFor).GetValue(co._waitFor); }
                    catch (Exception e) { Debug.LogException(e); return true; }
                default: return !endOfFrame && co._stamp / 10 < Time.frameCount;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co._done) continue;
                if (co._owner._destroyed) { co._done = true; continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in _invokes)
                if (e.owner == (object)owner && (method == null || e.method == method)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in _invokes)
                if (!e.cancelled && e.owner == (object)owner && (method == null || e.method == method)) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in _invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner._destroyed) { e.cancelled = true; continue; }
                if (Time.time < e.time) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else e.cancelled = true;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, null);
                if (m == null || m.GetParameters().Length != 0) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); e.cancelled = true; continue; }
                try { m.Invoke(e.owner, BindingFlags.DoNotWrapExceptions, null, null, null); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        // ---- frame ----

        internal static void Step(float frameTime)
        {
            Time.Advance(frameTime);
            _phase = 1;
            MonoBehaviour[] snapshot = _behaviours.ToArray();
            // Step sends only Start, Update and LateUpdate; Unity's loop also sends FixedUpdate on
            // its fixed timestep, which Step does not.
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb._destroyed || mb._started || !mb._enabledState) continue;
                mb._started = true;
                CallMaybeCoroutine(mb, "Start");
            }
            foreach (MonoBehaviour mb in snapshot)
                if (!mb._destroyed && mb._started && mb._enabledState)
                {
                    updating = mb;
                    Call(mb, "Update");
                }
            updating = null;
            _phase = 2;
            RunCoroutines(false);
            RunInvokes();
            _phase = 3;
            foreach (MonoBehaviour mb in snapshot)
                if (!mb._destroyed && mb._started && mb._enabledState) Call(mb, "LateUpdate");
            _phase = 4;
            RunCoroutines(true);
            _phase = 5;
            float now = Time.time;
            // Queued destroys run after the end-of-frame coroutines, so those coroutines still see
            // objects whose destroy fell due this frame; Unity destroys them before rendering,
            // which is before WaitForEndOfFrame resumes.
            while (true)
            {
                int i = _destroyQueue.FindIndex(p => p.Value <= now);
                if (i < 0) break;
                Object o = _destroyQueue[i].Key;
                _destroyQueue.RemoveAt(i);
                DestroyNow(o);
            }
            _phase = 0;
            Input.EndFrame();
            Cleanup();
        }

        static void Cleanup()
        {
            _objects.RemoveAll(g => g._destroyed);
            _behaviours.RemoveAll(b => b._destroyed);
            _coroutines.RemoveAll(c => c._done);
            _invokes.RemoveAll(e => e.cancelled);
            _destroyQueue.RemoveAll(p => p.Key._destroyed);
        }

        internal static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
                if (!go._destroyed && go._transform._parent == null)
                {
                    if (go.activeInHierarchy) Deactivate(go);
                    SendDestroy(go);
                    MarkDestroyed(go);
                }
            foreach (GameObject go in _objects.ToArray()) MarkDestroyed(go);
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            _phase = 0;
        }
    }
}
