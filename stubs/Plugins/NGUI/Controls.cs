// Stand-in for NGUI (Tasharen): UIButtonColor, UIButton, UIImageButton, UIButtonScale, UIToggle, UIProgressBar, UISlider, UIInput, UITextList — controls keep NGUI's state and events.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    protected Color mDefaultColor = Color.white;
    protected bool mInitDone;
    protected UIWidget mWidget;
    protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    public Color defaultColor
    {
        get { if (!mInitDone) OnInit(); return mDefaultColor; }
        set
        {
            if (!mInitDone) OnInit();
            mDefaultColor = value;
            State st = mState;
            mState = State.Disabled;
            SetState(st, false);
        }
    }

    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    protected virtual void Awake() { if (!mInitDone) OnInit(); }

    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        if (!mInitDone) OnInit();
        SetState(isPressed ? State.Pressed : (UICamera.hoveredObject == gameObject ? State.Hover : State.Normal), false);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (!isEnabled || mState == State.Pressed) return;
        SetState(isOver ? State.Hover : State.Normal, false);
    }

    /// <summary>
    /// Colors change at once, because instant and duration are ignored; NGUI instead tweens the
    /// widget color over duration unless the change is instant.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone) OnInit();
        if (mState == state) return;
        mState = state;
        if (mWidget == null) return;
        switch (state)
        {
            case State.Hover: mWidget.color = hover; break;
            case State.Pressed: mWidget.color = pressed; break;
            case State.Disabled: mWidget.color = disabledColor; break;
            default: mWidget.color = mDefaultColor; break;
        }
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;
    [SerializeField] string mPressedSprite;
    [SerializeField] string mDisabledSprite;
    [SerializeField] bool mColliderlessEnabled = true;
    UISprite mSprite;

    // NGUI disables the collider; an object without a collider keeps the flag here.
    public override bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled : mColliderlessEnabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else if (enabled) mColliderlessEnabled = value;
            else { enabled = value; mColliderlessEnabled = value; }
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    internal bool colliderlessEnabled { get { return mColliderlessEnabled; } }

    public string normalSprite
    {
        get { if (!mInitDone) OnInit(); return mNormalSprite; }
        set { if (!mInitDone) OnInit(); mNormalSprite = value; if (mState == State.Normal) SetSprite(value); }
    }
    public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; if (mState == State.Hover) SetSprite(value); } }
    public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; if (mState == State.Pressed) SetSprite(value); } }
    public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; if (mState == State.Disabled) SetSprite(value); } }

    protected override void OnInit()
    {
        base.OnInit();
        mSprite = tweenTarget.GetComponent<UISprite>();
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
    }

    protected virtual void OnEnable() { if (mInitDone) SetState(isEnabled ? State.Normal : State.Disabled, true); }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            foreach (EventDelegate d in onClick) if (d != null) d.Bind(gameObject);
            current = this;
            try { EventDelegate.Execute(onClick); }
            finally { current = null; }
        }
    }

    public override void SetState(State state, bool immediate)
    {
        base.SetState(state, immediate);
        switch (state)
        {
            case State.Hover: SetSprite(string.IsNullOrEmpty(mHoverSprite) ? mNormalSprite : mHoverSprite); break;
            case State.Pressed: SetSprite(string.IsNullOrEmpty(mPressedSprite) ? mNormalSprite : mPressedSprite); break;
            case State.Disabled: SetSprite(string.IsNullOrEmpty(mDisabledSprite) ? mNormalSprite : mDisabledSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    protected void SetSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
    }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get { Collider col = GetComponent<Collider>(); return col == null || col.enabled; }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            UpdateImage();
        }
    }

    protected virtual void OnEnable() { if (target == null) target = GetComponentInChildren<UISprite>(); UpdateImage(); }

    void UpdateImage() { SetSprite(isEnabled ? normalSprite : disabledSprite); }

    /// <summary>
    /// Releasing always shows normalSprite, and hoverSprite is never used; NGUI's UIImageButton
    /// also swaps to hoverSprite on hover.
    /// </summary>
    protected virtual void OnPress(bool pressed) { if (isEnabled) SetSprite(pressed ? pressedSprite : normalSprite); }

    void SetSprite(string sp)
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
        if (target != null && !string.IsNullOrEmpty(sp)) target.spriteName = sp;
    }
}

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted;

    protected virtual void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (!enabled) return;
        Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale);
    }
}

