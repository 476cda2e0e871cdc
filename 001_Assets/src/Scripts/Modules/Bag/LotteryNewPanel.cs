/*
 * Builds the lottery panel's columns. It gathers the lottery templates, swaps each one for the
 * manager's entry with the same id, and lays out two PhalanxBox containers (titles and
 * backgrounds, then item cards) with the same start point and spacing. The column count comes from
 * the LotteryDataType names: the last name is dropped unless the player's VIP level reaches the
 * soul box threshold, and each case uses its own spacing rate. _Init finds the child controls,
 * hooks the close button, requests lottery data and pushes a town UI state; _Dispose pops that
 * state and unhooks the button.
 */
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;
using System;

public class LotteryNewPanel : Panel
{
    UIButton _btnClose;
    PhalanxBox _phaBox;
    PhalanxBox _phaBoxTitleAndBg;
    float m_fItemSpacing;
    float m_fOffsetScale;
    Vector3 m_vec3Offset = Vector3.zero;
    // 起始点坐标
    Vector2 _initPosition = new Vector2(0,74f);
    // 偏移量
    Vector2 _offset = new Vector2(287, 0);

    // 闲置的偏移系数
    float _idleOffsetRate = 1.5f;
    // 魂匣的偏移系数
    float _soulOffsetRate = 1.10f;

    public void UpdateLottery()
    {
        // Keeps only templates whose superType is Lottery.
        var goods = Array.FindAll<LotteryGoodsTplItem>(TPLManager.instance.lotteryGoodsTplItems,p => p.superType == (int)LotteryItemType.Lottery);
        for(int i = 0; i < goods.Length; i ++)
        {
            // Replaces each template, in place, with the manager's entry for its id, so the type
            // filter below works on those entries.
            goods[i] = LotteryGoodsManager.Instance.GetLotteryGoodsById((LotteryId)goods[i].id);
        }
        int count = 0;
        string[] dataTypeNames = Enum.GetNames(typeof(LotteryDataType));
        if(PlayerManager.me.playerVipLevel >= PlayerManager.instance.showSoulBoxVipLevel)
        {
            count = dataTypeNames.Length;
            // Moves the first column half of (count - 1) spacings left of x = 0. Example: count 3,
            // offset 287, rate 1.10 gives -(2 / 2.0) * 287 * 1.10 = -315.7 with spacing 315.7. The
            // 2.0f keeps half steps for even counts.
            _initPosition = new Vector2(- (count - 1) / 2.0f * _offset.x * _soulOffsetRate,_initPosition.y);
            _phaBox.m_InitPosition = _initPosition;
            _phaBox.m_Spacing = _offset * _soulOffsetRate;
        }
        else
        {
            // Leaves out the last declared LotteryDataType name, so that column is not built below
            // the VIP threshold.
            count = dataTypeNames.Length - 1;
            // Example: count 2 at rate 1.5 gives -(1 / 2.0) * 287 * 1.5 = -215.25 with spacing
            // 430.5.
            _initPosition = new Vector2(- (count - 1) / 2.0f * _offset.x * _idleOffsetRate,_initPosition.y);
            _phaBox.m_InitPosition = _initPosition;
            _phaBox.m_Spacing = _offset * _idleOffsetRate;
        }
        // The title container copies the card container's layout before either Reset, so each
        // background lines up with its card.
        _phaBoxTitleAndBg.m_InitPosition = _phaBox.m_InitPosition;
        _phaBoxTitleAndBg.m_Spacing = _phaBox.m_Spacing;
        // Both containers are reset with the same arguments, so items[i] in each belongs to the
        // same column i.
        _phaBoxTitleAndBg.Reset(1,count,count);
        _phaBox.Reset(1,count,count);
        for(int i = 0; i < count; i ++)
        {
            var itemTitle = Pool.GetComponent<LotteryNewItemTitleAndBg>(_phaBoxTitleAndBg.items[i]);
            var item = Pool.GetComponent<LotteryNewItem>(_phaBox.items[i]);
            // Column i maps to the i-th declared enum name, parsed back into its value.
            LotteryDataType dataType = (LotteryDataType)Enum.Parse(typeof(LotteryDataType),dataTypeNames[i]);
            // The title and the card of a column get the same subset of goods, chosen by matching
            // type.
            var itemGoods = Array.FindAll<LotteryGoodsTplItem>(goods,it => it.type == (int)dataType);
            itemTitle.UpdateContent(itemGoods);
            item.UpdateItemData(itemGoods);
        }
    }
    /// <summary>
    /// Returns the first card whose current goods type equals the cost type's integer value, or
    /// null if no card matches.
    /// </summary>
    public LotteryNewItem GetLotteryItemByType(CostType cType)
    {
        foreach(var item in _phaBox.items)
        {
            var obj = item.GetComponent<LotteryNewItem>();
            if(obj.lotteryGoods != null && obj.lotteryGoods.type == (int)cType)
                return obj;
        }
        return null;
    }
    protected override void _Init()
    {
        // 这个面板不能显示右侧的适应挂机的功能开关
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        // Lookups run only while the references are null, so a panel that is initialised again
        // keeps the controls it already found.
        if(null == _btnClose)
        {
            _btnClose = UIUtil.GetChildByName<UIButton>(this.gameObject , "btnClose");
        }
        if(null == _phaBox)
        {
            _phaBox = UIUtil.GetChildByName<PhalanxBox>(this.gameObject,"Container");
        }
        if(null == _phaBoxTitleAndBg)
        {
            _phaBoxTitleAndBg = UIUtil.GetChildByName<PhalanxBox>(this.gameObject,"ContainerTitleAndBg");
        }

        // This is added on every _Init and removed in _Dispose, so the two must stay paired to
        // avoid double close handling.
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;

        Facade.Instance.SendNotification(LotteryNotes.GET_LOTTERY_DATA);
        // This push is matched by the POP of the same state in _Dispose.
        Facade.Instance.SendNotification(TownNotes.PUSH_TOWNUI_STATE,TownUIBase.State.Bar_Menu_DisableTask);
    }
    /// <summary>
    /// Plays the close sound, hides the lottery and sends the seven-day hide notification with the
    /// Box type.
    /// </summary>
    void _OnClickClose(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification(LotteryNotes.HIDE_LOTTERY);
        Facade.Instance.SendNotification(SevenDayActivityNotes.SEVEN_HIDE_TARGET_PANEL,SevenGotoCmd.Type.Box);
    }
    protected override void _Dispose()
    {
        Facade.Instance.SendNotification(TownNotes.POP_TOWNUI_STATE,TownUIBase.State.Bar_Menu_DisableTask);
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
    }
}
