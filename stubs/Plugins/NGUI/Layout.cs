// Stand-in for NGUI (Tasharen): UIGrid, UIScrollView, UICenterOnChild, SpringPanel, UIAnchor — real layout arithmetic on the transforms.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public OnReposition onReposition;

    protected bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        // Names are compared ordinally, by character code, so "B" sorts before "a". NGUI's grid
        // sorts names with string.Compare, which is culture-sensitive and orders case differently.
        if (sorting == Sorting.Alphabetic) Sort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) Sort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) Sort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    static void Sort(List<Transform> list, System.Comparison<Transform> cmp)
    {
        // stable, like NGUI's insertion-order sort of equal keys
        List<Transform> copy = new List<Transform>(list);
        list.Sort((a, b) => { int c = cmp(a, b); return c != 0 ? c : copy.IndexOf(a).CompareTo(copy.IndexOf(b)); });
    }

    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0, maxX = 0, maxY = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            float fx, fy;
            if (arrangement == Arrangement.Horizontal) { fx = Mathf.Lerp(0f, maxX * cellWidth, po.x); fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y); }
            else { fx = Mathf.Lerp(0f, maxY * cellWidth, po.x); fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y); }
            foreach (Transform t in list)
            {
                Vector3 pos = t.localPosition;
                pos.x -= fx; pos.y -= fy;
                t.localPosition = pos;
            }
        }
        if (onReposition != null) onReposition();
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragFinished;
    public UICenterOnChild centerOnChild;

    // The game's NGUI exposes the drag flag.
    public bool mDragStarted;
    protected bool mPressed;
    UIPanel mPanel;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
    public bool isDragging { get { return mPressed && mDragStarted; } }
    public bool isDrag { get { return isDragging; } set { mDragStarted = value; } }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    // Content bounds in the scroll view's own space.
    public bool GetBounds(out Vector3 min, out Vector3 max) { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, out min, out max); }

    public void ResetPosition()
    {
        if (!gameObject.activeInHierarchy) return;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    // The game's NGUI: scroll to the end of the content (bottom / right).
    public void ResetPositionToBottom()
    {
        if (!gameObject.activeInHierarchy) return;
        SetDragAmount(1f, 1f, false);
        SetDragAmount(1f, 1f, true);
    }

    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null) return;
        DisableSpring();
        Vector3 bmin, bmax;
        if (!GetBounds(out bmin, out bmax) || bmin.x == bmax.x || bmin.y == bmax.y) return;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        // The scroll range runs from each content edge inset by half the clip size. When the panel
        // soft-clips, NGUI widens this range by the panel's clip softness on each side. Here no
        // softness is added, so a soft-clipped panel's content cannot be moved as far as in NGUI.
        float left = bmin.x + hx, right = bmax.x - hx, bottom = bmin.y + hy, top = bmax.y - hy;
        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);
        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveHorizontally) pos.x += clip.x - ox;
            if (canMoveVertically) pos.y += clip.y - oy;
            transform.localPosition = pos;
        }
        if (canMoveHorizontally) clip.x = ox;
        if (canMoveVertically) clip.y = oy;
        Vector4 cr = panel.baseClipRegion;
        panel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
    }

    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= relative.x; co.y -= relative.y;
            panel.clipOffset = co;
        }
        UpdateScrollbars(false);
    }

    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null) return false;
        Vector3 bmin, bmax;
        if (!GetBounds(out bmin, out bmax)) return false;
        Vector3 constraint = panel.CalculateConstrainOffset(bmin, bmax);
        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;
        if (constraint.sqrMagnitude > 0.1f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                Vector3 pos = transform.localPosition + constraint;
                pos.x = Mathf.Round(pos.x); pos.y = Mathf.Round(pos.y);
                SpringPanel.Begin(panel.gameObject, pos, 13f);
            }
            else MoveRelative(constraint);
            return true;
        }
        return false;
    }

    // A touch on the view (UIDragScrollView): pressing stops the spring; releasing keeps the content within the
    // panel and tells onDragFinished.
    public void Press(bool pressed)
    {
        if (pressed) { mPressed = true; mDragStarted = false; DisableSpring(); return; }
        mPressed = false;
        if (restrictWithinPanel) RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
        if (mDragStarted && onDragFinished != null) onDragFinished();
    }

    // The touch moved by delta: the content follows it along the directions the view moves in.
    public void Drag(Vector2 delta)
    {
        if (!mPressed) return;
        mDragStarted = true;
        Vector3 offset = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
        if (movement == Movement.Custom) offset = new Vector3(delta.x * customMovement.x, delta.y * customMovement.y, 0f);
        // The content moves by exactly each delta and keeps no momentum. Once released, it stays
        // where the last Drag left it, apart from the restriction applied in Press. NGUI keeps it
        // gliding after release when dragEffect includes momentum.
        MoveRelative(offset);
    }

    // No scroll bars are drawn.
    public void UpdateScrollbars(bool recalculateBounds) { }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }
}

