/*
 * Fills a UILabel or a tk2dTextMesh with text looked up by key from a shared manager and lays it
 * out per language. Init must supply the manager before any text appears. Start subscribes the
 * instance to the static refresh event and localizes once, and OnEnable clears the text and
 * relocalizes once Start has run. The static Refresh re-localizes every subscribed instance,
 * disabled ones included, until they are destroyed. Each pass picks the LocalizeData for the
 * current language, applies position, scale, width and alignment, writes the text, and widens the
 * background sprite when needed.
 */
using UnityEngine;
using System;

/// <summary>
/// Per-language layout. The component's normal field is the fallback, and its special array holds
/// overrides matched on language.
/// </summary>
[Serializable]
public class LocalizeData
{
    public int maxWidth;
    public int lrInterval;
    public Vector3 localPosition;
    public Language language = Language.EN_US;
    public JZAlignment alignment = JZAlignment.center;
    public Vector3 localScale = Vector3.one;
    public bool needSprite;
}

[RequireComponent (typeof(UILabel))]
public class JZLocalize : MonoBehaviour
{
	
	public delegate void RefreshHandler();

    public static event RefreshHandler refresh;
	
	public int maxWidth = 200;
	public int lrInterval = 10;
	public string key;
	public JZAlignment alignment = JZAlignment.center;
	
	public UISprite imgBackground;
	
	public bool needSprite;
	
	private bool _isReLocaltion;
	public bool reLocaltion
	{
		get
		{
			return _isReLocaltion;
		}
		set
		{
			_isReLocaltion = value;
		}
	}
	
	public LocalizeData normal = new LocalizeData();
	public LocalizeData[] special;

    private bool _isInited;
    private UILabel _lbl;
    private UIInput _input;
    private tk2dTextMesh _tm;
	
	private static IOTManager _OTManager;
	
	public static void Init(IOTManager manager)
	{
		_OTManager = manager;
	}
	
	public static void Refresh()
	{
		if (refresh != null)
		{
			refresh.Invoke();
		}
	}

    /// <summary>
    /// Component lookup and the background search happen only once, but the language layout is
    /// reapplied on every call. The search reads needSprite before _InitLocalizeData overwrites it
    /// from the layout data.
    /// </summary>
    private void _InitComponents()
    {
        if (!_isInited)
        {
            _lbl = GetComponent<UILabel>();
            _tm = GetComponent<tk2dTextMesh>();
            _input = NGUITools.FindInParents<UIInput>(gameObject);
            if (_lbl != null && needSprite && imgBackground == null)
            {
                if (_lbl.transform.parent != null)
                {
                    // Looks at the parent for a UISprite, then at the parent's children, this
                    // object included, and takes the first one found.
                    imgBackground = transform.parent.GetComponent<UISprite>();
                }
                if (imgBackground == null)
                {
                    foreach (Transform child in transform.parent)
                    {
                        imgBackground = child.GetComponent<UISprite>();
                        if (imgBackground != null)
                        {
                            break;
                        }
                    }
                }
            }

            _isInited = true;
        }
        _InitLocalizeData();
    }
	
	private void _InitLocalizeData()
	{
		
		LocalizeData data = null;
		
		// The first special entry whose language equals GameConfig.LANGUAGE wins; otherwise normal
		// is used.
		if (special != null)
		{
			data = Array.Find(special, delegate(LocalizeData it) 
			{ 
				return it.language == GameConfig.LANGUAGE; 
			});
		}
		
		if (data == null)
		{
			data = normal;
		}
		
		lrInterval = data.lrInterval;
		alignment = data.alignment;
		maxWidth = data.maxWidth;
		// While reLocaltion is true the label keeps its current position, but scale, maxWidth and
		// alignment still follow the data.
		if (_isReLocaltion == false && _lbl != null)
		{
			_lbl.transform.localPosition = data.localPosition;
		}
		
		if (_lbl != null)
		{
			_lbl.transform.localScale = data.localScale;
		}
		if (_tm != null)
		{
			_tm.scale = data.localScale;
		}
		needSprite = data.needSprite;
	}

    public void UpdateContent()
    {
        // Passes null, so the label, the input's default text or the text mesh is set to null.
        _UpdateContent(null);
    }

    private void _UpdateContent(string value)
    {
        _InitComponents();

        if (_lbl != null)
        {
            // When this label is the display label of a UIInput, the text becomes the input's
            // defaultText instead of the label text.
            if (_input != null && _input.label == _lbl)
            {
                _input.defaultText = value;
            }
            else
            {
                _lbl.text = value;
            }
            // With maxWidth 200, a label 250 wide becomes 200 wide and shrinks its content to fit.
            if(_lbl.width > maxWidth)
            {
                _lbl.overflowMethod = UILabel.Overflow.ShrinkContent;
                _lbl.width = maxWidth;
            }
            if (needSprite)
            {
                if (imgBackground != null)
                {
                    // Keeps at least lrInterval of padding on each side. A background 160 wide
                    // around a label 150 wide with lrInterval 10 has 10 < 20 spare, so it becomes
                    // 170. A wider background is never shrunk.
                    if (imgBackground.width - _lbl.width < lrInterval * 2)
                    {
                        imgBackground.width = _lbl.width + 2 * lrInterval;
                    }
                }
            }
        }
        if (_tm != null)
        {
            imgBackground = null;
            _tm.text = value;
        }
        _AlignmentFont();
    }

	public static void SetDirty(UnityEngine.Object obj)
	{
	}

    private void OnEnable()
    {
        _tm = GetComponent<tk2dTextMesh>();
        if(_tm != null)
        {
            _tm.text = String.Empty;
        }
        _lbl = GetComponent<UILabel>();
        if (_lbl != null)
        {
            _lbl.text = String.Empty;
        }
        // OnEnable runs before Start on first activation, so mStarted leaves that first pass to
        // Start.
        if (mStarted)
        {
            _OnLocalize();
        }
    }

    private bool mStarted = false;

    private void Start()
    {
        refresh += JZLocalize_refresh;
        mStarted = true;
        _OnLocalize();
    }

    void OnDestroy()
    {
        refresh -= JZLocalize_refresh;
    }

    void JZLocalize_refresh()
    {
        _OnLocalize();
    }

    private void _OnLocalize()
    {
        if (_OTManager != null && !string.IsNullOrEmpty(key))
        {
            string text = _OTManager == null ? "null OTManager" : _OTManager.GetOT(key);
            _UpdateContent(text);
        }
    }

    private void _AlignmentFont()
    {
        switch (alignment)
        {
            case JZAlignment.Left:
                if (_lbl != null)
                {
                    _lbl.alignment = NGUIText.Alignment.Left;
                }
                if (_tm != null)
                {
                    _tm.anchor = TextAnchor.MiddleLeft;
                }
                break;

            case JZAlignment.center:
                if (_lbl != null)
                {
                    _lbl.alignment = NGUIText.Alignment.Center;
                }
                if (_tm != null)
                {
                    _tm.anchor = TextAnchor.MiddleCenter;
                }
                break;

            case JZAlignment.right:
                if (_lbl != null)
                {
                    _lbl.alignment = NGUIText.Alignment.Right;
                }
                if (_tm != null)
                {
                    _tm.anchor = TextAnchor.MiddleRight;
                }
                break;

            default:
                break;
        }
    }
}
