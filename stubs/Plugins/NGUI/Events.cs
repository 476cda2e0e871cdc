// Stand-in for NGUI (Tasharen): UIEventListener, EventDelegate, UICamera — the event system; the host delivers clicks and submits through UICamera.Click/Submit.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public BoolDelegate onHover;

    public void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    public void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public bool oneShot;
    // Set in a view (Unity's inspector holds the component itself): the type of the component on the sender or above
    // it, and its method, called with the parameters' defaults.
    public string mTarget;
    public string mMethodName;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }

    public bool isValid { get { return mCallback != null; } }
    public MonoBehaviour target { get { return mCallback == null ? null : mCallback.Target as MonoBehaviour; } }
    public string methodName { get { return mCallback == null ? null : mCallback.Method.Name; } }

    public void Set(Callback call) { mCallback = call; }

    // Joins a view's delegate to its component, found from the sender up.
    public void Bind(GameObject sender)
    {
        if (mCallback != null || string.IsNullOrEmpty(mMethodName)) return;
        for (Transform t = sender.transform; t != null && mCallback == null; t = t.parent)
            foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
            {
                System.Reflection.MethodInfo m = mb.GetType().Name == mTarget ? mb.GetType().GetMethod(mMethodName) : null;
                if (m == null) continue;
                object[] args = System.Array.ConvertAll(m.GetParameters(), p => p.DefaultValue);
                mCallback = () => m.Invoke(mb, args);
                break;
            }
    }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del == null) { list.RemoveAt(i); continue; }
            del.Execute();
            if (i >= list.Count) break;
            if (list[i] != del) continue;
            if (del.oneShot) { list.RemoveAt(i); continue; }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null) foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
        EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].mCallback == callback) { list.RemoveAt(i); return true; }
        return false;
    }
}

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();

    // The game's own switch: while set, no touch reaches the UI.
    public static bool disableTouch;
    public static void ResetDisableTouch() { disableTouch = false; }

    public static RaycastHit lastHit;
    public static GameObject hoveredObject;
    public static GameObject genericEventHandler;

    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;

    static GameObject mSelected;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = null;
            if (old != null) Notify(old, "OnSelect", false);
            mSelected = value;
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
            else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            if (genericEventHandler != null && genericEventHandler != go)
            {
                if (obj == null) genericEventHandler.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
                else genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // An object takes touches as NGUI's raycast would: active, not blocked by disableTouch, its collider enabled
    // (a collider-less UIButton keeps that flag itself). A disabled UIButton component stops only its own onClick.
    public static bool IsTouchable(GameObject go)
    {
        if (go == null || disableTouch || !go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col != null) return col.enabled;
        UIButton btn = go.GetComponent<UIButton>();
        return btn == null || btn.colliderlessEnabled;
    }

    // Host entry (player `click PATH`, tests): a full tap on go as NGUI's camera delivers it — select, OnPress(true),
    // OnPress(false), OnClick. Returns false (nothing sent) when the object cannot be touched.
    public static bool Click(GameObject go)
    {
        if (!IsTouchable(go)) return false;
        lastHit = new RaycastHit();
        lastHit.point = go.transform.position;
        Camera cam = NGUITools.FindCameraForLayer(go.layer);
        Input.Tap(cam != null ? cam.WorldToScreenPoint(go.transform.position) : go.transform.position);
        selectedObject = go;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        return true;
    }

    // Host entry (player `drag PATH TO`, tests): a drag of go by delta (screen pixels) as NGUI's camera delivers it —
    // OnPress(true), OnDragStart, OnDrag in steps, OnDragOver to target; on release OnDragOut to target, OnDragEnd,
    // OnPress(false), OnDrop to target with the dragged object. Returns false when go cannot be touched.
    public static bool Drag(GameObject go, Vector2 delta, GameObject target)
    {
        if (!IsTouchable(go)) return false;
        if (!IsTouchable(target)) target = null;
        lastHit = new RaycastHit();
        lastHit.point = go.transform.position;
        selectedObject = go;
        Notify(go, "OnPress", true);
        Notify(go, "OnDragStart", null);
        for (int i = 0; i < 4; i++) Notify(go, "OnDrag", delta * 0.25f);
        Notify(target, "OnDragOver", go);
        Notify(target, "OnDragOut", go);
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
        if (target != go) Notify(target, "OnDrop", go);
        return true;
    }

    // Host entry (player `type PATH TEXT`, tests): selects the UIInput on go, sets its value and submits it
    // (UIInput.onSubmit, then OnSubmit to the object). Returns false when the object cannot be touched.
    public static bool Submit(GameObject go, string text)
    {
        if (!IsTouchable(go)) return false;
        selectedObject = go;
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
        {
            input.value = text;
            input.Submit();
        }
        Notify(go, "OnSubmit", null);
        return true;
    }
}
