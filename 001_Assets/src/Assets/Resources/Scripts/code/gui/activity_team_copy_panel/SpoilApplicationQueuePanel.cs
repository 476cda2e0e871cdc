/*
 * Shows one spoil's details, the ranked players who applied for it, and an apply/cancel button.
 * UpdateSpoilMsgs fills the labels from a SpoilItemData and keeps that object in _spoilItemData,
 * which the apply handler later reads. UpdateSpoilMsgsBySpoilsData merges a newer summary into
 * that stored object, redraws it and sends message 30207 for the item. UpdatePlayersMsg turns an
 * array of applicant records into list rows. _Init starts a coroutine that refreshes the time
 * label every second until _Dispose stops it.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;

public class SpoilApplicationQueuePanel :Panel {

    public SpoilApplicationQueuePanel() {
        
        
    }

    /// <summary>
    /// Looked up lazily on first use, so the layout component must be on the same GameObject.
    /// </summary>
    private Layout_SpoilApplicationQueuePanel _mLayout;
    Layout_SpoilApplicationQueuePanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_SpoilApplicationQueuePanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Set only when UpdateSpoilMsgs gets non-null data; until then UpdateSpoilMsgsBySpoilsData
    /// does nothing.
    /// </summary>
    SpoilItemData _spoilItemData;
    List<SpoilApplyPlayerMsg> msgList = new List<SpoilApplyPlayerMsg>();

//field
    public UIButton btnClose { get { return _layout.CancelBtn; } }
    AsynPhalanx phalanx { get { return _layout.phalanx; } }
    UIScrollView _scrollView { get { return _layout.scrollView; } }
    GameObject reward { get { return _layout.reward; } }
    UILabel txtSpoilNum { get { return _layout.txtSpoilNum; } }
    UILabel txtTime { get { return _layout.txtTime; } }
    UILabel txtRankNum { get { return _layout.txtRankNum; } }
    UIButton btnApply { get { return _layout.btnApply; } }
    UILabel txtApply { get { return _layout.txtApply; } }
    GameObject greenMask { get { return _layout.greenMask; } }

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnApply).onClick += _OnClickApply;

        // The loop never ends by itself; StopAllCoroutines in _Dispose ends it.
        StartCoroutine(_CountDown());
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnApply).onClick -= _OnClickApply;
        
        StopAllCoroutines();
    }

    void _OnClickBtnClose(GameObject go) {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_SPOIL_APPLICATIO_QUEUE_PANEL");
    }

    void _OnClickApply(GameObject go) {
        Audio.PlayClickOk();
        // Three cases send the same message 30208 with this goodID. hasApplyID 0 sends at once;
        // another applied item asks to confirm switching; this item asks to confirm cancelling.
        if(_spoilItemData.hasApplyID == 0) {
            ProtocolManager.instance.SendMessage(30208,_spoilItemData.goodID);
        }
        else if(_spoilItemData.hasApplyID != _spoilItemData.goodID) {
            GoodsEntity curEntity = ItemManager.instance.GetGoodsEntity(_spoilItemData.goodID);
            GoodsEntity preEntity = ItemManager.instance.GetGoodsEntity(_spoilItemData.hasApplyID);
            var message = OTManager.Get("hint_apply_another",preEntity.goods_name,_spoilItemData.playerRank.ToString(),curEntity.goods_name);
            Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(message,()=> {
                ProtocolManager.instance.SendMessage(30208,_spoilItemData.goodID);
            },null);
        }
        else {
            GoodsEntity curEntity = ItemManager.instance.GetGoodsEntity(_spoilItemData.goodID);
            var message = OTManager.Get("hint_apply_cancel",curEntity.goods_name,_spoilItemData.playerRank.ToString());
            Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(message,()=> {
                ProtocolManager.instance.SendMessage(30208,_spoilItemData.goodID);
            },null);
        }
    }

    public void UpdateSpoilMsgs(SpoilItemData data) {
        if(data != null) {
            _spoilItemData = data;
            
            txtSpoilNum.text = OTManager.Get("gui_SD_leave",data.spoilNum.ToString());

            // Reduces to hasApplyID == 0 or hasApplyID != goodID. For example, hasApplyID 7 with
            // goodID 7 takes the else branch, which shows btnapply2 and the green mask.
            if (data.hasApplyID == 0 || (data.hasApplyID != 0 && data.hasApplyID != data.goodID)) {
                txtApply.text = OTManager.Get("gui_SD_btnapply1");
                greenMask.SetActive(false);
            }
            else {
                txtApply.text = OTManager.Get("gui_SD_btnapply2");
                greenMask.SetActive(true);
            }
            txtRankNum.text = OTManager.Get("gui_SD_detail2",data.playerRank.ToString());

            Pool.GetComponent<NewActivityRewardItem>(reward).UpdateContent(new GoodsSpec{ goodsId = data.goodID});  
        }
        // Runs even for null data, so the time label still refreshes.
        _UpdateAfferTime();
    }

    public void UpdateSpoilMsgsBySpoilsData(NetProtocol.SpoilsData spoilsData) {
        if(_spoilItemData != null) {
            _spoilItemData.hasApplyID = spoilsData.hasApplyID;
            _spoilItemData.playerRank = spoilsData.playerRank;
            // Only the matching entry's counts are copied. With no match the old counts stay, but
            // hasApplyID and playerRank are still replaced.
            for(int i = 0;i < spoilsData.spoilDatas.Length;i++) {
                if(_spoilItemData.goodID == spoilsData.spoilDatas[i].goodID) {
                    _spoilItemData.goodID = spoilsData.spoilDatas[i].goodID;
                    _spoilItemData.spoilNum = spoilsData.spoilDatas[i].spoilNum;
                    _spoilItemData.applyNum = spoilsData.spoilDatas[i].applyNum;
                    break;
                }
            }
            UpdateSpoilMsgs(_spoilItemData);

            // Asks for this item's applicant list; chapterId is sent as 0.
            NetProtocol.SpoilApplyPlayerMsgUp data = new NetProtocol.SpoilApplyPlayerMsgUp();
            data.goodId = _spoilItemData.goodID;
            data.chapterId = 0;
            ProtocolManager.instance.SendMessage(30207,data);
        }
    }

    public void UpdatePlayersMsg(NetProtocol.SpoilApplyPlayerMsgDown[] applyPlayersMsg) {
        // Rows are rebuilt from scratch, and each ranking is the 1-based array position, so index
        // 0 becomes rank 1.
        msgList.Clear();
        for (int i = 0;i < applyPlayersMsg.Length;i++) {
            SpoilApplyPlayerMsg data = new SpoilApplyPlayerMsg();
            data.down = applyPlayersMsg[i];
            data.ranking = i+1;
            msgList.Add(data);
        }
        phalanx.Build<SpoilApplyPlayersMsgItem,SpoilApplyPlayerMsg>(msgList.Count,1,msgList.ToArray());
        // Scrolls back to the top after each rebuild.
        _scrollView.ResetPosition();
    }


    IEnumerator _CountDown() {
        while(true) {
            yield return new WaitForSeconds(1f);
            _UpdateAfferTime();
        }
    }

    void _UpdateAfferTime() {
        int ot = TimeManager.instance.systemTime;
        // ot/60%60 is minute-of-hour if systemTime counts seconds. For example, 3725 gives 62%60 =
        // 2, so 58 is shown; the result stays in 1..60.
        int minute = 60-ot/60%60;
        txtTime.text = OTManager.Get("gui_MAP_allocation",minute.ToString());

    }
}
