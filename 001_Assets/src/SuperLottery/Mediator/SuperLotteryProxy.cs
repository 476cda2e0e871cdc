/*
 * Runs the client side of the lottery: it sends requests by protocol id, stores what the server
 * replies and turns each reply into a notification for the mediator. Listeners are added in
 * OnRegister and removed in OnRemove, so replies are handled only while the proxy is registered. A
 * state reply chains into a follow-up request. The GOING and WAIT_DRAING states ask for info, and
 * that reply opens the main panel. The DRAWING and END states ask for the result, and that reply
 * opens the result panel. currentSelectHero is shared with the hero icons, which edit it, and it
 * is sent as the bet.
 */
using System.Linq;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using UnityEngine;

public class SuperLotteryProxy : Proxy
{
    /// <summary>
    /// Cap on currentSelectHero, enforced by SuperLotteryIcon when a hero is clicked.
    /// </summary>
    public const int MAX_SELECT_HERO_COUNT = 3;
    public static string NAME = "SuperLotteryProxy";

    public enum SuperLotteryState : byte
    {
        /// <summary>
        /// 等待开奖
        /// </summary>
        WAIT_STARTING = 1,
        /// <summary>
        ///  开奖中
        /// </summary>
        GOING = 2,
        /// <summary>
        /// 等待摇奖
        /// </summary>
        WAIT_DRAING = 4,
        /// <summary>
        ///  摇奖中
        /// </summary>
        DRAWING = 5,
        /// <summary>
        /// 结束
        /// </summary>
        END = 6,
    }

    /// <summary>
    /// 当前超级抽奖状态
    /// </summary>
    private byte _state;
    /// <summary>
    /// Null until the first info or bet reply; each of those replies replaces the whole array.
    /// </summary>
    private NetProtocol.My_bet_lists[] _mybetlists;
    private int _all_Bonus;
    /// <summary>
    /// Set from the server's open/close push, where a state of 1 gives true and any other value
    /// gives false.
    /// </summary>
    public bool isSuperLotteryOpen;

    /// <summary>
    /// Hero template IDs picked for the next bet, at most MAX_SELECT_HERO_COUNT; it is created in
    /// OnRegister, so it is null before registration.
    /// </summary>
    public List<int> currentSelectHero;

    public byte state
    {
        get
        {
            return _state;
        }
    }

    public NetProtocol.My_bet_lists[] mybetlists
    {
        get
        {
            return _mybetlists;
        }
    }

    public int all_Bonus
    {
        get
        {
            return _all_Bonus;
        }
    }

    /// <summary>
    /// Mirrors the server's canBuy byte, with 1 as true; the main panel enables its bet button and
    /// hides its mask from this.
    /// </summary>
    private bool _canBuy;

    public bool canBuy
    {
        get
        {
            return _canBuy;
        }
    }

    private NetProtocol.Get_superlottery_resultDown _superlottery_resultDown;

    public NetProtocol.Get_superlottery_resultDown superlottery_resultDown
    {
        get
        {
            return _superlottery_resultDown;
        }
    }

    public SuperLotteryProxy()
        : base(NAME)
    {

    }

    public override void OnRegister()
    {
        // Created before any listener is added, so the list exists before any reply can arrive.
        currentSelectHero = new List<int>();
        //获取超级抽奖详情
        ProtocolManager.AddListener<PtAction<Get_superlottery_infoDown>>((int)ProtocolConst.GET_SUPERLOTTERY_INFO, _OnSuperLotteryInfoDown);
        //获取封顶金额
        ProtocolManager.AddListener<PtAction<Get_superlottery_bonusDown>>((int)ProtocolConst.GET_SUPERLOTTERY_BOUNS, _OnSuperLotteryBounsDown);
        //投注
        ProtocolManager.AddListener<PtAction<Send_superlottery_betDown>>((int)ProtocolConst.GET_SUPERLOTTERY_BET, _OnSuperLotteryBetsDown);
        //开始，等待开奖；开奖中，摇奖结束通知
        ProtocolManager.AddListener<PtAction<Send_superlottery_stateDown>>((int)ProtocolConst.GET_SUPERLOTTERY_STATE, _OnSuperLotteryStateDown);
        //超级抽奖可以开关
        ProtocolManager.AddListener<PtAction<Send_superlottery_is_closeDown>>((int)ProtocolConst.GET_SUPERLOTTERY_IS_OPEN, _OnSuperLotteryIsCloseDown);
        //获取超级抽奖结果
        ProtocolManager.AddListener<PtAction<Get_superlottery_resultDown>>((int)ProtocolConst.GET_SUPERLOTTERY_RESULT, _OnSuperLotteryResultDown);
        //抽奖领取奖励
        ProtocolManager.AddListener<PtAction<Get_superlottery_rewardDown>>((int)ProtocolConst.GET_SUPERLOTTERY_REWARD, _OnSuperLotteryRewardDown);
    }