// Drags the scroll view it belongs to (its own or the nearest above) when its object is touched and dragged.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnPress(bool pressed)
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scrollView != null && enabled) scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta) { if (scrollView != null && enabled) scrollView.Drag(delta); }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    protected virtual void Update() { AdvanceTowardsPosition(); }

    protected virtual void AdvanceTowardsPosition()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        // The spring is driven by scaled Time.deltaTime, so it stands still while Time.timeScale
        // is 0. NGUI's SpringPanel steps by unscaled real time.
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool trigger = false;
        if ((after - target).sqrMagnitude < 0.01f) { after = target; enabled = false; trigger = true; }
        t.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 offset = after - before;
            Vector2 cr = panel.clipOffset;
            cr.x -= offset.x; cr.y -= offset.y;
            panel.clipOffset = cr;
        }
        if (trigger && onFinished != null)
        {
            current = this;
            try { onFinished(); }
            finally { current = null; }
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    // The game's NGUI: called when the panel has come to rest on a child.
    public SpringPanel.OnFinished onMoveFinished;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    protected virtual void Start() { Recenter(); }
    protected virtual void OnEnable() { if (mScrollView != null) { mScrollView.centerOnChild = this; Recenter(); } }
    protected virtual void OnDisable() { if (mScrollView != null && mScrollView.centerOnChild == this) mScrollView.centerOnChild = null; }
    void OnDragFinished() { if (enabled) Recenter(); }

    bool FindScrollView()
    {
        if (mScrollView != null) return true;
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView == null) return false;
        mScrollView.centerOnChild = this;
        mScrollView.onDragFinished += OnDragFinished;
        return true;
    }

    Vector3 PanelPoint(float ratio)
    {
        Vector3[] corners = mScrollView.panel.worldCorners;
        Vector3 bl = corners[0], tr = corners[2];
        float fx = mScrollView.canMoveHorizontally ? ratio : 0.5f;
        float fy = mScrollView.canMoveVertically ? 1f - ratio : 0.5f;
        return new Vector3(Mathf.Lerp(bl.x, tr.x, fx), Mathf.Lerp(bl.y, tr.y, fy), Mathf.Lerp(bl.z, tr.z, 0.5f));
    }

    public void Recenter()
    {
        if (!FindScrollView() || mScrollView.panel == null) return;
        Transform trans = transform;
        if (trans.childCount == 0) return;
        Vector3 center = PanelPoint(0.5f);
        float min = float.MaxValue;
        Transform closest = null;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < min) { min = d; closest = t; }
        }
        CenterOn(closest, center);
    }

    public void CenterOn(Transform target)
    {
        if (FindScrollView() && mScrollView.panel != null) CenterOn(target, PanelPoint(0.5f));
    }

    // The game's NGUI: puts target at the given fraction of the panel along the scroll direction (0.5 = centre).
    public void CenterOnCustom(Transform target, float ratio)
    {
        if (FindScrollView() && mScrollView.panel != null) CenterOn(target, PanelPoint(ratio));
    }

    void CenterOn(Transform target, Vector3 panelPoint)
    {
        if (target != null && mScrollView != null && mScrollView.panel != null)
        {
            Transform panelTrans = mScrollView.panel.transform;
            mCenteredObject = target.gameObject;
            Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelPoint);
            if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
            if (!mScrollView.canMoveVertically) localOffset.y = 0f;
            localOffset.z = 0f;
            SpringPanel sp = SpringPanel.Begin(mScrollView.panel.gameObject, panelTrans.localPosition - localOffset, springStrength);
            sp.onFinished = Finished;
        }
        else mCenteredObject = null;
    }

    void Finished()
    {
        if (onFinished != null) onFinished();
        if (onMoveFinished != null) onMoveFinished();
    }
}

/// <summary>
/// This class only stores container and side and never repositions anything. NGUI's UIAnchor moves
/// its object to that side of its container or camera.
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public GameObject container;
    public Side side = Side.Center;
}
