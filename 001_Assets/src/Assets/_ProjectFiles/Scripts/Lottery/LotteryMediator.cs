/*
 * Opens and closes the lottery screens in response to notifications. It keeps one field per
 * screen, and that field is either the open instance or null. Show cases open a screen only while
 * its field is null, so a repeated show does nothing. Hide cases recycle the screen into Pool and
 * clear the field. Purchases loop through here: BUY_LOTTERY_GOODS_AGAIN closes the result screen
 * and sends BUY_LOTTERY_GOODS again. LotteryProxy answers a successful buy with SHOW_LOTTERYGOODS,
 * which reopens that screen.
 */
using UnityEngine;
using System.Collections;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using System.Collections.Generic;
using Basic.Managers;

public class LotteryMediator : Mediator
{
    /// <summary>
    /// LotteryModule uses this key to remove the mediator.
    /// </summary>
    public static string Name = "LotteryMediator";

    private LotteryNewPanel _UI;
    private LotteryGoodsPanel _UILotteryGoods;
    private SoulBoxPanel _UISoulBox;
    private InterstellarLotteryPanel _UIInterstellarLottery;
    private LotteryHeroShow _lotteryHeroTips;
    private LotteryHotHeroPanel _lotteryHotHeroPanel;

    public LotteryMediator() : base(Name)
    {

    }