    public override void OnRemove()
    {
        // Only the stored result is cleared; the other stored values stay until new replies
        // overwrite them.
        _superlottery_resultDown = null;
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_infoDown>>((int)ProtocolConst.GET_SUPERLOTTERY_INFO, _OnSuperLotteryInfoDown);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_bonusDown>>((int)ProtocolConst.GET_SUPERLOTTERY_BOUNS, _OnSuperLotteryBounsDown);
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_betDown>>((int)ProtocolConst.GET_SUPERLOTTERY_BET, _OnSuperLotteryBetsDown);
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_stateDown>>((int)ProtocolConst.GET_SUPERLOTTERY_STATE, _OnSuperLotteryStateDown);
        ProtocolManager.RemoveListener<PtAction<Send_superlottery_is_closeDown>>((int)ProtocolConst.GET_SUPERLOTTERY_IS_OPEN, _OnSuperLotteryIsCloseDown);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_resultDown>>((int)ProtocolConst.GET_SUPERLOTTERY_RESULT, _OnSuperLotteryResultDown);
        ProtocolManager.RemoveListener<PtAction<Get_superlottery_rewardDown>>((int)ProtocolConst.GET_SUPERLOTTERY_REWARD, _OnSuperLotteryRewardDown);
    }

    #region Net Handler

    /// <summary>
    /// down is read only when errCode is 0; a nonzero code shows no hint and leaves the result
    /// panel's button as it is.
    /// </summary>
    private void _OnSuperLotteryRewardDown(int errCode, Get_superlottery_rewardDown down = null)
    {
        if (errCode == 0)
        {
            // A result of 0 picks the lose text, filled with the name of the goods looked up by
            // down.goodsId; any other value picks the win text.
            if (down.result == 0)
            {
                Hint.Show(OTManager.Get("super_lottery_get_reward_lose", ItemManager.instance.GetGoodsEntity(down.goodsId).goods_name));
            }
            else
            {
                Hint.Show(OTManager.Get("super_lottery_get_reward_win"));
            }
            Facade.SendNotification(SuperLotteryNotes.CHANGE_SUPERLOTTERY_GET_REWARD_BTN);
        }
    }

