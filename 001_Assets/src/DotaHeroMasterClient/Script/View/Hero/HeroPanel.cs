/*
 * Runs the hero list screen. One two-column grid shows summonable and owned heroes, then a
 * separator, then a second grid of unowned heroes, all filtered by row position (All, Front,
 * Middle or Back). Each filter button sets _filterType, rebuilds both grids through UpdateContent,
 * moves the outline highlight among four sprites and resets the scroll. _Init pushes the
 * Bar_Menu_DisableTask town UI state and adds the listeners; _Dispose pops that same state and
 * removes the same listeners. GetToturialHero picks one built hero item, preferring an owned hero
 * with an equipment slot it can act on.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class HeroPanel : Panel
{
    private Layout_HeroPanel _mLayout;							// UI相关层级
    /// <summary>
    /// This is the label child named "Separate"; _SetSeparate uses its height.
    /// </summary>
    private UILabel _txtSeparate;												        // 绘制UI用
    /// <summary>
    /// This controller holds the four filter sprites, and Outline marks the selected one.
    /// </summary>
    private MutualDepthController _layerManager;                                        // 英雄筛选管理
    private HeroProxy.FilterType _filterType;                                                 // 英雄筛选类型

    #region Layer UI Objects

    private Layout_HeroPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroPanel>();
            }
            return _mLayout;
        }
    }

    public AsynPhalanx getPhalanx
    {
        get { return _layout.getPhalanx; }
    }

    public AsynPhalanx getUnPhalanx
    {
        get { return _layout.getUnPhalanx; }
    }

    /// <summary>
    /// 关闭UI面板
    /// </summary>
    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    /// <summary>
    /// 处理友盟活动关闭Web代码
    /// </summary>
    public UIButton btnWebClose
    {
        get { return _layout.btnWebClose; }
    }

    /// <summary>
    /// 滚动视图
    /// </summary>
    public UIScrollView uiScrollView
    {
        get { return _layout.uiScrollView; }
    }

    /// <summary>
    /// 全体英雄选择
    /// </summary>
    public UIButton btnAll
    {
        get { return _layout.btnAll; }
    }

    /// <summary>
    /// 前排英雄筛选
    /// </summary>
    public UIButton btnFront
    {
        get { return _layout.btnFront; }
    }

    /// <summary>
    /// 中排英雄筛选
    /// </summary>
    public UIButton btnMiddle
    {
        get { return _layout.btnMiddle; }
    }

    /// <summary>
    /// 后排英雄筛选
    /// </summary>
    public UIButton btnBack
    {
        get { return _layout.btnBack; }
    }

    /// <summary>
    /// 全体英雄按钮
    /// </summary>
    public UISprite imgAll
    {
        get { return _layout.imgAll; }
    }

    /// <summary>
    /// 前排英雄按钮
    /// </summary>
    public UISprite imgFront
    {
        get { return _layout.imgFront; }
    }

    /// <summary>
    /// 中排英雄按钮
    /// </summary>
    public UISprite imgMiddle
    {
        get { return _layout.imgMiddle; }
    }

    /// <summary>
    /// 后排英雄按钮
    /// </summary>
    public UISprite imgBack
    {
        get { return _layout.imgBack; }
    }

    /// <summary>
    /// 分隔符背景
    /// </summary>
    public UISprite imgSeparate
    {
        get { return _layout.imgSeparate; }
    }

    public GameObject objSeparate
    {
        get { return _layout.objSeparate; }
    }

    /// <summary>
    /// 轮廓偏移值
    /// </summary>
    public int offset
    {
        get { return _layout.offset; }
    }

    /// <summary>
    /// 进入轮廓颜色
    /// </summary>
    public Color hoverColor
    {
        get { return _layout.hoverColor; }
    }

    /// <summary>
    /// 轮廓图片名字
    /// </summary>
    public string outlineSprite
    {
        get { return _layout.outlineSprite; }
    }

    /// <summary>
    /// 轮廓宽度偏移
    /// </summary>
    public int outlineOffsetWidth
    {
        get { return _layout.outlineOffsetWidth; }
    }

    #endregion

    #region Model

    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    #endregion

    protected override void _Init()
    {
        // Every opening starts with the All filter, matching the outline placed on imgAll below.
        _filterType = HeroProxy.FilterType.All;

        _txtSeparate = UIUtil.GetChildByName<UILabel>(gameObject, "Separate");
        _txtSeparate.gameObject.GetComponent<JZLocalize>().reLocaltion = true;

        // This call must come before the Outline call below, because it creates _layerManager.
        _InitLayerManager();

        // 添加事件监听
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(this.btnAll).onClick += OnClickBtnAll;
        Pool.GetComponent<UIEventListener>(this.btnFront).onClick += onClickBtnFront;
        Pool.GetComponent<UIEventListener>(this.btnMiddle).onClick += onClickBtnMiddle;
        Pool.GetComponent<UIEventListener>(this.btnBack).onClick += onClickBtnBack;

        _layerManager.Outline(this.imgAll, this.offset, true);

        // 压入状态
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);

        // The web close button may be absent, and it is hidden only when present.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }

        btnClose.gameObject.SetActive(true);

        // The scroll is reset before UpdateContent fills both grids.
        uiScrollView.ResetPosition();

        UpdateContent();
    }

    protected override void _Dispose()
    {
        // The depth controller is reset when the panel is disposed.
        _layerManager.Reset();

        // 移除事件监听
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(this.btnAll).onClick -= OnClickBtnAll;
        Pool.GetComponent<UIEventListener>(this.btnFront).onClick -= onClickBtnFront;
        Pool.GetComponent<UIEventListener>(this.btnMiddle).onClick -= onClickBtnMiddle;
        Pool.GetComponent<UIEventListener>(this.btnBack).onClick -= onClickBtnBack;

        // 压出状态
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

    private void _InitLayerManager()
    {
        _layerManager = new MutualDepthController();
        _layerManager.Add(this.imgAll, this.outlineSprite, this.outlineOffsetWidth);
        _layerManager.Add(this.imgFront, this.outlineSprite, this.outlineOffsetWidth);
        _layerManager.Add(this.imgMiddle, this.outlineSprite, this.outlineOffsetWidth);
        _layerManager.Add(this.imgBack, this.outlineSprite, this.outlineOffsetWidth);
    }

    public void OnClickBtnClose()
    {
        OnClickBtnClose(gameObject);
    }

    private void OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Audio.PlayClickClose();

        // The town's right bar is shown again only when allPanels is empty.
        if (allPanels.Count <= 0)
        {
            Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
        }

        // 通知七日活动隐藏目标面板
        Facade.Instance.SendNotification("SEVEN_HIDE_TARGET_PANEL", SevenGotoCmd.Type.Hero);
    }

    /// <summary>
    /// Each filter handler follows the same order: set the filter, rebuild, outline the matching
    /// sprite, reset the scroll, then play the click sound.
    /// </summary>
    private void OnClickBtnAll(GameObject go)
    {
        _filterType = HeroProxy.FilterType.All;

        UpdateContent();
        _layerManager.Outline(this.imgAll, this.offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    private void onClickBtnFront(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Front;

        UpdateContent();
        _layerManager.Outline(this.imgFront, this.offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    private void onClickBtnMiddle(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Middle;

        UpdateContent();
        _layerManager.Outline(this.imgMiddle, this.offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    private void onClickBtnBack(GameObject go)
    {
        _filterType = HeroProxy.FilterType.Back;

        UpdateContent();
        _layerManager.Outline(this.imgBack, this.offset, true);
		uiScrollView.ResetPosition();
        Audio.PlayClickOk();
    }

    /// <summary>
    /// 刷新英雄列表
    /// </summary>
    public void UpdateContent()
    {
        _ShowOwnHeroes();
        // This call must run after _ShowOwnHeroes, because it reads the separator position that
        // method sets.
        _SetSeparate();
        _ShowNotOwnHeroes();
    }

    /// <summary>
    /// 展示已拥有英雄
    /// </summary>
    private void _ShowOwnHeroes()
    {
        // Summonable heroes come first and owned heroes are appended, so summonable ones head the
        // grid.
        List<HeroData> canCallData = proxy.GetFilterCanCallHeroes(_filterType);
        List<HeroData> data = proxy.GetFilterHeroes(_filterType);
        canCallData.AddRange(data);

        // The row count is the hero count divided by 2, rounded up: 5 heroes give 3 rows, 4 give 2
        // and 0 give 0.
        int lineAmount = canCallData.Count % 2 == 0
                            ? canCallData.Count / 2
                            : canCallData.Count / 2 + 1;

        getPhalanx.Build<GetHeroItem, HeroData>(lineAmount, 2, canCallData.ToArray());

        // The separator sits one spacing step below each row. For example, grid y 0 with 3 rows of
        // spacing 150 puts it at -450.
        objSeparate.transform.localPosition = new UnityEngine.Vector3(0, getPhalanx.transform.localPosition.y - lineAmount * getPhalanx.spacing.y, 0);
    }

    /// <summary>
    /// The method returns the first owned item that can equip a slot or has a reachable dungeon for
    /// a missing material. Failing that, it returns the last item with tplID 10011, owned or not,
    /// and otherwise null. Items without a GetHeroItem are skipped.
    /// </summary>
    public GameObject GetToturialHero()
    {
        int candinate = -1;

        for (int i = 0; i < getPhalanx.items.Count; i++)
        {
            GetHeroItem item = getPhalanx.items[i].GetComponent<GetHeroItem>();
            if (item == null)
                continue;

            if (item.hasGotton)
            {
                if (_GetCanEquip(item.data) || _GetEquipDecide(item.data))
                    return getPhalanx.items[i];
            }

            if (item.data.tplID == 10011)
            {
                candinate = i;
            }
        }

        return candinate >= 0 ? getPhalanx.items[candinate] : null;
    }

    /// <summary>
    /// The six slots 0 to 5 are checked; a slot counts when it is not enabled, the equipment is
    /// held, and forging level and grade are both enough.
    /// </summary>
    private bool _GetCanEquip(HeroData data)
    {
        for (int i = 0; i < 6; i++)
        {
            if (!data.equips[i].dynamicData.isEnabled 
                && ItemManager.instance.IfHasEquipment(data.tplID, i)
                && ItemManager.instance.IsForgingLevelEnough(data.tplID, i)
                && ItemManager.instance.IsForgingGradeEnough(data.tplID, i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Slots that are not enabled and lack both the equipment and forging materials are checked
    /// against each dungeon that drops the goods. The result is true if any dungeon is open: the
    /// previous chapter and previous turn are passed and the player level meets the chapter limit.
    /// Elite turns also need the related normal chapter passed.
    /// </summary>
    private bool _GetEquipDecide(HeroData data)
    {
        for (int i = 0; i < 6; i++)
        {
            if (!data.equips[i].dynamicData.isEnabled && !ItemManager.instance.IfHasEquipment(data.tplID, i) && !ItemManager.instance.IsForgingMaterialsEnough(data.tplID, i))
            {
                List<int> dungeons = new List<int>(ItemManager.instance.GetGoodsEntity(ItemManager.instance.GetEquipmentGoodsId(data.tplID, i)).dungeon);

                foreach(int i_dungeon in dungeons)
                {
                    Config.BookTurn turn = BookManager.instance.GetBookTurn(i_dungeon);

                    if(turn.type == DotaType.Elite)
                    {
                        if (BookManager.instance.IsPreChapterPassed(turn.chapter) && BookManager.instance.IsPreTurnPassed(turn) && BookManager.instance.IsRelatedNormalChapterPassed(turn.chapter) && PlayerManager.me.playerLevel >= turn.chapter.chapter.levelLimit)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if(BookManager.instance.IsPreChapterPassed(turn.chapter) && BookManager.instance.IsPreTurnPassed(turn) && PlayerManager.me.playerLevel >= turn.chapter.chapter.levelLimit)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 展示未拥有英雄
    /// </summary>
    private void _ShowNotOwnHeroes()
    {
        List<HeroData> data = proxy.GetFilterNotOwnHeroes(_filterType);

        // The unowned grid uses the same rounded-up row count as the owned grid.
        int lineAmount = data.Count % 2 == 0
                            ? data.Count / 2
                            : data.Count / 2 + 1;

        getUnPhalanx.Build<UnHeroItem, HeroData>(lineAmount, 2, data.ToArray());
    }

    /// <summary>
    /// 设置分隔栏动态位置
    /// </summary>
    private void _SetSeparate()
    {
        // The unowned grid goes below the separator by half the label height plus half a row
        // spacing. For example, separator -450, label height 40 and spacing 150 give -450 - 20 -
        // 75 = -545.
        getUnPhalanx.transform.localPosition = new UnityEngine.Vector3(getUnPhalanx.transform.localPosition.x, objSeparate.transform.localPosition.y - _txtSeparate.height / 2 - getUnPhalanx.spacing.y / 2, 0);
    }
}