    /// <summary>
    /// Only names in this list reach HandleNotification, so a new case needs a matching entry here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(LotteryNotes.SHOW_LOTTERY);
        list.Add(LotteryNotes.HIDE_LOTTERY);
        list.Add(LotteryNotes.UPDATE_LOTTERY);
        list.Add(LotteryNotes.SHOW_GOLD_LOTTERY);
        list.Add(LotteryNotes.SHOW_LOTTERYGOODS);
        list.Add(LotteryNotes.HIDE_LOTTERYGOODS);
        list.Add(LotteryNotes.SHOW_SOULBOX);
        list.Add(LotteryNotes.HIDE_SOULBOX);
        list.Add(LotteryNotes.BUY_LOTTERY_GOODS_AGAIN);
        list.Add(LotteryNotes.CENTER_ON_CLICK_LOTTERY);
        list.Add(LotteryNotes.SHOW_INTERSTELLAR_LOTTERY);
        list.Add(LotteryNotes.HIDE_INTERSTELLAR_LOTTERY);
        list.Add(LotteryNotes.UPDATE_INTERSTELLAR_LOTTERY);
        list.Add(LotteryNotes.SHOW_LOTTERY_HERO_TIPS);
        list.Add(LotteryNotes.HIDE_LOTTERY_HERO_TIPS);
        list.Add(LotteryNotes.SHOW_LOTTERY_HOT_HERO);
        list.Add(LotteryNotes.HIDE_LOTTERY_HOT_HERO);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch(notification.Name)
        {
            case LotteryNotes.SHOW_LOTTERY:
                // If the lottery data has not been loaded yet, this sends request 23001, the same
                // request as LotteryProxy.GetLotteryData, instead of opening. The panel then opens
                // only on a later SHOW_LOTTERY.
                if (GetDataOnce.hadGetData_lottery)
                {
                    // lotteryTag is cleared after opening, so the panel opens again only once that
                    // tag is set true again.
                    if (null == _UI && PlayerManager.instance.lotteryTag)
                    {
                        _UI = Pool.GetUI<LotteryNewPanel>("GUI_LotteryNewPanel");
                        _UI.UpdateLottery();
                        PlayerManager.instance.lotteryTag = false;
                    }
                }
                else
                {
                    ProtocolManager.instance.SendMessage(23001, null);
                }
                break;
            case LotteryNotes.HIDE_LOTTERY:
                if (null != _UI)
                {
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                    // Closing also asks the task module to hide its target panel for the Box type.
                    SendNotification(TaskNotes.TASK_HIDE_TARGET_PANEL, GotoCmd.Type.Box);
                }
                break;
            case LotteryNotes.UPDATE_LOTTERY:
                if (null != _UI)
                {
                    _UI.UpdateLottery();
                }
                break;
            case LotteryNotes.SHOW_GOLD_LOTTERY:
                // This case and CENTER_ON_CLICK_LOTTERY have empty bodies, so these notifications
                // have no effect.
                if (null != _UI)
                {
                }
                break;
            case LotteryNotes.CENTER_ON_CLICK_LOTTERY:
                if (_UI != null)
                {
                }
                break;
            case LotteryNotes.SHOW_LOTTERYGOODS:
                {
                    if (null == _UILotteryGoods)
                    {
                        GameObject UIGo = Pool.GetUI("GUI_LotteryGoods_Panel");
                        _UILotteryGoods = UIGo.GetComponent<LotteryGoodsPanel>();
                    }
                }
                break;
            case LotteryNotes.HIDE_LOTTERYGOODS:
                {
                    if (null != _UILotteryGoods)
                    {
                        Pool.Recycle(_UILotteryGoods.gameObject);
                    }
                    // The field is cleared even when it was already null.
                    _UILotteryGoods = null;
                }
                break;
            case LotteryNotes.SHOW_SOULBOX:
                {
                    if (null == _UISoulBox)
                    {
                        GameObject UIGo = Pool.GetUI("GUI_SoulBox_Panel");
                        _UISoulBox = UIGo.GetComponent<SoulBoxPanel>();
                    }
                }
                break;
            case LotteryNotes.HIDE_SOULBOX:
                {
                    if (null != _UISoulBox)
                    {
                        Pool.Recycle(_UISoulBox.gameObject);
                    }
                    _UISoulBox = null;
                }
                break;
            case LotteryNotes.BUY_LOTTERY_GOODS_AGAIN:
                {
                    if (null != _UILotteryGoods)
                    {
                        Pool.Recycle(_UILotteryGoods.gameObject);
                    }
                    _UILotteryGoods = null;
                    // The body must be a boxed int goods id; it is passed on unchanged to
                    // BUY_LOTTERY_GOODS, which LotteryCmd handles.
                    int _goodsId = (int)notification.Body;
                    SendNotification(LotteryNotes.BUY_LOTTERY_GOODS, _goodsId);
                }
                break;
            case LotteryNotes.SHOW_INTERSTELLAR_LOTTERY:
                {
                    if (null == _UIInterstellarLottery)
                    {
                        _UIInterstellarLottery = Pool.GetUI<InterstellarLotteryPanel>("GUI_InterstellarShop");
                    }
                }
                break;
            case LotteryNotes.HIDE_INTERSTELLAR_LOTTERY:
                {
                    if (null != _UIInterstellarLottery)
                    {
                        Pool.Recycle(_UIInterstellarLottery.gameObject);
                        _UIInterstellarLottery = null;
                    }
                }
                break;
            case LotteryNotes.UPDATE_INTERSTELLAR_LOTTERY:
                {
                    if (null != _UIInterstellarLottery)
                    {
                        _UIInterstellarLottery.UpdateInterstellarLotteryPanel();
                    }
                }
                break;
            case LotteryNotes.SHOW_LOTTERY_HERO_TIPS:
                if (_lotteryHeroTips == null)
                {
                    // The body must be a LotteryShowHeroTipInfo. Because a show is ignored while a
                    // tip is open, a second request's position and hero id are not applied until
                    // HIDE_LOTTERY_HERO_TIPS runs.
                    NetProtocol.LotteryShowHeroTipInfo _data = notification.Body as NetProtocol.LotteryShowHeroTipInfo;
                    GameObject _UIGo = Pool.GetUI("GUI_Lottery_Hero_Show");
                    _lotteryHeroTips = Pool.GetComponent<LotteryHeroShow>(_UIGo);
                    _lotteryHeroTips.transform.localPosition = _data.pos;
                    _lotteryHeroTips.lotteryHeroShowId = _data.heroId;
                }
                break;
            case LotteryNotes.HIDE_LOTTERY_HERO_TIPS:
                if (_lotteryHeroTips != null)
                {
                    Pool.Recycle(_lotteryHeroTips.gameObject);
                    _lotteryHeroTips = null;
                }
                break;
            case LotteryNotes.SHOW_LOTTERY_HOT_HERO:
                if (_lotteryHotHeroPanel == null)
                {
                    GameObject _UIGo = Pool.GetUI("GUI_LotteryHeroPanel");
                    _lotteryHotHeroPanel = _UIGo.GetComponent<LotteryHotHeroPanel>();
                }
                break;
            case LotteryNotes.HIDE_LOTTERY_HOT_HERO:
                if (_lotteryHotHeroPanel != null)
                {
                    Pool.Recycle(_lotteryHotHeroPanel.gameObject);
                    _lotteryHotHeroPanel = null;
                }
                break;
            default:
                break;
        }
    }
}