    private void _OnSuperLotteryResultDown(int errCode, Get_superlottery_resultDown down = null)
    {
        if (errCode == 0)
        {
            _superlottery_resultDown = down;
            Facade.SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_RESULT_PANEL);
        }
    }

    private void _OnSuperLotteryIsCloseDown(int errCode, Send_superlottery_is_closeDown down = null)
    {
        if (errCode == 0)
        {
            isSuperLotteryOpen = down.state == 1 ? true : false;
            // Unlike the other handlers, this goes through EventManager with
            // PlayerManager.instance as the sender, not through the facade.
            EventManager.Dispatch(PlayerManager.instance, SuperLotteryNotes.UPDATE_SUPER_LOTTERY_RED_POINT);
        }
    }


    private void _OnSuperLotteryStateDown(int errCode, Send_superlottery_stateDown down = null)
    {
        // This is the only handler that also checks down for null before reading it.
        if (errCode != 0 || down == null)
        {
            return;
        }
        Debug.Log(down.state);
        // Values outside these cases do nothing; for example, a state of 3 falls through the
        // switch with no action.
        switch (down.state)
        {
            case (byte)SuperLotteryState.WAIT_STARTING:
                Hint.Show(OTManager.Get("super_lottery_waiting_start"));
                break;
            case (byte)SuperLotteryState.DRAWING:
            case (byte)SuperLotteryState.END:
                // Both the drawing and the ended states lead to a result request, whose reply
                // stores the result and opens the result panel.
                GetSuperLotteryResult();
                break;
            case (byte)SuperLotteryState.WAIT_DRAING:
                // The waiting and ongoing states refresh the info, whose reply opens the main
                // panel.
                GetSuperLotteryInfo();
                break;
            case (byte)SuperLotteryState.GOING:
                GetSuperLotteryInfo();
                break;
        }
    }


    public void InitCurrentSelectHero()
    {
        // Replaces the list rather than clearing it, so any code still holding the old list
        // reference keeps the old entries.
        currentSelectHero = new List<int>();
    }

    private void _OnSuperLotteryBetsDown(int errCode, Send_superlottery_betDown down = null)
    {
        if (errCode == 0)
        {
            //清空添加的英雄列表
            InitCurrentSelectHero();
            // The reply's list replaces the stored one, and UpdateMyBetList redraws every row from
            // it.
            _mybetlists = down.my_bet_lists;
            _canBuy = down.canBuy == 1 ? true : false;
            Facade.SendNotification(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_BET_LIST);
        }
    }

    private void _OnSuperLotteryInfoDown(int errCode, Get_superlottery_infoDown down = null)
    {
        if (errCode == 0)
        {
            // The info reply refreshes the pool, the bets and canBuy together, then asks for the
            // main panel; if the panel is already open, the mediator keeps that instance and
            // nothing is redrawn.
            _all_Bonus = down.all_bonus;
            _mybetlists = down.my_bet_lists;
            _canBuy = down.canBuy == 1 ? true : false;
            Facade.SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_PANEL);
        }
    }

    private void _OnSuperLotteryBounsDown(int errCode, Get_superlottery_bonusDown down = null)
    {
        if (errCode == 0)
        {
            // Pool-only update: it changes all_Bonus and the diamond label and leaves the bets and
            // canBuy as they were.
            _all_Bonus = down.all_bonus;
            Facade.SendNotification(SuperLotteryNotes.UPDATE_SUPER_LOTTERY_DIAMOND);
        }
    }
    #endregion

    public void GetSuperLotteryState()
    {
        // Request-only methods like this send an id with no body; the answer comes back through
        // the matching handler above.
        ProtocolManager.Send((int)ProtocolConst.GET_SUPERLOTTERY_STATE, null);
    }

    public void GetSuperlotteryReward()
    {
        ProtocolManager.Send((int)ProtocolConst.GET_SUPERLOTTERY_REWARD, null);
    }

    public void GetSuperLotteryResult()
    {
        ProtocolManager.Send((int)ProtocolConst.GET_SUPERLOTTERY_RESULT, null);
    }
    /// <summary>
    /// 竞猜信息
    /// </summary>
    public void GetSuperLotteryInfo()
    {
        ProtocolManager.Send((int)ProtocolConst.GET_SUPERLOTTERY_INFO, null);
    }

    public void SendMySuperLotteryBets()
    {
        Send_superlottery_betUp sendData = new Send_superlottery_betUp();
        // Sends an array copy of the selection; the list is emptied only when the bet reply
        // succeeds, so a failed bet keeps the selection.
        sendData.current_bet_list = currentSelectHero.ToArray();
        ProtocolManager.Send((int)ProtocolConst.GET_SUPERLOTTERY_BET, sendData);
    }

    public void SendRecieveSuperLotteryBounds(byte isOpen)
    {
        Open_superlotteryUp sendData = new Open_superlotteryUp();
        sendData.isOpen = isOpen;
        // Sent with a numeric protocol id rather than a ProtocolConst value, and no reply listener
        // is registered for it; the panel calls this with OPEN in _Init and NOT_OPEN in _Dispose.
        ProtocolManager.Send(37004, sendData);
    }
}
