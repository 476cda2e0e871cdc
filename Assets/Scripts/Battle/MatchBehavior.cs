using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// A component of a MatchObject. MatchObject.AddComponent runs Init, which attaches it and runs _Awake; while HeroUtil
// builds a hero (BeginBuild/EndBuild) the _Awake calls wait until all its behaviours are attached, as they look each
// other up there. MatchManager calls Update once a match frame: as in Unity, every awoken behaviour that has not started
// runs _Start before any _OnUpdate of that frame; then _OnUpdate while enabled, then the behaviour's coroutines, on match time.
// Destroy(x) only marks x dead; MatchObject.Clean removes it at the end of the frame and runs _Destroy.
public class MatchBehavior
{
    private MatchObject _matchObject;
    protected bool _isAlive = true;
    private bool _isAwoken;
    private bool _isStarted;
    private bool _isDestroyed;
    private List<MatchCoroutine> _coroutines = new List<MatchCoroutine>();

    public bool enabled = true;

    private static int _building;
    private static List<MatchBehavior> _toAwake = new List<MatchBehavior>();
    private static List<MatchBehavior> _toStart = new List<MatchBehavior>();

    public static void BeginBuild()
    {
        _building++;
    }

    public static void EndBuild()
    {
        if (--_building > 0) { return; }
        for (int i = 0; i < _toAwake.Count; i++)
        {
            if (_toAwake[i].isAlive) { _toAwake[i]._AwakeOnce(); }
        }
        _toAwake.Clear();
    }

    public MatchObject matchObject
    {
        get { return _matchObject; }
    }

    public GameObject gameObject
    {
        get { return _matchObject != null ? _matchObject.gameObject : null; }
    }

    public bool isAlive
    {
        get { return _isAlive && (_matchObject == null || _matchObject.isAlive); }
    }

    // HeroEffect keeps these two flags in its own fields (bcm, bcn); its subclasses use the long names
    protected bool isDestroyOnHeroDie
    {
        get { return _GetEffectFlag("bcm"); }
        set { _SetEffectFlag("bcm", value); }
    }

    protected bool isDestroyOnOrderOver
    {
        get { return _GetEffectFlag("bcn"); }
        set { _SetEffectFlag("bcn", value); }
    }

    private System.Reflection.FieldInfo _EffectFlag(string name)
    {
        for (System.Type t = GetType(); t != null; t = t.BaseType)
        {
            System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null && f.FieldType == typeof(bool)) { return f; }
        }
        return null;
    }

    private bool _GetEffectFlag(string name)
    {
        System.Reflection.FieldInfo f = _EffectFlag(name);
        return f != null && (bool)f.GetValue(this);
    }

    private void _SetEffectFlag(string name, bool value)
    {
        System.Reflection.FieldInfo f = _EffectFlag(name);
        if (f != null) { f.SetValue(this, value); }
    }

    public void Init(MatchObject mo)
    {
        _matchObject = mo;
        if (_building > 0) { _toAwake.Add(this); } else { _AwakeOnce(); }
    }

    private void _AwakeOnce()
    {
        if (_isAwoken) { return; }
        _isAwoken = true;
        _toStart.Add(this);
        _Awake();
    }

    private static void _StartAll()
    {
        for (int i = 0; i < _toStart.Count; i++)
        {
            _toStart[i]._StartOnce();
        }
        _toStart.Clear();
    }

    private void _StartOnce()
    {
        if (_isStarted || !isAlive) { return; }
        _isStarted = true;
        _Start();
    }

    public void Update()
    {
        if (!isAlive) { return; }
        _AwakeOnce();
        if (!isAlive) { return; }
        if (!_isStarted)
        {
            _StartAll();
            _StartOnce();
            if (!isAlive) { return; }
        }
        if (enabled) { _OnUpdate(); }
        if (_coroutines.Count > 0)
        {
            MatchCoroutine[] running = _coroutines.ToArray();
            for (int i = 0; i < running.Length && isAlive; i++)
            {
                running[i].Step();
            }
            _coroutines.RemoveAll(c => c.isDone);
        }
    }

    public void Destroy()
    {
        _isAlive = false;
        if (_isDestroyed) { return; }
        _isDestroyed = true;
        StopAllCoroutines();
        if (_isAwoken) { _Destroy(); }
    }

    // where an action places itself relative to its target (AssaultTarget overrides it)
    protected virtual Vector3 actionOffset
    {
        get { return Vector3.zero; }
    }

    protected virtual void _Awake() { }
    protected virtual void _Start() { }
    protected virtual void _OnUpdate() { }
    protected virtual void _Destroy() { }

    public static void Destroy(MatchBehavior behavior)
    {
        if (behavior != null) { behavior._isAlive = false; }
    }

    public static void Destroy(MatchObject mo)
    {
        if (mo == null) { return; }
        mo.isAlive = false;
        foreach (MatchBehavior b in mo.GetComponents<MatchBehavior>()) { b._isAlive = false; }
        foreach (MatchObject child in mo.children) { Destroy(child); }
    }

    public static void Destroy(GameObject go)
    {
        if (go != null) { Object.Destroy(go); }
    }

    public T GetComponent<T>() where T : MatchBehavior
    {
        return _matchObject.GetComponent<T>();
    }

    public List<T> GetComponents<T>() where T : MatchBehavior
    {
        return _matchObject.GetComponents<T>();
    }

    public T[] GetComponentsInChildren<T>() where T : MatchBehavior
    {
        return _matchObject.GetComponentsInChildren<T>().ToArray();
    }

    // Runs the routine at once up to its first yield, then one step per match frame (see MatchCoroutine).
    public MatchCoroutine StartCoroutine(IEnumerator routine)
    {
        return _StartCoroutine(new MatchCoroutine(routine));
    }

    internal MatchCoroutine _StartCoroutine(MatchCoroutine coroutine)
    {
        if (!isAlive)
        {
            coroutine.Stop();
            return coroutine;
        }
        coroutine.Step();
        if (!coroutine.isDone) { _coroutines.Add(coroutine); }
        return coroutine;
    }

    public void StopAllCoroutines()
    {
        MatchCoroutine[] running = _coroutines.ToArray();
        _coroutines.Clear();
        foreach (MatchCoroutine c in running) { c.Stop(); }
    }
}

// A coroutine on match time. Yielding null (or any plain value) waits one match frame, a nested IEnumerator runs inside
// this coroutine, and a MatchCoroutine (StartCoroutine's result, WaitForSuperAction.Do) waits until that one is done.
public class MatchCoroutine
{
    private Stack<IEnumerator> _stack = new Stack<IEnumerator>();
    private MatchCoroutine _waitFor;
    private bool _isDone;

    public bool isDone
    {
        get { return _isDone; }
    }

    public MatchCoroutine(IEnumerator routine)
    {
        if (routine != null) { _stack.Push(routine); } else { _isDone = true; }
    }

    public void Stop()
    {
        _stack.Clear();
        _isDone = true;
    }

    public void Step()
    {
        while (!_isDone)
        {
            if (_waitFor != null)
            {
                if (!_waitFor.isDone) { return; }
                _waitFor = null;
            }
            IEnumerator top = _stack.Peek();
            if (!top.MoveNext())
            {
                _stack.Pop();
                if (_stack.Count == 0) { _isDone = true; }
                continue;
            }
            object current = top.Current;
            if (current is MatchCoroutine)
            {
                _waitFor = (MatchCoroutine)current;
                continue;
            }
            if (current is IEnumerator)
            {
                _stack.Push((IEnumerator)current);
                continue;
            }
            return;
        }
    }
}
