/*
 * Base panel for tutorial overlays. It reads its settings and widget references from a
 * Layout_BaseToturial on the same GameObject. In _InitUI it lays out a mask, dialog text,
 * portrait, pointing hand and speaker name from one ToturialData entry. Dialog and name text come
 * from OTManager, under keys built from the entry's turnID, step and appearTime. _InitUI also
 * computes _hitRect, the panel-local area a subclass tests taps against to move on, so hitRect has
 * no real area until _InitUI has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 引导基类
/// </summary>
public class BaseToturial : Panel
{
    private const string BATTLE_FRONT = "battle_";
    private const string BATTLE_END_NAME = "__name";
    private const string BATTLE_END_CONTENT = "__content";

    private Layout_BaseToturial _mTheLayout;

    /// <summary>
    /// Looks up the layout component on first use and caches it; every forwarding property below
    /// reads through it, so the component must sit on this GameObject.
    /// </summary>
    private Layout_BaseToturial _theLayout
    {
        get
        {
            if (_mTheLayout == null)
            {
                _mTheLayout = GetComponent<Layout_BaseToturial>();
            }
            return _mTheLayout;
        }
    }

    public int step
    {
        get
        {
            return _theLayout.step;
        }
    }

    public bool overToturialAtOpen
    {
        get
        {
            return _theLayout.overToturialAtOpen;
        }
    }

    public bool overToturialAtClose
    {
        get
        {
            return _theLayout.overToturialAtClose;
        }
    }

    public bool canHitOtherArea
    {
        get
        {
            return _theLayout.canHitOtherArea;
        }
    }

    public int nextStep
    {
        get
        {
            return _theLayout.nextStep;
        }
    }

    public bool canHitEveryThingToContinue
    {
        get
        {
            return _theLayout.canHitEveryThingToContinue;
        }
    }

    public int hitWidth
    {
        get
        {
            return _theLayout.hitWidth;
        }
    }

    public UISprite imgMask
    {
        get
        {
            return _theLayout.imgMask;
        }
    }

    public UISprite imgPhoto
    {
        get
        {
            return _theLayout.imgPhoto;
        }
    }

    public UILabel txtContent
    {
        get
        {
            return _theLayout.txtContent;
        }
    }

    public UILabel txtName
    {
        get
        {
            return _theLayout.txtName;
        }
    }

    public UISprite imgNameBg
    {
        get
        {
            return _theLayout.imgNameBg;
        }
    }

    public UISprite imgContent
    {
        get
        {
            return _theLayout.imgContent;
        }
    }

    public UISprite imgHand
    {
        get
        {
            return _theLayout.imgHand;
        }
    }

    public List<ToturialData> toturialData
    {
        get
        {
            return _theLayout.toturialData;
        }
    }

    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Zero-size rectangle that contains no point; a subclass can assign it to _hitRect so taps are
    /// ignored until _InitUI sets a real area.
    /// </summary>
    protected Rect _disableHitRect = new Rect(0, 0, 0, 0);
    protected Rect _hitRect;
    public Rect hitRect
    {
        get
        {
            return _hitRect;
        }
    }

    public ToturialData CurrentData
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// Entry currently shown; set first in _InitUI so the key building below and later step logic
    /// read the same data.
    /// </summary>
    protected ToturialData _data;
    protected virtual void _InitUI(ToturialData data)
    {
        _data = data;
        if (data.canHitOtherArea)
        {
            MaskShow();
        }
        else
        {
            MaskHide();
        }
        imgMask.transform.localPosition = data.maskPosition;
        imgMask.gameObject.SetActive(data.maskEnable);
        // Sizes are truncated to whole pixels, e.g. a maskArea of (120.7, 80.2) gives 120 by 80.
        imgMask.width = (int)data.maskArea.x;
        imgMask.height = (int)data.maskArea.y;
        Pool.GetComponent<NoticeScale>(imgMask).enabled = data.maskEnable;

        txtContent.transform.localPosition = data.contentPosition;
        // Key example: turnID 3, step 2 and an appearTime whose int value is 1 give
        // "battle_3_2_1__content"; the name lookup further down uses the same stem with "__name".
        string tempStr = OTManager.Get(BATTLE_FRONT + _data.turnID + "_" + _data.step + "_" + (int)_data.appearTime + BATTLE_END_CONTENT);
        // Fallback text is the error marker followed by the full key, so a missing entry shows
        // which key to add.
        string backStr = "这里OT读取错误" + BATTLE_FRONT + _data.turnID + "_" + _data.step + "_" + (int)_data.appearTime + BATTLE_END_CONTENT;

        //防止OT表读取错误后是中文时的问题
        txtContent.text = string.IsNullOrEmpty(tempStr) ? backStr : tempStr;
        txtContent.width = (int)data.contentArea.x;
        txtContent.height = (int)data.contentArea.y;
        imgContent.transform.localPosition = data.imgContentPosition;
        imgContent.width = (int)data.imgContentArea.x;
        imgContent.height = (int)data.imgContentArea.y;
        imgContent.spriteName = data.contentBg;
        imgContent.transform.localEulerAngles = data.imgContentRotation;

        imgPhoto.transform.localPosition = data.photoPosition;
        imgPhoto.transform.localScale = data.photoScale;
        imgPhoto.spriteName = data.photo;

        imgHand.transform.localPosition = data.handPosition;
        imgHand.transform.localEulerAngles = data.handRotation;
        imgHand.gameObject.SetActive(data.handEnable);
        Pool.GetComponent<NoticeMove>(imgHand).initPos = data.handPosition;
        Pool.GetComponent<NoticeMove>(imgHand).enabled = data.handEnable;

        string nameStr = OTManager.Get(BATTLE_FRONT + _data.turnID + "_" + _data.step + "_" + (int)_data.appearTime + BATTLE_END_NAME);
        string backNameStr = "这里OT读取错误" + BATTLE_FRONT + _data.turnID + "_" + _data.step + "_" + (int)_data.appearTime + BATTLE_END_NAME;
        txtName.text = string.IsNullOrEmpty(nameStr) ? backNameStr : nameStr;
        txtName.gameObject.SetActive(data.isNameShow);
        txtName.transform.localPosition = data.namePosition;
        imgNameBg.transform.localPosition = data.nameBgPosition;
        imgNameBg.gameObject.SetActive(data.isNameBgShow);

        // Copied back into the layout so the public canHitEveryThingToContinue property reports
        // the current entry rather than an older value.
        _theLayout.canHitEveryThingToContinue = data.canHitEveryThingToContinue;
        // Chooses the tap area: on a 1280 by 720 screen the whole-screen case gives (-640, -360,
        // 1280, 720), centred on the panel origin.
        if (data.canHitEveryThingToContinue)
        {
            _hitRect = new Rect(-AspectUtility.screenWidth * 0.5f, -AspectUtility.screenHeight * 0.5f, AspectUtility.screenWidth, AspectUtility.screenHeight); //whole screen
        }
        else
        {
            // Otherwise the area is the mask rectangle centred on maskPosition: position (100, 50)
            // and area (200, 80) give x 0, y 10, width 200, height 80.
            _hitRect = new Rect(data.maskPosition.x - data.maskArea.x / 2, data.maskPosition.y - data.maskArea.y / 2, data.maskArea.x, data.maskArea.y);
        }
    }
}
