/*
 * Runs the step-by-step guide overlay: it shows a mask, a pointing hand, a portrait, a name and a
 * speech box, and it waits for the player to release the mouse or touch inside a hit rectangle.
 * Show looks up a GUI_ToturialData record by type and step, and _InitUI lays out the widgets from
 * that record. _DynamicAdjust and its coroutines then move the highlight onto controls that only
 * exist at runtime. Update watches for the release, and _OnToturialClick carries out the action
 * the highlighted control would have done. Unless the step is marked broken or ends the chain,
 * Update then asks for the next step through a SHOW_TOTURIAL notification. State passes between
 * steps through _data, _dynamicGo, _tplId, _isBreak and _waitEnterNextTime, so the steps of one
 * guide type rely on running in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;


/// <summary>
/// A Panel whose layout, widget references and step table all come from the GUI_Toturial component
/// on the same GameObject.
/// </summary>
public class Toturial : Panel
{
    /// <summary>
    /// Text keys are built as prefix + type + "_" + step + suffix; for example, type 3 step 2 gives
    /// "guide_3_2_content" and "guide_3_2_name".
    /// </summary>
    private const string GUIDE_FRONT = "guide_";
    private const string GUIDE_END_NAME = "_name";
    private const string GUIDE_END_CONTENT = "_content";
    /// <summary>
    /// Not used as a count here: _ReLocation assigns it as the hand animation's speed, so the hand
    /// moves at speed 10.
    /// </summary>
    public const int DIAMONDCOUNT = 10;

    /// <summary>
    /// curType and curStep hold the raw arguments of the last Show call, even when no record
    /// matched them.
    /// </summary>
    public int curType;
    public int curStep;
    private GUI_Toturial _mLayout;
    /// <summary>
    /// Set when a step cannot find its runtime target or must stop the chain. Update then skips the
    /// next-step request, and Show clears it again.
    /// </summary>
    private bool _isBreak;
    /// <summary>
    /// Delay in seconds before _WaitEnterNext requests the next step. Only the fight-fail step 5
    /// click sets it (to 0.4). It returns to 0 after each use, so other steps chain after a zero
    /// wait.
    /// </summary>
    private float _waitEnterNextTime;
    /// <summary>
    /// A control found at runtime by _DynamicAdjust or its coroutines. The fight-fail click
    /// handlers consume it and then set it back to null.
    /// </summary>
    private GameObject _dynamicGo;
    /// <summary>
    /// Template id of the hero highlighted in fight-fail step 5, or of the hero whose details are
    /// open after step 6. 0 means no hero is recorded.
    /// </summary>
    private int _tplId;
    private bool _isInit;
    /// <summary>
    /// The step record currently on screen. Update and every click handler read it, so they rely on
    /// _InitUI having run at least once.
    /// </summary>
    protected GUI_ToturialData _data;
    /// <summary>
    /// The nine guide widgets whose visibility each step drives through activeGameObjects. Awake
    /// fills the list, and the show/hide loops walk all of it.
    /// </summary>
    private List<GameObject> _goList = new List<GameObject>();

    /// <summary>
    /// Global switch: while false, Update ignores every release, so no step can advance.
    /// </summary>
    public static bool toturialIsEnable = true;

    /// <summary>
    /// Fetches the GUI_Toturial component on first use and caches it. Every public property below
    /// reads through this cache.
    /// </summary>
    private GUI_Toturial _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<GUI_Toturial>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// The layout stores guide types as ints; this and nextType cast them to ToturialType.
    /// </summary>
    public ToturialType type
    {
        get { return (ToturialType)_layout.type; }
    }

    public ToturialType nextType
    {
        get { return (ToturialType)_layout.nextType; }
    }

    public int step
    {
        get { return _layout.step; }
    }

    /// <summary>
    /// Mirrors the layout's own flag. Show and Update read the flag from the current step record
    /// instead.
    /// </summary>
    public bool overToturialAtOpen
    {
        get { return _layout.overToturialAtOpen; }
    }

    public bool overToturialAtClose
    {
        get { return _layout.overToturialAtClose; }
    }

    public bool canHitOtherArea
    {
        get { return _layout.canHitOther; }
    }

    public int nextStep
    {
        get { return _layout.nextStep; }
    }

    /// <summary>
    /// Reflects the current step, because _InitUI copies data.canHitOtherContinue into the layout
    /// field this getter returns.
    /// </summary>
    public bool canHitEveryThingToContinue
    {
        get { return _layout.canHitOtherContinue; }
    }

    public UISprite imgMask
    {
        get { return _layout.imgMask; }
    }

    public UISprite imgPhoto
    {
        get { return _layout.imgPhoto; }
    }

    public UILabel txtContent
    {
        get { return _layout.txtContent; }
    }

    public UILabel txtName
    {
        get { return _layout.txtName; }
    }

    public UISprite imgNameBg
    {
        get { return _layout.imgNameBG; }
    }

    public UISprite imgContent
    {
        get { return _layout.imgContentBG; }
    }

    public UISprite imgHand
    {
        get { return _layout.imgHand; }
    }

    /// <summary>
    /// The arrow sprite is exposed under this name but maps to the layout's imgDir.
    /// </summary>
    public UISprite imgCircle
    {
        get { return _layout.imgDir; }
    }

    public UISprite imgHitRect
    {
        get { return _layout.imgHitRect; }
    }

    /// <summary>
    /// The full step table that GetToturialData searches.
    /// </summary>
    public List<GUI_ToturialData> toturialData
    {
        get { return _layout.toturialData; }
    }

    protected override bool _fixDepth
    {
        get { return true; }
    }

    /// <summary>
    /// Lets outside code break the chain, or clear the break, before the next release is handled.
    /// </summary>
    public bool isBreak
    {
        get { return _isBreak; }
        set { _isBreak = value; }
    }

    public GUI_ToturialData CurrentData
    {
        get { return _data; }
    }

    /// <summary>
    /// Turns off the panel's own mask and popup behaviour and sets justHide. It then registers the
    /// nine widgets in _goList, so the layout's widget references must already be set when Awake
    /// runs.
    /// </summary>
    protected void Awake()
    {
        base.Awake();
        hasMask = false;
        isPopup = false;
        justHide = true;
        _goList = new List<GameObject>();
        _goList.Add(imgMask.gameObject);
        _goList.Add(imgPhoto.gameObject);
        _goList.Add(txtContent.gameObject);
        _goList.Add(txtName.gameObject);
        _goList.Add(imgNameBg.gameObject);
        _goList.Add(imgContent.gameObject);
        _goList.Add(imgHand.gameObject);
        _goList.Add(imgHitRect.gameObject);
        _goList.Add(imgCircle.gameObject);
    }

    /// <summary>
    /// With step &gt; 0, List.Find returns the first record matching both type and step. With step
    /// 0 or less, it returns the first record of that type in list order, whatever its step.
    /// Show(FIRST_FIGHT) therefore opens whichever FIRST_FIGHT record comes first in toturialData.
    /// When nothing matches, an error is logged and null is returned.
    /// </summary>
    public GUI_ToturialData GetToturialData(ToturialType type, int step = 0)
    {
        GUI_ToturialData data = null;
        if (step > 0)
        {
            data = toturialData.Find(td => td.type == (int)type && td.step == step);
        }
        else
        {
            data = toturialData.Find(td => td.type == (int)type);
        }
        if (data == null)
        {
            Log.Error("向导 " + type + " : " + step + " 不存在");
        }
        return data;
    }

    /// <summary>
    /// Clears _isBreak so a new chain starts unbroken. A missing record only logs an error and
    /// leaves the previous _data on screen.
    /// </summary>
    public void Show(ToturialType type, int step = 0)
    {
        curType = (int)type;
        curStep = step;
        _isBreak = false;
        GUI_ToturialData data = GetToturialData(type, step);
        if (data != null)
        {
            // When the record asks for it, OVER_TOTURIAL is sent before the step appears, carrying
            // the ToturialType value.
            if (data.overToturialAtOpen)
            {
                Facade.Instance.SendNotification("OVER_TOTURIAL", type);
            }
            // The two first-fight guides pause the match. Update resumes it on the release that
            // ends such a step, and it does not chain to a next step.
            if (type == ToturialType.FIRST_FIGHT || type == ToturialType.FIRST_FIGHT_NEW_HERO)
            {
                MatchManager.instance.Pause();
            }
            _InitUI(data);
        }
        else
        {
            Log.Error("错误：不存在需要显示的向导！");
        }
    }

    /// <summary>
    /// Applies one step record to the widgets in a fixed order: hit behaviour, areas and texts,
    /// visibility, then relocation onto a hint object, then per-type adjustments. _DynamicAdjust
    /// runs last so its targeting overrides the static layout.
    /// </summary>
    protected void _InitUI(GUI_ToturialData data)
    {
        _data = data;
        // For click-through steps (and always for ELITE_COPY), the mask is shown and any
        // BoxCollider on the hit rect is destroyed. Otherwise a collider sized to the hit rect's
        // width and height is added, but only if none is present.
        if (data.canHitOther || data.type == (int)ToturialType.ELITE_COPY)
        {
            MaskShow();
            BoxCollider collider = imgHitRect.gameObject.GetComponent<BoxCollider>();
            if (collider != null)
            {
                Destroy(collider);
            }
        }
        else
        {
            MaskHide();
            if (imgHitRect.gameObject.GetComponent<BoxCollider>() == null)
            {
                BoxCollider collider = Pool.GetComponent<BoxCollider>(imgHitRect.gameObject);
                collider.size = new Vector3(imgHitRect.width, imgHitRect.height, Vector3.zero.z);
            }
        }
        // The record stores only the z and w parts, so the arrow's rotation is built with x and y
        // set to zero.
        imgCircle.transform.localRotation = new Quaternion(0f, 0f, _data.dirRotateZ, _data.dirRotateW);
        _SetWidgetRect(imgCircle, _data.dirArea);
        _SetWidgetRect(imgMask, _data.maskArea);
        _SetWidgetRect(imgHitRect, _data.hitRectArea);

        // If OTManager returns null or empty text, the label shows a fixed error text that ends in
        // the exact missing key, such as "..._3_2_content".
        txtContent.text = string.Empty;
        string content = OTManager.Get(GUIDE_FRONT + _data.type + "_" + _data.step + GUIDE_END_CONTENT, new string[0]);
        string contentError = "这里OT读取错误guide_" + _data.type + "_" + _data.step + GUIDE_END_CONTENT;
        txtContent.text = string.IsNullOrEmpty(content) ? contentError : content;
        _SetWidgetRect(txtContent, _data.contentArea);

        imgContent.spriteName = _data.contentBG;
        imgContent.transform.localScale = _data.contentBGScale;
        _SetWidgetRect(imgContent, _data.contentBGArea);

        imgPhoto.spriteName = _data.photo;
        imgPhoto.transform.localScale = _data.photoScale;
        _SetWidgetRect(imgPhoto, _data.photoArea);

        imgHand.transform.localEulerAngles = _data.handRotation;
        _SetWidgetRect(imgHand, _data.handArea);

        txtName.text = string.Empty;
        string name = OTManager.Get(GUIDE_FRONT + _data.type + "_" + _data.step + GUIDE_END_NAME, new string[0]);
        string nameError = "这里OT读取错误guide_" + _data.type + "_" + _data.step + GUIDE_END_NAME;
        txtName.text = string.IsNullOrEmpty(name) ? nameError : name;
        _SetWidgetRect(txtName, _data.nameArea);
        _SetWidgetRect(imgNameBg, _data.nameBGArea);

        // Brings each widget into line with data.activeGameObjects, calling SetActive only where
        // the current state differs.
        for (int i = 0; i < _goList.Count; i++)
        {
            if (_goList[i].activeSelf)
            {
                if (!data.activeGameObjects.Contains(_goList[i]))
                {
                    _goList[i].SetActive(false);
                }
            }
            else if (data.activeGameObjects.Contains(_goList[i]))
            {
                _goList[i].SetActive(true);
            }
        }

        // The hit rect is kept active at an alpha of 0.01, whatever the record's list says, so it
        // stays almost invisible.
        imgHitRect.alpha = 0.01f;
        imgHitRect.gameObject.SetActive(true);
        // Copied into the layout so the canHitEveryThingToContinue property reports the current
        // step.
        _layout.canHitOtherContinue = data.canHitOtherContinue;
        Pool.GetComponent<NoticeScale>(imgMask);
        // Relocation onto a scene object named by path. If GameObject.Find returns null,
        // _ReLocation returns without changing anything.
        if (!string.IsNullOrEmpty(_data.hintGoPath))
        {
            GameObject hintGo = GameObject.Find(_data.hintGoPath);
            _ReLocation(hintGo);
        }
        _DynamicAdjust();
        // NoticeMove is obtained for the hand and its position reset after any relocation
        // coroutine has been started.
        NoticeMove noticeMove = Pool.GetComponent<NoticeMove>(imgHand);
        noticeMove.ResetPostion();
    }

    /// <summary>
    /// Per-step targeting that the static record cannot express. The if-chain picks at most one
    /// case, and the switch below then runs independently for the formation guides. Several cases
    /// set _isBreak when their target is missing, which stops Update from chaining further.
    /// </summary>
    private void _DynamicAdjust()
    {
        ToturialType type = (ToturialType)_data.type;
        // Fight tips always drop the hit rect's collider, even when the record made the step
        // blocking.
        if (type == ToturialType.FIGHT_TIP || type == ToturialType.FIGHT_TIP_SECOND || type == ToturialType.FIGHT_TIP_THIRD)
        {
            BoxCollider collider = imgHitRect.gameObject.GetComponent<BoxCollider>();
            if (collider != null)
            {
                Destroy(collider);
            }
        }
        else if (type == ToturialType.FIGHT_FAIL && _data.step == 5)
        {
            // The coroutine runs on Engine.Instance, not on this panel, so its lifetime follows
            // that object.
            Engine.Instance.StartCoroutine(_FightFailStep5());
        }
        else if (type == ToturialType.FIGHT_FAIL && _data.step == 6)
        {
            // Step 6 first removes the mask copy step 5 placed on the hero panel. It then targets
            // the equipment slot in the hero detail view; if there is none, the step breaks and
            // returns.
            _ClearMaskFromGameObject(UIUtil.GetPanel<HeroPanel>().gameObject);
            _dynamicGo = UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.GetTotuiralEquip();
            if (_dynamicGo == null)
            {
                _isBreak = true;
                return;
            }
            _ReLocation(_dynamicGo);
            _AddMskToGameObject(_dynamicGo);
            imgMask.gameObject.SetActive(false);
        }
        else if (type == ToturialType.FIGHT_FAIL && _data.step == 7)
        {
            if (UIUtil.GetPanel<ForgingPanelReal>() != null)
            {
                _dynamicGo = UIUtil.GetPanel<ForgingPanelReal>().GetTotuiralTurn();
                if (_dynamicGo == null)
                {
                    _isBreak = true;
                    return;
                }
                _ReLocation(_dynamicGo);
                // imgMask is switched on just before the copy so that the clone starts active. The
                // original is then hidden again.
                imgMask.gameObject.SetActive(true);
                _AddMskToGameObject(_dynamicGo);
                imgMask.gameObject.SetActive(false);
            }
            else
            {
                _isBreak = true;
            }
        }
        else if (type == ToturialType.LEARN_EQUIP && _data.step == 1)
        {
            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        }
        else if ((type == ToturialType.LEARN_EQUIP || type == ToturialType.LEARN_EQUIP_AGAIN) && _data.step == 3)
        {
            // LEARN_EQUIP and its repeat both defer step 3 targeting to a coroutine, because the
            // hero list is searched after a short wait.
            Engine.Instance.StartCoroutine(_LeranEquipStep3());
        }
        else if ((type == ToturialType.TASK_ONE || type == ToturialType.TASK_ONE_AGAIN) && _data.step == 3)
        {
            // Each task guide's step 3 highlights the task entry with a fixed id. The same ids are
            // passed to FinishTaskById when the step is clicked.
            _ReLocationTaskById(7000);
        }
        else if ((type == ToturialType.TASK_TWO || type == ToturialType.TASK_TWO_AGAIN) && _data.step == 3)
        {
            _ReLocationTaskById(7002);
        }
        else if ((type == ToturialType.TASK_THREE || type == ToturialType.TASK_THREE_AGAIN) && _data.step == 3)
        {
            _ReLocationTaskById(7001);
        }
        else if ((type == ToturialType.TASK_FOUR || type == ToturialType.TASK_FOUR_AGAIN) && _data.step == 3)
        {
            _ReLocationTaskById(7003);
        }
        else if ((type == ToturialType.TASK_FIVE || type == ToturialType.TASK_FIVE_AGAIN) && _data.step == 3)
        {
            _ReLocationTaskById(1305);
        }
        else if ((type == ToturialType.TASK_SIX || type == ToturialType.TASK_SIX_AGAIN) && _data.step == 3)
        {
            _ReLocationTaskById(1500);
        }

        switch (type)
        {
            case ToturialType.FORMATION_FOUR:
                // Step n highlights toturialGo[n - 1]; for example, FORMATION_FIVE step 3 moves
                // onto toturialGo[2]. Steps outside 1..4 or 1..5 are left where the record placed
                // them.
                if (_data.step >= 1 && _data.step <= 4)
                {
                    _ReLocation(UIUtil.GetPanel<FormationPanel>().toturialGo[_data.step - 1]);
                }
                break;
            case ToturialType.FORMATION_FIVE:
                if (_data.step >= 1 && _data.step <= 5)
                {
                    _ReLocation(UIUtil.GetPanel<FormationPanel>().toturialGo[_data.step - 1]);
                }
                break;
        }
    }

    /// <summary>
    /// Hides every guide widget, waits 0.2 s, and then scans the hero panel for the item whose hero
    /// template id equals the subtype of the goods entity behind the first guide hero entry. The
    /// match's HeroIcon child becomes the target; with no target the step breaks.
    /// </summary>
    private IEnumerator _LeranEquipStep3()
    {
        for (int i = 0; i < _goList.Count; i++)
        {
            if (_goList[i].activeSelf)
            {
                _goList[i].SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < UIUtil.GetPanel<HeroPanel>().getPhalanx.items.Count; i++)
        {
            if (UIUtil.GetPanel<HeroPanel>().getPhalanx.items[i].GetComponent<GetHeroItem>().currentHeroData.dynamicData.tplID == ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype)
            {
                _dynamicGo = UIUtil.GetPanel<HeroPanel>().getPhalanx.items[i];
                _dynamicGo = UIUtil.GetChildByName<UISprite>(_dynamicGo, "HeroIcon", true).gameObject;
                break;
            }
        }
        if (_dynamicGo == null)
        {
            _isBreak = true;
        }
        else
        {
            _ReLocation(_dynamicGo);
        }
    }

    /// <summary>
    /// Hides all guide widgets, waits 0.2 s, and then looks for the hero the hero panel offers for
    /// the guide. If the panel is gone, the step breaks.
    /// </summary>
    private IEnumerator _FightFailStep5()
    {
        for (int i = 0; i < _goList.Count; i++)
        {
            _goList[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.2f);
        imgMask.gameObject.SetActive(true);
        if (UIUtil.GetPanel<HeroPanel>() == null)
        {
            imgMask.gameObject.SetActive(false);
            _isBreak = true;
        }
        else
        {
            _dynamicGo = UIUtil.GetPanel<HeroPanel>().GetToturialHero();
            if (_dynamicGo != null)
            {
                // Records which hero was highlighted so that the step 5 click and Update can tell
                // if the player opened a different one.
                _tplId = _dynamicGo.GetComponent<GetHeroItem>().data.tplID;
                _ReLocation(UIUtil.GetChildByName<UISprite>(_dynamicGo, "HeroIcon", true).gameObject);
                // A copy of the mask is attached to the hero icon itself, and the original imgMask
                // is then hidden.
                _AddMskToGameObject(UIUtil.GetChildByName<UISprite>(_dynamicGo, "HeroIcon", true).gameObject);
            }
            imgMask.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Looks the task item up through the task panel. A missing panel or item breaks the step
    /// instead of relocating.
    /// </summary>
    private void _ReLocationTaskById(int id)
    {
        TaskPanel taskPanel = UIUtil.GetPanel<TaskPanel>();
        GameObject taskItem = null;
        if (taskPanel != null)
        {
            taskItem = taskPanel.GetTaskItemToturialById(id);
        }
        if (taskItem != null)
        {
            _ReLocation(taskItem);
        }
        else
        {
            _isBreak = true;
        }
    }

    /// <summary>
    /// Adds a copy of imgMask as a child of the target, at depth 20. The fixed name
    /// "toturial_imgMask" is what _ClearMaskFromGameObject searches for, so both names must stay
    /// equal. The original mask is hidden afterwards.
    /// </summary>
    private void _AddMskToGameObject(GameObject go)
    {
        GameObject mask = NGUITools.AddChild(go, imgMask.gameObject);
        mask.name = "toturial_imgMask";
        mask.GetComponent<UISprite>().depth = 20;
        imgMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Searches below go for a UISprite named "toturial_imgMask" and destroys that sprite. A null
    /// go or no match does nothing.
    /// </summary>
    private void _ClearMaskFromGameObject(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        UISprite mask = UIUtil.GetChildByName<UISprite>(go, "toturial_imgMask", true);
        if (mask != null)
        {
            Destroy(mask);
        }
    }

    /// <summary>
    /// Clears all four anchor targets on the mask, hand and hit rect and resets their anchors.
    /// Otherwise the anchors set by _SetWidgetRect would keep placing these widgets and override
    /// the positions written later. It then sets the hand animation to speed 10 with width and
    /// height 2, and starts the coroutine that moves the widgets.
    /// </summary>
    private void _ReLocation(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        imgMask.bottomAnchor.target = null;
        imgMask.topAnchor.target = null;
        imgMask.leftAnchor.target = null;
        imgMask.rightAnchor.target = null;
        imgMask.ResetAnchors();
        imgHand.bottomAnchor.target = null;
        imgHand.topAnchor.target = null;
        imgHand.leftAnchor.target = null;
        imgHand.rightAnchor.target = null;
        imgHand.ResetAnchors();
        imgHitRect.bottomAnchor.target = null;
        imgHitRect.topAnchor.target = null;
        imgHitRect.leftAnchor.target = null;
        imgHitRect.rightAnchor.target = null;
        imgHitRect.ResetAnchors();
        NoticeMove noticeMove = Pool.GetComponent<NoticeMove>(imgHand);
        noticeMove.speed = DIAMONDCOUNT;
        noticeMove.width = 2;
        noticeMove.height = 2;
        Engine.Instance.StartCoroutine(_WaitUIReLocation(obj));
    }

    /// <summary>
    /// Hides all guide widgets, waits 0.2 s, and converts the target's world position into this
    /// panel's local space. The mask and hit rect are centred there. The hand is placed at pos
    /// minus (-width/4, height/4), which is pos plus (width/4, -height/4). widget sizes are ints,
    /// so for a 202×100 mask the hand sits 50 right and 25 below the target. Visibility is then
    /// synced to the record again.
    /// </summary>
    private IEnumerator _WaitUIReLocation(GameObject obj)
    {
        for (int i = 0; i < _goList.Count; i++)
        {
            _goList[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.2f);
        Vector3 pos = transform.InverseTransformPoint(obj.transform.position);
        imgMask.transform.localPosition = pos;
        imgHitRect.transform.localPosition = pos;
        imgHand.transform.localPosition = pos - new Vector3(-imgMask.width / 4, imgMask.height / 4, 0f);
        for (int i = 0; i < _goList.Count; i++)
        {
            if (_goList[i].activeSelf)
            {
                if (!_data.activeGameObjects.Contains(_goList[i]))
                {
                    _goList[i].SetActive(false);
                }
            }
            else if (_data.activeGameObjects.Contains(_goList[i]))
            {
                _goList[i].SetActive(true);
            }
        }
        imgHitRect.gameObject.SetActive(true);
        // Fight-fail step 7 keeps only the mask copy on the target, so the panel's own mask is
        // hidden once more after the sync.
        if (_data.type == (int)ToturialType.FIGHT_FAIL && _data.step == 7)
        {
            imgMask.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Converts the current mouse or touch position through the 2D UI camera into this panel's
    /// local space. It tests that point against a box centred on the hit rect's local position. For
    /// centre (100, 50) and size 80×40, it accepts x from 60 to 140 and y from 30 to 70, edges
    /// included.
    /// </summary>
    private bool _IsInRect()
    {
        Vector3 touchPos = transform.InverseTransformPoint(Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition));
        bool inRect = false;
        float left = imgHitRect.transform.localPosition.x - imgHitRect.width / 2;
        float bottom = imgHitRect.transform.localPosition.y - imgHitRect.height / 2;
        if (left <= touchPos.x && touchPos.x <= left + imgHitRect.width && bottom <= touchPos.y && touchPos.y <= bottom + imgHitRect.height)
        {
            inRect = true;
        }
        return inRect;
    }

    /// <summary>
    /// Anchors all four edges to this panel and reads data as [left, top, right, bottom]. In each
    /// entry, x is the pixel offset (truncated to int) and y is NGUI's relative factor along the
    /// panel. For example, left (20, 0) and right (-20, 1) inset the widget 20 px from both sides.
    /// The array needs at least four entries.
    /// </summary>
    private void _SetWidgetRect(UIWidget widget, Vector2[] data)
    {
        widget.leftAnchor.target = transform;
        widget.rightAnchor.target = transform;
        widget.topAnchor.target = transform;
        widget.bottomAnchor.target = transform;
        widget.ResetAnchors();
        widget.leftAnchor.absolute = (int)data[0].x;
        widget.leftAnchor.relative = data[0].y;
        widget.topAnchor.absolute = (int)data[1].x;
        widget.topAnchor.relative = data[1].y;
        widget.rightAnchor.absolute = (int)data[2].x;
        widget.rightAnchor.relative = data[2].y;
        widget.bottomAnchor.absolute = (int)data[3].x;
        widget.bottomAnchor.relative = data[3].y;
        // Forces the widget to apply the new anchors at once, so the positions read later are
        // current.
        widget.Update();
    }

    /// <summary>
    /// Checked every frame. A left-button or touch release ends the step when the record allows
    /// clicking anywhere or the release falls inside the hit rect. The order of actions on that
    /// release is fixed: hide, perform the step's action, report OVER_TOTURIAL, and then either
    /// resume the first fight or chain to the next step. Chaining does not happen when nextType is
    /// 9999 or when the step was broken, even if the action itself has just broken it.
    /// </summary>
    private void Update()
    {
        if (UICamera.disableTouch || !toturialIsEnable)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && (_data.canHitOtherContinue || _IsInRect()))
        {
            Facade.Instance.SendNotification("HIDE_TOTURIAL");
            _OnToturialClick();
            if (_data.overToturialAtClose)
            {
                Facade.Instance.SendNotification("OVER_TOTURIAL", _data.type);
            }
            if (_data.type == (int)ToturialType.FIRST_FIGHT || _data.type == (int)ToturialType.FIRST_FIGHT_NEW_HERO)
            {
                MatchManager.instance.Resume();
            }
            else if (_data.nextType != 9999 && !_isBreak)
            {
                Engine.Instance.StartCoroutine(_WaitEnterNext());
            }
            // Returning here keeps the fight-fail handling below from also reacting to the same
            // release.
            return;
        }
        // Releases outside the hit rect during the fight-fail guide can still end the step. In
        // step 5 this happens at once, breaking if the hero panel has closed. In step 6 it happens
        // when the detail panel is closed or shows a hero other than _tplId.
        if (Input.GetMouseButtonUp(0) && !_isBreak && _data.type == (int)ToturialType.FIGHT_FAIL)
        {
            if (_data.step == 5)
            {
                if (UIUtil.GetPanel<HeroPanel>() == null)
                {
                    _isBreak = true;
                }
                Facade.Instance.SendNotification("HIDE_TOTURIAL");
            }
            else if (_data.step == 6)
            {
                HeroDetailedInfoPanel detailPanel = UIUtil.GetPanel<HeroDetailedInfoPanel>();
                if (detailPanel != null && _tplId != detailPanel.heroDetailedInfoItem.heroData.tplID)
                {
                    _ClearMaskFromGameObject(UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.gameObject);
                    _tplId = 0;
                    _isBreak = true;
                    Facade.Instance.SendNotification("HIDE_TOTURIAL");
                }
                if (detailPanel == null)
                {
                    _isBreak = true;
                    Facade.Instance.SendNotification("HIDE_TOTURIAL");
                }
            }
        }
    }

    /// <summary>
    /// Does what the highlighted control would have done, chosen by guide type and then step, and
    /// reports progress with guide action records. Any type or step not listed here adds nothing
    /// beyond the hide and chaining done in Update.
    /// </summary>
    private void _OnToturialClick()
    {
        switch ((ToturialType)_data.type)
        {
            case ToturialType.FIRST_FIGHT:
                switch (_data.step)
                {
                    case 0:
                        // First-fight steps 0 to 5 report ACTION2 to ACTION7 in sequence.
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION2);
                        break;
                    case 1:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION3);
                        break;
                    case 2:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION4);
                        break;
                    case 3:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION5);
                        break;
                    case 4:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION6);
                        break;
                    case 5:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION7);
                        break;
                }
                break;
            case ToturialType.FIRST_LOTTERY:
                switch (_data.step)
                {
                    case 1:
                        // lotteryTag is set before SHOW_LOTTERY is sent.
                        PlayerManager.instance.lotteryTag = true;
                        Facade.Instance.SendNotification("SHOW_LOTTERY");
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION10);
                        break;
                    case 2:
                        {
                            Audio.PlayClickOk();
                            // Step 2 drags up the lottery item that costs coins; the gold-lottery
                            // guide below does the same for the diamond item.
                            LotteryNewItem lotteryItem = UIUtil.GetPanel<LotteryNewPanel>().GetLotteryItemByType(CostType.Coin);
                            if (lotteryItem != null)
                            {
                                lotteryItem.DragUp();
                            }
                            break;
                        }
                    case 3:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION11);
                        // The tutorial draw is requested directly with goodsId 1 and the tutorial
                        // flag; the gold-lottery guide uses goodsId 3.
                        ProtocolManager.Send(23002, new NetProtocol.LotteryUp { goodsId = 1, isToturialLottery = 1 });
                        break;
                    case 4:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION15);
                        Audio.PlayClip("Close");
                        Facade.Instance.SendNotification("SHOW_GOLD_LOTTERY");
                        Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
                        break;
                }
                break;
            case ToturialType.GOLD_LOTTERY:
                switch (_data.step)
                {
                    case 1:
                        PlayerManager.instance.lotteryTag = true;
                        Facade.Instance.SendNotification("SHOW_LOTTERY");
                        // Invoke finds the method by its name string after 0.2 s, so renaming
                        // _ShowGoldLottery would silently stop that panel from opening.
                        Invoke("_ShowGoldLottery", 0.2f);
                        break;
                    case 2:
                        {
                            Audio.PlayClickOk();
                            LotteryNewItem lotteryItem = UIUtil.GetPanel<LotteryNewPanel>().GetLotteryItemByType(CostType.Diamond);
                            if (lotteryItem != null)
                            {
                                lotteryItem.DragUp();
                            }
                            break;
                        }
                    case 3:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION16);
                        ProtocolManager.Send(23002, new NetProtocol.LotteryUp { goodsId = 3, isToturialLottery = 1 });
                        break;
                    case 4:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION19);
                        Audio.PlayClip("Close");
                        Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
                        break;
                    case 5:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION20);
                        Facade.Instance.SendNotification("HIDE_LOTTERY");
                        break;
                }
                break;
            case ToturialType.FIRST_COPY:
                switch (_data.step)
                {
                    case 1:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION21);
                        // Saves an empty id list for team 1 through HeroManager before the battle
                        // panel opens.
                        HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int>(), 0);
                        _ShowBattlePanel();
                        break;
                    case 2:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION22);
                        Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL");
                        break;
                    case 3:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION23);
                        // Opens formation type 1. On confirm, it enters the first turn of the
                        // first chapter of the first Normal-type chapter group.
                        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation
                        {
                            type = 1,
                            onConfirm = () =>
                            {
                                Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[0]);
                            }
                        });
                        break;
                    case 4:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION24);
                        // Steps 4, 5 and 6 each click the first item of the first, second and
                        // third phalanx.
                        UIUtil.GetPanel<FormationPanel>().firstPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                        break;
                    case 5:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION25);
                        UIUtil.GetPanel<FormationPanel>().secondPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                        break;
                    case 6:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION26);
                        UIUtil.GetPanel<FormationPanel>().thirdPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                        break;
                    case 7:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION27);
                        UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                        break;
                }
                break;
            case ToturialType.FORMATION_FOUR:
                if (_data.step >= 1 && _data.step <= 4)
                {
                    UIUtil.GetPanel<FormationPanel>().toturialGo[_data.step - 1].GetComponent<FormationItem>().OnClickFormationItem();
                }
                break;
            case ToturialType.FORMATION_FIVE:
                if (_data.step >= 1 && _data.step <= 5)
                {
                    UIUtil.GetPanel<FormationPanel>().toturialGo[_data.step - 1].GetComponent<FormationItem>().OnClickFormationItem();
                }
                break;
            // Ignores the step. It resolves the guide hero from the first guideHeroIdTplItems
            // entry, through its goods entity's subtype, to a HeroData. It then runs three nested
            // callbacks: load the hero card, show the new-hero panel, then play the hero
            // animation. Only when the last one finishes are ACTION9 and DOTA_REPLAY_OVER sent.
            case ToturialType.FIRST_FIGHT_NEW_HERO:
                {
                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION8);
                    HeroData heroData = HeroManager.instance.GetAllHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);
                    string info = OTManager.Get("get_new_hero", new string[] { heroData.name });
                    HeroAudioUtil.PlayBirthVoice(heroData.tplID);
                    // One specific template id also sends ACTION66 and ACTION67 now, and ACTION68
                    // after the animation.
                    if (heroData.tplID == 10011)
                    {
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION66);
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION67);
                    }
                    VersionHelper.instance.LoadHeroCard(heroData.tplID, () =>
                    {
                        Pool.GetUI("GUI_GetNewHeroPanel").GetComponent<GetNewHeroPanel>().UpdateGetNewHeroPanel(heroData.tplID, info, () =>
                        {
                            Pool.GetUI("GUI_NewHeroAnimationPanel").GetComponent<NewHeroAnimationPanel>().SetHeroInfo(heroData.tplID, true, false, () =>
                            {
                                if (heroData.tplID == 10011)
                                {
                                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION68);
                                }
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION9);
                                Facade.Instance.SendNotification("DOTA_REPLAY_OVER");
                            });
                        });
                    }, false);
                    break;
                }
            case ToturialType.FIRST_PVP:
                switch (_data.step)
                {
                    case 1:
                        Facade.Instance.SendNotification("SHOW_PVP_PANEL");
                        break;
                    case 2:
                        // Opens formation type 2 with quitWithoutTeamSetting. Confirming jumps to
                        // FIRST_FIGHT_NEW_HERO step 4, using the same {type, step} payload as
                        // _WaitEnterNext.
                        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation
                        {
                            type = 2,
                            onConfirm = () =>
                            {
                                Facade.Instance.SendNotification("UPADAE_PVP_PANEL");
                                Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.FIRST_FIGHT_NEW_HERO, 4 });
                            },
                            quitWithoutTeamSetting = true
                        });
                        break;
                    case 3:
                        UIUtil.GetPanel<FormationPanel>().firstPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                        break;
                    case 4:
                        UIUtil.GetPanel<FormationPanel>().secondPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                        break;
                    case 5:
                        UIUtil.GetPanel<FormationPanel>().thirdPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                        break;
                }
                break;
            case ToturialType.HERO_ADVANCE:
                if (_data.step == 1)
                {
                    UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnAdvanceClick();
                }
                break;
            case ToturialType.SKILL_UP:
                switch (_data.step)
                {
                    case 0:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION43);
                        // Step 0 presses the next button on the copy reward panel.
                        _OnClickNext();
                        break;
                    case 1:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION44);
                        Audio.PlayClickOk();
                        Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
                        break;
                    case 2:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION45);
                        _ShowHeroPanel();
                        break;
                    case 3:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION46);
                        FirstHeroClick();
                        break;
                    case 4:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION47);
                        UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnSkillUpClick();
                        break;
                    case 5:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION48);
                        UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();
                        break;
                    case 6:
                        UIUtil.GetPanel<HeroDetailedInfoPanel>().OnBtnCloseClick();
                        break;
                    case 7:
                        UIUtil.GetPanel<HeroPanel>().OnClickBtnClose();
                        break;
                }
                break;
            case ToturialType.LEARN_EQUIP:
                switch (_data.step)
                {
                    case 1:
                        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION34);
                        _ShowRightBar();
                        break;
                    case 2:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION35);
                        _ShowHeroPanel();
                        break;
                    case 3:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION36);
                        // Step 3 opens the same guide hero that _LeranEquipStep3 highlighted,
                        // rather than simply the first item.
                        FirstGuideHeroClick();
                        break;
                    case 4:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION37);
                        // Opens equipment slot 4 of the hero shown in the detail view.
                        UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(4);
                        break;
                    case 5:
                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION38);
                        UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();
                        break;
                    case 6:
                        UIUtil.GetPanel<HeroDetailedInfoPanel>().OnBtnCloseClick();
                        break;
                    case 7:
                        UIUtil.GetPanel<HeroPanel>().OnClickBtnClose();
                        break;
                }
                break;
            case ToturialType.CALL_HERO:
                switch (_data.step)
                {
                    case 1:
                        _ShowRightBar();
                        break;
                    case 2:
                        _ShowHeroPanel();
                        break;
                    case 3:
                        Audio.PlayClickOk();
                        UIUtil.GetPanel<HeroPanel>().getPhalanx.items[0].GetComponent<GetHeroItem>().OnClickBtnRead();
                        // Step 3 reports the tutorial as complete to GameAnalytics.
                        GameAnalytics.OnTutorialComplete();
                        break;
                }
                break;
            // Fight tips have no action of their own; the release only hides the tip and may
            // chain.
            case ToturialType.FIGHT_TIP:
            case ToturialType.FIGHT_TIP_SECOND:
            case ToturialType.FIGHT_TIP_THIRD:
                break;
            case ToturialType.COPY_NEXT:
                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION33);
                _OnClickNext();
                break;
            case ToturialType.HERO_UP_EXPERIENCE:
                // The two experience guides share steps and differ only in which hero list item
                // they use: index 3 or index 4.
                _HeroUpExperienceClick(3);
                break;
            case ToturialType.HERO_UP_EXPERIENCE_SECOND:
                _HeroUpExperienceClick(4);
                break;
            case ToturialType.HERO_DETAIL_EXPERIENCE:
                if (_data.step == 0)
                {
                    Audio.PlayClickOk();
                    Facade.Instance.SendNotification("SHOW_HERO_UPEXPERIENCE_PANEL", UIUtil.GetPanel<HeroDetailedInfoPanel>().tplID);
                }
                break;
            case ToturialType.BUY_COIN:
                if (_data.step == 1)
                {
                    UIUtil.GetPanel<TownUI>().center.GetComponent<TownTopBar>().OnClickBtnAddCoin();
                }
                break;
            case ToturialType.GUILD_FIGHT:
                switch (_data.step)
                {
                    case 1:
                        UIUtil.GetPanel<GuildMainView>().ToturialGuildStep1();
                        break;
                    case 2:
                        UIUtil.GetPanel<GuildFightPanel>().ToturialGuildStep2();
                        break;
                    case 3:
                        Facade.Instance.SendNotification("HIDE_EDITOR_GUILD_FIGHT_TEAM");
                        break;
                    case 4:
                        UIUtil.GetPanel<GuildFightPanel>().ToturialGuildStep4();
                        break;
                }
                break;
            case ToturialType.LANGUAGE_SETTING:
                switch (_data.step)
                {
                    case 0:
                        Facade.Instance.SendNotification("HIDE_BATTLE_PANEL");
                        break;
                    case 1:
                        Facade.Instance.SendNotification("SHOW_PLAYER_PANEL");
                        break;
                    case 2:
                        Facade.Instance.SendNotification("SHOW_SYSTEM_SETING");
                        break;
                    case 3:
                        Audio.PlayClickOk();
                        Facade.Instance.SendNotification("SHOW_LANGUAGE_SETTING");
                        break;
                }
                break;
            case ToturialType.ACTIVITY_BATTLE:
                _OpenFromRightBar("SHOW_ACTIVITY_BATTLE_PANEL");
                break;
            case ToturialType.ENCHANTING:
                _OpenFromRightBar("SHOW_ENCHANTING_PANEL");
                break;
            case ToturialType.EXPEDITION:
                _OpenFromRightBar("SHOW_EXPEDITION_PANEL");
                break;
            case ToturialType.GUILD:
                if (_data.step == 1)
                {
                    Audio.PlayClickOk();
                    Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                    ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
                }
                break;
            case ToturialType.SHOP:
                if (_data.step == 1)
                {
                    Audio.PlayClickOk();
                    Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                    Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Normal);
                }
                break;
            case ToturialType.GUILD_EXPEDITION:
                if (_data.step == 1)
                {
                    Audio.PlayClickOk();
                    PlayerManager.instance.activityTag = true;
                    Facade.Instance.SendNotification("SHOW_GUILD_EXPEDITION");
                }
                break;
            case ToturialType.ELITE_COPY:
                if (_data.step == 1)
                {
                    UIUtil.GetPanel<BattlePanel>().ShowChapter(DotaType.Elite);
                }
                break;
            case ToturialType.FIGHT_FAIL:
                _FightFailClick();
                break;
            case ToturialType.TASK_ONE:
                switch (_data.step)
                {
                    case 1:
                        _ShowRightBar();
                        break;
                    case 2:
                        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
                        Audio.PlayClickOk();
                        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                        Facade.Instance.SendNotification("HIDE_BACKPACK");
                        break;
                    case 3:
                        TaskManager.instance.FinishTaskById(7000);
                        break;
                }
                break;
            case ToturialType.TASK_TWO:
                switch (_data.step)
                {
                    case 1:
                        _ShowRightBar();
                        break;
                    case 2:
                        _ShowTaskPanel();
                        break;
                    case 3:
                        // The reward listener is registered before the task is finished, so it is
                        // in place when FINISH_GETTING_TASK_REWARD arrives. It starts the
                        // CALL_HERO guide at step 1 only if that guide has not been passed and at
                        // least one hero can be called.
                        EventManager.AddListener<Action>(TaskManager.instance, "FINISH_GETTING_TASK_REWARD", () =>
                        {
                            if (!GuideModule.IsToturialPassed(ToturialType.CALL_HERO))
                            {
                                HeroProxy heroProxy = Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
                                HeroProxy.FilterType filterType = HeroProxy.FilterType.All;
                                if (heroProxy.GetFilterCanCallHeroes(filterType).Count > 0)
                                {
                                    Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.CALL_HERO, 1 });
                                }
                            }
                        }, false, true);
                        TaskManager.instance.FinishTaskById(7002);
                        break;
                }
                break;
            case ToturialType.TASK_THREE:
                // These task guides share _TaskClick. TASK_ONE and TASK_SIX are written out above;
                // TASK_SIX differs in passing 1 rather than 2 to SHOW_TASK_PANEL.
                _TaskClick(7001);
                break;
            case ToturialType.TASK_FOUR:
                _TaskClick(7003);
                break;
            case ToturialType.TASK_FIVE:
                _TaskClick(1305);
                break;
            case ToturialType.ENTER_BOOK:
                switch (_data.step)
                {
                    case 1:
                        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                        Audio.PlayClickOk();
                        BookModule.EnterIn(false);
                        Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Normal);
                        break;
                    case 2:
                        Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1");
                        break;
                }
                break;
            case ToturialType.TASK_SIX:
                switch (_data.step)
                {
                    case 1:
                        _ShowRightBar();
                        break;
                    case 2:
                        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 1);
                        Audio.PlayClickOk();
                        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                        Facade.Instance.SendNotification("HIDE_BACKPACK");
                        break;
                    case 3:
                        TaskManager.instance.FinishTaskById(1500);
                        break;
                }
                break;
            case ToturialType.TREASURE:
                _OpenFromRightBar("SHOW_TREASUREPANEL");
                break;
            case ToturialType.HERO_RECOMMEND:
                _OpenFromRightBar("SHOW_HERO_RECOMMONDPANEL");
                break;
        }
    }

    /// <summary>
    /// Shared steps of the experience guides. itemIndex selects the hero item in the list, and must
    /// be within its count when steps 2 and 3 run.
    /// </summary>
    private void _HeroUpExperienceClick(int itemIndex)
    {
        switch (_data.step)
        {
            case 0:
                _ShowRightBar();
                break;
            case 1:
                _ShowHeroPanel();
                break;
            case 2:
                Audio.PlayClickOk();
                UIUtil.GetPanel<HeroPanel>().getPhalanx.items[itemIndex].GetComponent<GetHeroItem>().OnClickBtnRead();
                break;
            case 3:
                Audio.PlayClickOk();
                Facade.Instance.SendNotification("SHOW_HERO_UPEXPERIENCE_PANEL", UIUtil.GetPanel<HeroPanel>().getPhalanx.items[itemIndex].GetComponent<GetHeroItem>().data.tplID);
                break;
        }
    }

    /// <summary>
    /// Only step 1 does anything: it hides the right bar and opens the panel named by the
    /// notification.
    /// </summary>
    private void _OpenFromRightBar(string notification)
    {
        if (_data.step == 1)
        {
            Audio.PlayClickOk();
            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
            Facade.Instance.SendNotification(notification);
        }
    }

    /// <summary>
    /// Opens the task panel with argument 2 and closes the right bar, the hero panel and the
    /// backpack.
    /// </summary>
    private void _ShowTaskPanel()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
    }

    /// <summary>
    /// Task guides share this order: step 1 opens the right bar, step 2 opens the task panel, and
    /// step 3 finishes the given task.
    /// </summary>
    private void _TaskClick(int taskId)
    {
        switch (_data.step)
        {
            case 1:
                _ShowRightBar();
                break;
            case 2:
                _ShowTaskPanel();
                break;
            case 3:
                TaskManager.instance.FinishTaskById(taskId);
                break;
        }
    }

    /// <summary>
    /// Fight-fail steps operate on the target found by _DynamicAdjust for the same step. Steps 5 to
    /// 7 use _dynamicGo, _tplId and _isBreak to keep the right hero across steps and to stop the
    /// guide.
    /// </summary>
    private void _FightFailClick()
    {
        switch (_data.step)
        {
            case 1:
                UIUtil.GetPanel<CopyDotaFail>().ExitDotaFail();
                break;
            case 2:
                Facade.Instance.SendNotification("HIDE_BATTLE_LEVEL_PANEL");
                break;
            case 3:
                _ShowRightBar();
                break;
            case 4:
                _ShowHeroPanel();
                break;
            case 5:
                // Opens the highlighted hero. If its template id no longer matches the one
                // recorded when it was highlighted, the chain breaks and the mask copy is cleared.
                if (_dynamicGo != null)
                {
                    _dynamicGo.GetComponent<GetHeroItem>().OnClickBtnRead();
                    if (_dynamicGo.GetComponent<GetHeroItem>().data.tplID != _tplId)
                    {
                        _isBreak = true;
                        _tplId = 0;
                        _ClearMaskFromGameObject(UIUtil.GetPanel<HeroPanel>().gameObject);
                    }
                    _dynamicGo = null;
                }
                // Step 6 is requested 0.4 s later instead of at once.
                _waitEnterNextTime = 0.4f;
                break;
            case 6:
                if (_dynamicGo != null)
                {
                    UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(_dynamicGo);
                    // Records the hero whose details are open, so that Update's step 6 check can
                    // notice a switch to another hero.
                    _tplId = UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.heroData.tplID;
                    _dynamicGo = null;
                }
                _ClearMaskFromGameObject(UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.gameObject);
                break;
            case 7:
                if (UIUtil.GetPanel<ForgingPanelReal>() != null)
                {
                    _ClearMaskFromGameObject(UIUtil.GetPanel<ForgingPanelReal>().gameObject);
                    if (_dynamicGo != null)
                    {
                        _dynamicGo.GetComponent<GoodsFromItem>().Goto();
                        _dynamicGo = null;
                    }
                    // Step 7 always breaks, so the fight-fail chain never requests a step after
                    // it.
                    _isBreak = true;
                }
                else
                {
                    _isBreak = true;
                }
                break;
        }
    }

    /// <summary>
    /// Waits _waitEnterNextTime seconds and then requests the next step as an {nextType, nextStep}
    /// pair. _data is read after the wait, and the delay is reset to 0 for the following chain.
    /// </summary>
    private IEnumerator _WaitEnterNext()
    {
        yield return new WaitForSeconds(_waitEnterNextTime);
        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
        _waitEnterNextTime = 0f;
    }

    /// <summary>
    /// Plays the click sound, closes the right bar and the backpack, and opens the hero panel.
    /// </summary>
    private static void _ShowHeroPanel()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");
    }

    /// <summary>
    /// Enters the book module and then asks BookProxy to go to a Normal copy.
    /// </summary>
    private void _ShowBattlePanel()
    {
        Audio.PlayClickOk();
        BookModule.EnterIn(false);
        BookProxy bookProxy = Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        bookProxy.GotoCopy(DotaType.Normal, true);
    }

    private void _ShowRightBar()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
    }

    /// <summary>
    /// Clicks the first hero item whose template id equals the guide hero's goods subtype. Items or
    /// table entries that lack data are skipped, and if nothing matches, nothing is clicked.
    /// </summary>
    private void FirstGuideHeroClick()
    {
        for (int i = 0; i < UIUtil.GetPanel<HeroPanel>().getPhalanx.items.Count; i++)
        {
            GetHeroItem heroItem = UIUtil.GetPanel<HeroPanel>().getPhalanx.items[i].GetComponent<GetHeroItem>();
            if (heroItem == null || heroItem.currentHeroData == null)
            {
                continue;
            }
            if (TPLManager.instance.guideHeroIdTplItems == null || TPLManager.instance.guideHeroIdTplItems[0] == null)
            {
                continue;
            }
            if (ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id) == null)
            {
                continue;
            }
            if (heroItem.currentHeroData.dynamicData.tplID == ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype)
            {
                heroItem.OnClickBtnRead();
                break;
            }
        }
    }

    /// <summary>
    /// Clicks the first hero item only when the list exists, is not empty, and its first entry has
    /// a GetHeroItem with hero data.
    /// </summary>
    private void FirstHeroClick()
    {
        if (UIUtil.GetPanel<HeroPanel>().getPhalanx != null && UIUtil.GetPanel<HeroPanel>().getPhalanx.items.Count > 0 && UIUtil.GetPanel<HeroPanel>().getPhalanx.items[0].GetComponent<GetHeroItem>() != null && UIUtil.GetPanel<HeroPanel>().getPhalanx.items[0].GetComponent<GetHeroItem>().currentHeroData != null)
        {
            UIUtil.GetPanel<HeroPanel>().getPhalanx.items[0].GetComponent<GetHeroItem>().OnClickBtnRead();
        }
    }

    /// <summary>
    /// Presses the next button on the copy reward panel.
    /// </summary>
    private void _OnClickNext()
    {
        Audio.PlayClickOk();
        UIUtil.GetPanel<CopyDotaReward>().OnClickBtnNext();
    }

    /// <summary>
    /// Called by name through Invoke in the GOLD_LOTTERY step 1 click.
    /// </summary>
    private void _ShowGoldLottery()
    {
        Facade.Instance.SendNotification("SHOW_GOLD_LOTTERY");
    }

    /// <summary>
    /// Static form for other classes. It sends the same message 66001 as the private version, with
    /// the action enum value cast to short.
    /// </summary>
    public static void SendGuideActionRecord(GuideActionRecord.GuideAction guideStep)
    {
        ProtocolManager.instance.SendMessage(66001, new NetProtocol.Record_guide_actionUp
        {
            step = (short)guideStep
        });
    }

    /// <summary>
    /// Sends message 66001 with the action enum value cast to short.
    /// </summary>
    private void _SendGuideActionRecord(GuideActionRecord.GuideAction guideStep)
    {
        ProtocolManager.instance.SendMessage(66001, new NetProtocol.Record_guide_actionUp
        {
            step = (short)guideStep
        });
    }
}
