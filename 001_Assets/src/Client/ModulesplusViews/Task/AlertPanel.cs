/*
 * Shows a pop-up message with a grid of goods and grows its frame to fit them. Awake records the
 * default sizes and positions, and SetAlertInfo stores the handlers and text and lays out the
 * items. Each close path runs its handler, plays a sound and then closes the panel. With neither
 * an OK nor a cancel handler the alert is info-only: the OK button is hidden and a tap on the mask
 * closes it instead.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Config;
using UnityEngine;

public class AlertPanel : Panel
{
    private System.Action _cancelHandler;
    private System.Action _maskHandler;
    /// <summary>
    /// These defaults are captured once in Awake and every layout adds its offset to them, so
    /// repeated SetAlertInfo calls do not compound the growth.
    /// </summary>
    private int _defaultMidBackgroundHeight;
    private int _defaultBackgroundSpriteHeight;
    private Vector3 _defaultMidGameObjectVector3;
    private Vector3 _defaultUpperGameObjectVector3;
    private Vector3 _defaultLowerGameObjectVector3;
    //面板中间物体的默认位置
    private Vector3 _defaultContentMiddlePosition;

    private Layout_AlertPanel _mLayout;

    private System.Action _okHandler;

    private Layout_AlertPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AlertPanel>();
            }

            return _mLayout;
        }
    }

    public PhalanxTeam content
    {
        get
        {
            return _layout.content;
        }
    }

    public UIButton OkBtn
    {
        get
        {
            return _layout.OkBtn;
        }
    }

    public UILabel showingMessage
    {
        get
        {
            return _layout.showingMessage;
        }
    }

    public UISprite backgroundSprite
    {
        get
        {
            return _layout.backgroundSprite;
        }
    }

    public UISprite borderSprite
    {
        get
        {
            return _layout.borderSprite;
        }
    }

    public UISprite midBackgroundSprite
    {
        get
        {
            return _layout.midBackgroundSprite;
        }
    }

    public Vector3 contentMiddlePosition
    {
        get { return _layout.contentMiddlePosition; }
    }

    public GameObject goUpper
    {
        get
        {
            return _layout.goUpper;
        }
    }

    public GameObject goMiddle
    {
        get
        {
            return _layout.goMiddle;
        }
    }

    public GameObject goLower
    {
        get
        {
            return _layout.goLower;
        }
    }

    protected void Awake()
    {
        base.Awake();
        // Must run before the first SetAlertInfo, since _ArrangeItems measures against the values
        // it records.
        _initPosition();
    }

    protected override bool _isAlert
    {
        get
        {
            return true;
        }
    }

    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(OkBtn).onClick += _OnClickOkBtn;
    }

    public void SetAlertInfo(string alertMessage, List<KeyValuePair<int, int>> itemList, System.Action okHandler = null,
        System.Action cancelHandler = null, System.Action maskHandler = null)
    {
        //这是一个弹框不带有额外动作，只作提示
        if (okHandler == null && cancelHandler == null)
        {
            // maskHandler is kept only for info-only alerts; when an OK or cancel handler is given
            // it is ignored and the mask gets no click handler here.
            _maskHandler = maskHandler;
            //把button隐藏
            OkBtn.gameObject.SetActive(false);
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        }
        _okHandler = okHandler;
        _cancelHandler = cancelHandler;
        showingMessage.text = alertMessage;
        _ArrangeItems(itemList);
    }

    public void SetAlertInfo(string alertMessage, List<GoodsSpec> itemList, System.Action okHandler = null,
        System.Action cancelHandler = null)
    {
        // The list overload goes through the array overload, which converts each GoodsSpec to a
        // goods id and count pair. Neither overload passes a mask handler, so tapping the mask on
        // such an alert only closes it.
        SetAlertInfo(alertMessage, itemList.ToArray(), okHandler, cancelHandler);
    }

    public void SetAlertInfo(string alertMessage, GoodsSpec[] itemList, System.Action okHandler = null,
        System.Action cancelHandler = null)
    {
        SetAlertInfo(alertMessage, _ConvertGoodsSpec(itemList), okHandler, cancelHandler);
    }

    private KeyValuePair<int, int> _ConvertGoodsSpec(GoodsSpec spec)
    {
        return new KeyValuePair<int, int>(spec.goodsId, spec.num);
    }

    private List<KeyValuePair<int, int>> _ConvertGoodsSpec(GoodsSpec[] specs)
    {
        List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();
        foreach (GoodsSpec spec in specs)
        {
            result.Add(_ConvertGoodsSpec(spec));
        }
        return result;
    }

    private void _ArrangeItems(List<KeyValuePair<int, int>> itemList)
    {
        content.Reset(itemList.Count, 1, itemList.Count);
        content.ResetPosition();
        for (int i = 0; i < content.items.Count; i++)
        {
            Pool.GetComponent<ItemAndNum>(content.items[i]).UpdateContent(itemList[i]);
        }
        // A single item is placed at the layout's contentMiddlePosition; any other count, zero
        // included, uses the position recorded in Awake.
        if (itemList.Count == 1)
        {
            content.transform.localPosition = contentMiddlePosition;
        }
        else
        {
            content.transform.localPosition = _defaultContentMiddlePosition;
        }
        // The extra height is one spacing row for each row of two beyond the first, capped at four
        // items. With spacing.y 100, one or two items give 0, three or four give 100, and seven
        // still give 100; zero items give -100, which is clamped to 0.
        float offsetY = Mathf.Max(0,(Mathf.Ceil(Mathf.Min(itemList.Count,4)/2.0f)-1)*content.spacing.y);
        midBackgroundSprite.height = (int)(_defaultMidBackgroundHeight + offsetY);
        // The backgrounds grow by the full offset, while the middle and upper groups move up and
        // the lower group moves down by half of it, so with an offset of 100 each edge moves 50.
        goMiddle.transform.localPosition = new Vector3(_defaultMidGameObjectVector3.x, _defaultMidGameObjectVector3.y + offsetY/2, _defaultMidGameObjectVector3.z);
        backgroundSprite.height = (int)(_defaultBackgroundSpriteHeight + offsetY);
        borderSprite.height = backgroundSprite.height;
        goUpper.transform.localPosition = new Vector3(_defaultUpperGameObjectVector3.x, _defaultUpperGameObjectVector3.y + offsetY/2, _defaultUpperGameObjectVector3.z);
        goLower.transform.localPosition = new Vector3(_defaultLowerGameObjectVector3.x, _defaultLowerGameObjectVector3.y - offsetY/2, _defaultLowerGameObjectVector3.z);
    }

    private void _initPosition()
    {
        _defaultMidBackgroundHeight = midBackgroundSprite.height;
        _defaultBackgroundSpriteHeight = backgroundSprite.height;
        _defaultMidGameObjectVector3 = goMiddle.transform.localPosition;
        _defaultUpperGameObjectVector3 = goUpper.transform.localPosition;
        _defaultLowerGameObjectVector3 = goLower.transform.localPosition;
        _defaultContentMiddlePosition = content.transform.localPosition;
    }

    private void _OnClickCancelBtn(GameObject go)
    {
        if (_cancelHandler != null)
        {
            _cancelHandler();
        }
        Audio.PlayClickCancle();
        _Hide();
    }

    /// <summary>
    /// Lets other code trigger the OK path, with its handler, sound and close, without a button
    /// click.
    /// </summary>
    public void OnClickOkBtn()
    {
        _OnClickOkBtn(gameObject);
    }

    /// <summary>
    /// The handler runs before the click sound and the close.
    /// </summary>
    private void _OnClickOkBtn(GameObject go)
    {
        if (_okHandler != null)
        {
            _okHandler();
        }
        Audio.PlayClickOk();
        _Hide();
    }

    private void _OnClickMask(GameObject go)
    {
        if(_maskHandler != null)
        {
            _maskHandler();
        }
        Audio.PlayClickOk();
        _Hide();
    }

    private void _Hide()
    {
        ToClosePanel();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(OkBtn).onClick -= _OnClickOkBtn;
        // Uses the same condition as SetAlertInfo, so the mask handler is removed only when it was
        // added; this holds as long as the handlers are not changed between the two calls.
        if (_okHandler == null && _cancelHandler == null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        }
    }
}
