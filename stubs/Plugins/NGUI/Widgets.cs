// Stand-in for NGUI (Tasharen): UIRect, UIWidget, UISprite, UILabel, UITexture, UIPanel, UIAtlas, NGUIText — widgets hold their values; nothing is drawn.
using System.Text;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }
    /// <summary>
    /// Empty in this stub, so calling it changes nothing; in NGUI it refreshes the anchors' links
    /// to their target rectangles.
    /// </summary>
    public virtual void ResetAnchors() { }
    public void Update() { OnUpdate(); }
    protected virtual void OnUpdate() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public virtual Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }
    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }
    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public virtual Texture mainTexture { get { return null; } set { } }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    // bottom-left, top-left, top-right, bottom-right, in the widget's own space
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    // Anchoring as NGUI does it each frame: an edge follows its target's matching side (lerped by relative, plus
    // absolute pixels), or the target's position when the target has no rectangle.
    protected override void OnUpdate()
    {
        if (leftAnchor.target == null && rightAnchor.target == null && bottomAnchor.target == null && topAnchor.target == null) return;
        Transform parent = transform.parent;
        Vector3 pos = transform.localPosition;
        Vector3[] lc = localCorners;
        float lt = Edge(leftAnchor, parent, 0, pos.x + lc[0].x), rt = Edge(rightAnchor, parent, 0, pos.x + lc[2].x);
        float bt = Edge(bottomAnchor, parent, 1, pos.y + lc[0].y), tt = Edge(topAnchor, parent, 1, pos.y + lc[2].y);
        Vector2 pv = pivotOffset;
        transform.localPosition = new Vector3(Mathf.Lerp(lt, rt, pv.x), Mathf.Lerp(bt, tt, pv.y), pos.z);
        mWidth = Mathf.Max(2, Mathf.FloorToInt(rt - lt + 0.5f));
        mHeight = Mathf.Max(2, Mathf.FloorToInt(tt - bt + 0.5f));
    }

    static float Edge(AnchorPoint ap, Transform parent, int axis, float current)
    {
        if (ap.target == null) return current;
        Vector3[] corners = null;
        UIWidget w = ap.target.GetComponent<UIWidget>();
        if (w != null) corners = w.worldCorners;
        else { UIPanel p = ap.target.GetComponent<UIPanel>(); if (p != null) corners = p.worldCorners; }
        if (corners == null)
        {
            Vector3 at = parent != null ? parent.InverseTransformPoint(ap.target.position) : ap.target.position;
            return at[axis] + ap.absolute;
        }
        Vector3 a = corners[0], b = corners[2];
        if (parent != null) { a = parent.InverseTransformPoint(a); b = parent.InverseTransformPoint(b); }
        return Mathf.Lerp(Mathf.Min(a[axis], b[axis]), Mathf.Max(a[axis], b[axis]), ap.relative) + ap.absolute;
    }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1f;

    public virtual Type type { get { return mType; } set { mType = value; } }
    public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Shader mShader;

    public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public Shader shader { get { return mShader; } set { mShader = value; } }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

    [SerializeField] string mText = "";
    public bool supportEncoding = true;
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
    [SerializeField] int mSpacingY = 0;

    public string text { get { return mText; } set { mText = value ?? ""; Resize(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); Resize(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Resize(); } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
    public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }

    // No glyph layout: the label is hit as a whole, so the first [url=...] of the text is the one under the touch.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        int i = mText.IndexOf("[url=", System.StringComparison.Ordinal);
        if (i < 0) return null;
        int end = mText.IndexOf(']', i);
        return end < 0 ? null : mText.Substring(i + 5, end - i - 5);
    }

    // Size of the printed text by an approximate advance (full width for CJK, half for Latin), as NGUI resizes labels.
    void Resize()
    {
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        // Tags are stripped here even when supportEncoding is false; NGUI reads tags only with
        // encoding on, and otherwise prints them as text.
        string[] lines = NGUIText.StripSymbols(mText).Split('\n');
        float lineWidth = mOverflow == Overflow.ResizeFreely ? float.MaxValue : Mathf.Max(mFontSize, mWidth);
        int count = 0; float widest = 0f;
        foreach (string line in lines)
        {
            float w = 0f;
            foreach (char ch in line)
            {
                float adv = ch < 0x2E80 ? mFontSize * 0.5f : mFontSize;
                if (w + adv > lineWidth) { widest = Mathf.Max(widest, w); ++count; w = 0f; }
                w += adv;
            }
            widest = Mathf.Max(widest, w); ++count;
        }
        if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.CeilToInt(widest));
        mHeight = Mathf.Max(2, count * (mFontSize + mSpacingY) - mSpacingY);
    }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
    public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

    // bottom-left, top-left, top-right, bottom-right of the clip region, in world space
    public Vector3[] worldCorners
    {
        // Always built from the clip range, even for a panel that does not clip; NGUI uses the
        // camera's view for a panel without clipping.
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w, x1 = x0 + cr.z, y1 = y0 + cr.w;
            Transform t = transform;
            return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)), t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
        }
    }

    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        float ox = cr.z * 0.5f, oy = cr.w * 0.5f;
        return NGUIMath.ConstrainRect(min, max, new Vector2(cr.x - ox, cr.y - oy), new Vector2(cr.x + ox, cr.y + oy));
    }
}

// A blank placeholder atlas: sprites are known by name only.
public class UIAtlas : MonoBehaviour
{
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    // Removes NGUI's [bbcode] tags ([ff0000], [-], [b], [url=..], [/url] ...).
    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text ?? "";
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; ++i)
        {
            if (text[i] == '[')
            {
                int end = text.IndexOf(']', i);
                if (end > i && IsSymbol(text.Substring(i + 1, end - i - 1))) { i = end; continue; }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    static bool IsSymbol(string s)
    {
        switch (s)
        {
            case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
            case "sub": case "/sub": case "sup": case "/sup": case "/url": case "c": case "/c": return true;
        }
        if (s.StartsWith("url=")) return true;
        if (s.Length != 6 && s.Length != 8) return false;
        foreach (char ch in s) if (!System.Uri.IsHexDigit(ch)) return false;
        return true;
    }
}

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
        if (contentX > areaX) { float d = contentX - areaX; minArea.x -= d; maxArea.x += d; }
        if (contentY > areaY) { float d = contentY - areaY; minArea.y -= d; maxArea.y += d; }
        if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
        if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
        if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
        return offset;
    }

    // Min/max corners of the active, enabled widgets under content, in relativeTo's space (false when none).
    public static bool CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, out Vector3 min, out Vector3 max)
    {
        min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        bool any = false;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            foreach (Vector3 c in w.worldCorners)
            {
                Vector3 v = relativeTo.InverseTransformPoint(c);
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z)); any = true;
            }
        }
        if (!any) { min = Vector3.zero; max = Vector3.zero; }
        return any;
    }

    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        return 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
    }
}
