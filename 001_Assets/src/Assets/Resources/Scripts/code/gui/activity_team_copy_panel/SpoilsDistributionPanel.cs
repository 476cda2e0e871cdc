/*
 * Lists every spoil that the current team chapter can drop. _Init sends request 30206 with no
 * body. UpdateScrollView passes a SpoilsData to GetSpoilsData, which merges it with BookManager's
 * drop list for the chapter, and then builds one SpoilItem row per entry. Row order follows the
 * drop list, not the order of the server data.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using Basic;
using Basic.Managers;

public class SpoilsDistributionPanel :Panel {

    public SpoilsDistributionPanel() {
        
        
    }

    private Layout_SpoilsDistributionPanel _mLayout;
    Layout_SpoilsDistributionPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_SpoilsDistributionPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Read from BookManager on every access, so it tracks the chapter current at merge time.
    /// </summary>
    int chapterId { get { return BookManager.instance.currentTeamChapterId; } }

//field
    public UIButton btnClose { get { return _layout.CancelBtn; } }
    AsynPhalanx phalanx { get { return _layout.phalanx; } }
    UIScrollView _scrollView { get { return _layout.scrollView; } }

    List<SpoilItemData> _spoilData =new List<SpoilItemData>();

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        ProtocolManager.instance.SendMessage(30206, null);
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
    }

    void _OnClickBtnClose(GameObject go) {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_SPOILSDISTRIBUTION_PANEL");
    }

    public void UpdateScrollView(NetProtocol.SpoilsData spoilsData) {
        
        GetSpoilsData(spoilsData);
        phalanx.Build<SpoilItem,SpoilItemData>(_spoilData.Count, 1, _spoilData.ToArray());
        _scrollView.ResetPosition();
    }

    public void GetSpoilsData(NetProtocol.SpoilsData spoilsData) {
        // Cleared first, so null input, a missing drop list or an unknown chapter leaves zero rows
        // to build.
        _spoilData.Clear();
        if(spoilsData != null) {
            List<TeamCopyDropMsg> goodIds = BookManager.instance.GetTeamCopyDropMsg();
            if(goodIds == null) {
                return;
            }
            // Only the first drop entry with this chapterId is used.
            TeamCopyDropMsg drop = goodIds.Find(it=>it.chapterId == chapterId);
            if(drop == null) {
                return;
            }
            // One row per drop goodId. Server entries absent from the drop list are ignored, and a
            // repeated drop id gives repeated rows.
            for(int i = 0;i < drop.goodIds.Length;i++) {
                SpoilItemData data = new SpoilItemData();
                bool isContain = false;
                for(int j = 0;j < spoilsData.spoilDatas.Length;j++) {
                    if(drop.goodIds[i] == spoilsData.spoilDatas[j].goodID) { 
                        data.hasApplyID = spoilsData.hasApplyID;
                        data.playerRank = spoilsData.playerRank;
                        data.goodID = spoilsData.spoilDatas[j].goodID;
                        data.spoilNum = spoilsData.spoilDatas[j].spoilNum;
                        data.applyNum = spoilsData.spoilDatas[j].applyNum;
                        _spoilData.Add(data);
                        isContain = true;
                        break;
                    }
                }
                // For example, with drop ids [101, 102] and server data for 101 only, row 102 gets
                // spoilNum 0 and applyNum 0. It still carries the player's hasApplyID and
                // playerRank.
                if(!isContain) {
                    data.hasApplyID = spoilsData.hasApplyID;
                    data.playerRank = spoilsData.playerRank;
                    data.goodID = drop.goodIds[i];
                    data.spoilNum = 0;
                    data.applyNum = 0;
                    _spoilData.Add(data);
                }
            }
        }
    }
}