public class UIToggle : MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { if (!mStarted) startsActive = value; else if (group == 0 || value) Set(value); }
    }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    protected virtual void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected virtual void OnClick() { if (enabled) value = !value; }

    public void Set(bool state)
    {
        if (!mStarted) { mIsActive = state; startsActive = state; if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        }
        mIsActive = state;
        // The activeSprite alpha jumps straight to 1 or 0, whereas NGUI fades it with a short
        // TweenAlpha unless the change is instant.
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        UIToggle prev = current;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = prev; }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val) return;
            mValue = val;
            ForceUpdate();
            if (EventDelegate.IsValid(onChange))
            {
                UIProgressBar prev = current;
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = prev; }
            }
        }
    }

    protected virtual void Start() { ForceUpdate(); }

    // A filled sprite shows the value as its fill amount; other widgets keep their size (nothing is drawn).
    public virtual void ForceUpdate()
    {
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = value;
    }
}

/// <summary>
/// Empty in this stub: NGUI's UISlider sets value from presses and drags on its background and
/// thumb, but here value changes only when code sets it.
/// </summary>
public class UISlider : UIProgressBar
{
}

/// <summary>
/// This stub has no keyboard input: value changes only when code sets it, and onSubmit runs only
/// through Submit. NGUI's UIInput types text and submits on Enter while selected.
/// </summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue = "";
    protected string mDefaultText;
    bool mDefaultRead;

    public string defaultText
    {
        get { ReadDefault(); return mDefaultText; }
        set { ReadDefault(); mDefaultText = value; UpdateLabel(); }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            ReadDefault();
            string v = value ?? "";
            if (mValue == v) { UpdateLabel(); return; }
            mValue = v;
            UpdateLabel();
            ExecuteOnChange();
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (!value) { if (isSelected) UICamera.selectedObject = null; } else UICamera.selectedObject = gameObject; }
    }

    // The label shows the default text until the first set; NGUI reads it from the label at start.
    void ReadDefault()
    {
        if (mDefaultRead) return;
        mDefaultRead = true;
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && mDefaultText == null) mDefaultText = label.text;
        if (mDefaultText == null) mDefaultText = "";
    }

    protected virtual void Start() { ReadDefault(); UpdateLabel(); }

    protected void UpdateLabel()
    {
        if (label == null) return;
        if (string.IsNullOrEmpty(mValue)) label.text = isSelected ? "" : mDefaultText;
        else label.text = mValue;
    }

    protected virtual void OnSelect(bool isSelected)
    {
        if (isSelected) selection = this;
        else if (selection == this) selection = null;
        UpdateLabel();
    }

    public void Submit()
    {
        if (!EventDelegate.IsValid(onSubmit)) return;
        current = this;
        try { EventDelegate.Execute(onSubmit); }
        finally { current = null; }
    }

    void ExecuteOnChange()
    {
        if (!EventDelegate.IsValid(onChange)) return;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = null; }
    }
}

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;

    readonly List<string> mParagraphs = new List<string>();
    float mScroll;

    public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }

    public void Clear() { mParagraphs.Clear(); UpdateVisibleText(); }

    public void Add(string text)
    {
        if (mParagraphs.Count >= paragraphHistory && paragraphHistory > 0) mParagraphs.RemoveAt(0);
        mParagraphs.Add(text ?? "");
        UpdateVisibleText();
    }

    UILabel Label()
    {
        if (textLabel == null) textLabel = GetComponentInChildren<UILabel>();
        return textLabel;
    }

    /// <summary>
    /// Shows every kept paragraph joined by newlines, and scrollValue is stored but has no effect.
    /// NGUI wraps the paragraphs to the label and shows only the lines at the scroll position.
    /// </summary>
    protected void UpdateVisibleText()
    {
        UILabel lbl = Label();
        if (lbl != null) lbl.text = string.Join("\n", mParagraphs);
    }
}
