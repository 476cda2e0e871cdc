/*
 * Holds the daily sign-in state sent by the server and turns protocol replies into PureMVC
 * notifications. The request methods send a message with no payload, and the matching reply
 * arrives on a listener added in OnRegister, which stores the data and notifies views.
 * dailySignData must be set by a template reply (17002) before an update reply (64018) can patch
 * it.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using System;

public class SignInProxy : Proxy {
    public static string NAME = "SignInProxy";
    public Daily_sign_tplDown dailySignData;
    public Daily_sign_reward_tplDown daily_sign_reward_tplDown;

    public SignInProxy() : base(NAME) {

    }

    public override void OnRegister() {
        // Every listener added here is removed in OnRemove with the same id and handler, so the
        // pairs must be changed together.
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Daily_sign_tplDown>>(17002, _OnDailySignTplDown);
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Daily_sign_reward_tplDown>>(64014, _OnDailySignRewardDown);
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Daily_sign_Update_Down>>(64018, _OnDailySignUpdateDown);
    }

    public override void OnRemove() {
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<Daily_sign_tplDown>>(17002, _OnDailySignTplDown);
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<Daily_sign_reward_tplDown>>(64014, _OnDailySignRewardDown);
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<Daily_sign_Update_Down>>(64018, _OnDailySignUpdateDown);

    }
    void _OnDailySignUpdateDown(int errCode, Daily_sign_Update_Down down = null) {
        if (errCode == 0) {
            // A month change means the stored list is stale, so the whole template is requested
            // again; the fields below are still patched now, and the fresh list replaces them when
            // 17002 arrives.
            if (down.month != dailySignData.month) {
                GetDailySignTpl();
            }

            dailySignData.month = down.month;
            dailySignData.today_get_reward_count = down.today_get_reward_count;
            dailySignData.get_times = down.get_times;
            //更新
            SendNotification(SignInNote.UPDATE_SIGNIN_PANEL);
            SendNotification("UPDATE_SIGNINMONTH");
        }
    }
    void _OnDailySignTplDown(int errCode, Daily_sign_tplDown down = null) {


        if (errCode == 0) {
            dailySignData = down;

            // Sorting by id puts the array in id order, so position i holds the i-th entry by id.
            Array.Sort(dailySignData.daily_sign_tpl_list, (Daily_sign_tpl_list a, Daily_sign_tpl_list b) => {
                return a.id.CompareTo(b.id);
            });
            SendNotification(SignInNote.UPDATE_SIGNIN_PANEL);
            SendNotification("UPDATE_SIGNINMONTH");
        }
    }

    void _OnDailySignRewardDown(int errCode, Daily_sign_reward_tplDown down = null) {
        if (errCode == 0) {
            Log.Debug("获取每日奖励");
            daily_sign_reward_tplDown = down;
            SendNotification(SignInNote.SHOW_GET_SIGNIN_REWARD_PANEL);
        }
        else {
            Log.Debug("显示领取错误");
        }
    }

    public void GetDailySignTpl() {
        ProtocolManager.instance.SendMessage(17002, null);
    }
    public void GetDailySignReward() {
        Log.Debug("发送获取每日奖励");
        ProtocolManager.instance.SendMessage(64014, null);
    }

    public void UpdateDailySignData() {
        ProtocolManager.instance.SendMessage(64018, null);
    }
}
