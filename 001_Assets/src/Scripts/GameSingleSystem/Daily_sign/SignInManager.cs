/*
 * Keeps its own copy of the daily sign-in data, apart from SignInProxy, and derives isOperate from
 * it. Init must run once to hook the template, update and player-data replies. Each reply
 * recomputes the flag once data is loaded, and template and update replies also raise
 * UPDATESIGNINSHOW.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using System;

public class SignInManager {
    public const string UPDATESIGNINSHOW = "UPDATESIGNINSHOW";
    static SignInManager _instance = new SignInManager();
    public static SignInManager instance{
        get{ 

            return _instance;
        }
    }
    public bool isOperate;
    Daily_sign_tplDown _dailySignData;
    public bool isClickUpdate;
    public void Init()
    {
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Daily_sign_tplDown>>(17002, _OnDailySignTplDown);
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Daily_sign_Update_Down>>(64018, _OnDailySignUpdateDown);

        //监听玩家数据（领取系统和vip）
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<UpdatePlayerDate_L>>(13018, _OnUpdatePlayerLongDate);
    }

    /// <summary>
    /// The flag depends on the player's VIP level, which player data can change; before any
    /// template reply there is nothing to check.
    /// </summary>
    void _OnUpdatePlayerLongDate(int errCode, UpdatePlayerDate_L down = null)
    {
        if (_dailySignData != null) {
            _UpdateMark ();
        }
    }

    void _OnDailySignTplDown(int errCode, Daily_sign_tplDown down = null)
    {
        if (errCode == 0) {
            _dailySignData = down;

            Array.Sort (_dailySignData.daily_sign_tpl_list, (Daily_sign_tpl_list a, Daily_sign_tpl_list b) => {
                return a.id.CompareTo (b.id);
            });
            // The panel opens only on a template reply that follows a click setting isClickUpdate,
            // and only while GetDataOnce.hadGetData_day_sign is still false.
            if(!GetDataOnce.hadGetData_day_sign && isClickUpdate){
                Facade.Instance.SendNotification("SHOW_SIGNIN_PANEL");
                GetDataOnce.hadGetData_day_sign = true;
                isClickUpdate = false;
            }
        }

        if (_dailySignData != null) {
            _UpdateMark ();
        }
        EventManager.instance.DispatchEvent(instance, UPDATESIGNINSHOW);
    }

    void _OnDailySignUpdateDown(int errCode, Daily_sign_Update_Down down = null)
    {
        if (errCode == 0)
        {
            _dailySignData.month = down.month;
            _dailySignData.today_get_reward_count = down.today_get_reward_count;
            _dailySignData.get_times = down.get_times;
        }

        _UpdateMark ();
        EventManager.instance.DispatchEvent(instance, UPDATESIGNINSHOW);
    }

    void _UpdateMark()
    {
        // No claims today gives true and two gives false; other counts leave the flag as it was.
        // With one claim, get_times minus one (not below zero) picks the entry to check: get_times
        // 3 checks the third entry by id. If its least_vip is 2 and the player is VIP 2 or higher
        // the flag is true; least_vip 0 gives false.
        int index = _dailySignData.get_times;
        //领取次数为0
        if (_dailySignData.today_get_reward_count == 0)
        {
            isOperate = true;
        }
        //领取次数为1
        else if (_dailySignData.today_get_reward_count == 1)
        {
            if (index > 0)
            {
                index--;
            }

            if (_dailySignData.daily_sign_tpl_list[index].least_vip > 0 && _dailySignData.daily_sign_tpl_list[index].least_vip <= PlayerManager.me.playerVipLevel)
            {
                isOperate = true;
            }
            else
            {
                isOperate = false;
            }
        }
        else if (_dailySignData.today_get_reward_count == 2)
        {
            isOperate = false;
        }
    }
}
