/*
 * Displays one defence record row in a scrolling list: who attacked, how long ago, the mine
 * involved, whether the defence was won, and the resources shown in the reward strip. Child
 * widgets are looked up and button handlers attached in Awake. The list then assigns a RecordItem
 * through the data property, whose setter repaints the row. The reward button raises a
 * notification carrying the record id, and the replay button sends a fight-data request for that
 * id. OnDestroy detaches the same handlers that Awake attached.
 */
using UnityEngine;
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
using NetProtocol;

public class DefRecordItem : MonoBehaviour, IAsynPhalanxItem<RecordItem> {

    private const int SECONDOFDAY = 86400;
    private const int SECONDOFHOUR = 3600;
    private const int SECONDOFMINUTE = 60;
    
    private UILabel _txtContent;
    private UILabel _txtPlayerName;
    private UISprite _imgWinOrLose;
    private UIButton _btnReward;
    private UIButton _btnReplay;
    private GameObject _rewardList;

    private UISprite _imgMainIcon;
    private UISprite _imgSubIcon;
    private UILabel _txtMainNum;
    private UILabel _txtSubNum;
    private UILabel _txtWinOrLose;

    private RecordItem _data;
    /// <summary>
    /// The row's hasGet value is compared against this constant. The reward button is shown only
    /// while the two differ.
    /// </summary>
    private int hasGet = 2;
    public RecordItem data {
        get {
            return _data;
        }
        // Each assignment repaints the row at once, so the widget references must already be
        // resolved. Awake does that before the list can set data.
        set {
            _data = value;
            UpdateDefRecordItem();
        }
    }
    void Awake () {
        _InitReference();
        _InitListener();
    }

    private void _InitReference() {
        _txtContent = UIUtil.GetChildByName<UILabel> (gameObject, "txtContent");
        _txtPlayerName = UIUtil.GetChildByName<UILabel>(gameObject, "txtPlayerName");
        _txtWinOrLose = UIUtil.GetChildByName<UILabel>(gameObject, "txtWinOrLose");

        _imgWinOrLose = UIUtil.GetChildByName<UISprite>(gameObject, "imgWinOrLose");
        _btnReward = UIUtil.GetChildByName<UIButton> (gameObject, "btnReward");
        _btnReplay = UIUtil.GetChildByName<UIButton> (gameObject, "btnReplay");
        // The four reward widgets below are searched under this node rather than the whole row, so
        // it must be resolved first.
        _rewardList = UIUtil.GetChildByName<Transform> (gameObject, "rewardlist").gameObject;
        _imgMainIcon = UIUtil.GetChildByName<UISprite> (_rewardList, "imgMainIcon");
        _imgSubIcon = UIUtil.GetChildByName<UISprite> (_rewardList, "imgSubIcon");
        _txtMainNum = UIUtil.GetChildByName<UILabel>(_rewardList, "txtMainNum");
        _txtSubNum = UIUtil.GetChildByName<UILabel> (_rewardList, "txtSubNum");
    }

    private void _InitListener() {
        Pool.GetComponent<UIEventListener>(_btnReward).onClick += _OnClickBtnReward;
        Pool.GetComponent<UIEventListener>(_btnReplay).onClick += _OnClickBtnReplay;
    }

    private void _OnClickBtnReward(GameObject go) {
        Facade.Instance.SendNotification ("SHOW_TREASUREDEFREWARD", _data.id);
    }

    private void _OnClickBtnReplay(GameObject go) {
        ProtocolManager.instance.SendMessage (39010, new NetProtocol.Request_fight_dataUp (){fight_data_id = _data.id});
    }

    private void UpdateDefRecordItem() {
        // A null record leaves whatever the row last showed on screen.
        if (_data != null) {
            _txtPlayerName.text = _data.playerName;
            MineTplItem mineItem = TPLManager.instance.GetMineById (_data.mineCfgId);
            // The reward strip is hidden when win equals 1 and shown for every other value.
            _rewardList.SetActive (_data.win != 1);
            _txtMainNum.text = _data.mainResNum.ToString ();
            _txtSubNum.text = _data.subResNum.ToString ();
            _btnReward.gameObject.SetActive (_data.hasGet != hasGet);
            if (mineItem.type == 1) {
                _imgMainIcon.spriteName = "New_JL_jingbi";
            } else {
                _imgMainIcon.spriteName = "New_JL_jingyan";
            }
        
            // The localized template gets the elapsed-time phrase from GetTimeStr and the mine's
            // localized name.
            _txtContent.text = OTManager.Get ("gui_treasure_recordtips", GetTimeStr ()
                , OTManager.Get (mineItem.name));
            if (_data.win == 1) {
                _imgWinOrLose.spriteName = "pt_shengli";
                _txtWinOrLose.text = OTManager.Get ("win");
            } else {
                _imgWinOrLose.spriteName = "pt_shibai";
                _txtWinOrLose.text = OTManager.Get ("lose");
            }
        }
    }

    /// <summary>
    /// Picks the largest whole unit of elapsed time since the fight. For example, 5400 s gives 90
    /// minutes, so it is not under a minute. 5400 / 3600 = 1, so it is not under an hour. 5400 /
    /// 86400 = 0, so the hours text is chosen with "1".
    /// </summary>
    private string GetTimeStr(){
        int time = (int)TimeManager.instance.GetTimeInterval(_data.fightTime);
        // A fight time later than now would give a negative interval. It is clamped to 0, which
        // falls into the under-a-minute text.
        time = time >= 0 ? time : 0;
        string timeStr = String.Empty;
        if (time / SECONDOFMINUTE <= 0) {
            timeStr = OTManager.Get("pvp_time1");
        } else if (time / SECONDOFHOUR <= 0) {
            timeStr = OTManager.Get("PVP_pvp_time2", (time / SECONDOFMINUTE).ToString());
        } else if (time / SECONDOFDAY <= 0) {
            timeStr = OTManager.Get("PVP_pvp_time3", (time / SECONDOFHOUR).ToString());
        } else {
            timeStr = OTManager.Get("PVP_pvp_time4", (time / SECONDOFDAY).ToString());
        }
        return timeStr;
    }

    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(_btnReward).onClick -= _OnClickBtnReward;
        Pool.GetComponent<UIEventListener>(_btnReplay).onClick -= _OnClickBtnReplay;
    }
}
