/*
 * Team-copy version of BattleChapterPanel that draws a chapter's turn buttons from
 * BookManager.teamCopyChapterData. Without team data every turn is grey and disabled. With it,
 * turnInfo[0].turnId marks the current turn: earlier turns are white, the current one gets the
 * arrow and its progress, and later ones are grey and disabled. Clicking a passed turn opens the
 * level panel directly or requests turn data with message 30302. The content hides and shows as
 * the parent raises ShowBattleLevel and HideBattleLevel.
 */
using UnityEngine;
using System;
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TeamBattleChapterPanel : BattleChapterPanel {

    private Layout_TeamBattleChapterPanel _mLayout;
    Layout_TeamBattleChapterPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_TeamBattleChapterPanel>();
            }
            return _mLayout;
        }
    }
    
    // UI Element
    UILabel _txtTimesCount { get { return _layout.txtTimesCount; } }
    UILabel _txtExtRewardTime { get { return _layout.txtExtRewardTime; } }
    UIButton _btnRanking { get { return _layout.btnRanking; } }
    UIButton _btnSpoils { get { return _layout.btnSpoils; } }
    GameObject _goDetail { get { return _layout.detail; } }
    UILabel _txtFinish {get { return _layout.txtFinish; } }
    public GameObject goContent { get { return _layout.goContent; } }

    public BattlePanel BattlePanel;

    /// <summary>
    /// Kept so SetContentActive(true) can bring the arrow back after the content was hidden.
    /// </summary>
    bool _showArrow = false;

    protected override void _OnTurnClick(GameObject go) {
        // Clicks made while the parent scroll view is dragging are ignored.
        if (!_parent.scrollView.isDrag) {
            Audio.PlayClickOk();
            var teamCopyData = Array.Find(BookManager.instance.teamCopyChapterData, it=>it.chapterId == _bookChapter.chapter.tplID);
            if (teamCopyData != null) {
                var btnIndex = btnTurn.FindIndex( item => item.gameObject == go );
                if (!BookManager.instance.IsRelatedTurnPassed(_bookChapter.turns[btnIndex])) {
                    Hint.Show(OTManager.Get("pre_turn_not_passed"));
                }
                else {
                    BookManager.instance.currentTeamCopyTurnId = _bookChapter.turns[btnIndex].id;
                    // A turn before the current one opens the level panel with
                    // teamCopyTurnDataDown cleared. The current or a later turn first requests its
                    // data from the server.
                    if (_bookChapter.turns[btnIndex].turn.tplID < teamCopyData.turnInfo[0].turnId) {
                        BookManager.instance.teamCopyTurnDataDown = null;
                        Facade.Instance.SendNotification("SHOW_TEAM_BATTLE_LEVEL_PANEL");
                    }
                    else {
                        ProtocolManager.Send(30302, 
                            new NetProtocol.GetTeamCopyTurnDataUp(){turnId = BookManager.instance.currentTeamCopyTurnId});
                    }
                }
            }
        }
        // Runs on every click, whether or not the click was handled.
        _parent.scrollView.onDragFinished -= _OnDragFinish;
    }

    protected override void UpdateBattleChapterPanel(BattlePanel battlePanel, Config.BookChapter bookchapter, BattleChapterPanel.ArrowType arrowType, int turnId = 0) {
        var teamCopyData = Array.Find(BookManager.instance.teamCopyChapterData, it=>it.chapterId == bookchapter.chapter.tplID);
        
        if (teamCopyData == null) { // 未解锁，用原来方法
            // Check if the chapter is the first chapter of team copy
            // had to do so, old chapter data does not have preChapterId info
            if (bookchapter.chapter.tpl.preChapter == 0) {
                int index = BookManager.instance.chapter.FindAll(it => it.type == DotaType.TeamCopy).FindIndex(it => it.id == bookchapter.id);
                if (index == 0) {
                    _parent.ifShowArrow = false;
                }
            }
            // Locked turns pass progress -1 and stay disabled.
            for (int i = 0; i < bookchapter.turns.Count; ++i) {
                btnTurn[i].gameObject.SetActive(true);
                UIUtil.SetButtonSpriteName(btnTurn[i], bookchapter.turns[i].turn.icon);
                UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                btnTurn[i].isEnabled = false;
                Pool.GetComponent<ChapterTurnTeam>(btnTurn[i].gameObject).UpdateContent(bigWidth, bigHeight, -1);
            }
            SetContentActive(false);
            _SetTeamArrowActive(_showArrow);
            return;
        }
        
        // Shows the remaining count over a fixed 2, for example "1/2".
        _txtTimesCount.text = teamCopyData.remaindTimes + "/2";
        _ShowTime(teamCopyData.remaindSecond);
        bool chapterFinished = false;
        for (int i = 0; i < bookchapter.turns.Count; ++i) {
            // Enabled up front; the later-turn branch below disables it again.
            btnTurn[i].isEnabled = true; 
            AddButtonScall(btnTurn[i].gameObject);
            if (bookchapter.turns[i].turn.icon == string.Empty) { // 配置表没填，暂时不显示
                btnTurn[i].gameObject.SetActive(false);
                continue;
            }
            btnTurn[i].gameObject.SetActive(true);
            UIUtil.SetButtonSpriteName(btnTurn[i], bookchapter.turns[i].turn.icon);
            var turnProcess = -1;
            if (bookchapter.turns[i].turn.tplID == teamCopyData.turnInfo[0].turnId) {
                UIUtil.SetButtonColor(btnTurn[i], Color.white);
                // 章节所有turn都完成了
                if (i == bookchapter.turns.Count - 1 && teamCopyData.turnInfo[0].turnProces == 10000) {
                    chapterFinished = true;
                }
                else {
                    _showArrow = true;
                    _SetTeamArrow(btnTurn[i].transform);
                    turnProcess = teamCopyData.turnInfo[0].turnProces;
                }
            }
            else if (bookchapter.turns[i].turn.tplID < teamCopyData.turnInfo[0].turnId) {
                UIUtil.SetButtonColor(btnTurn[i], Color.white);
            }
            else {
                UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                btnTurn[i].isEnabled = false;
            }
            Pool.GetComponent<ChapterTurnTeam>(btnTurn[i].gameObject).UpdateContent(bigWidth, bigHeight, turnProcess);
        }
        _SetTeamArrowActive(_showArrow);
        // The parent's arrow is turned off because this panel places its own.
        _parent.ifShowArrow = false;
        _ChapterFinish(chapterFinished);

        // These are removed in _Dispose.
        _parent.ShowBattleLevel += _HideContent;
        _parent.HideBattleLevel += _ShowContent;
        
    }

    void _SetTeamArrowActive(bool active) {
        // The default enum value is treated like ARROW; every other type uses the finger.
        if (_arrowType == BattleChapterPanel.ArrowType.ARROW || _arrowType == default(BattleChapterPanel.ArrowType)) {
            goArrow.SetActive(active);
            goFinger.SetActive(false);
        }
        else {
            goFinger.SetActive(active);
            goArrow.SetActive(false);
        }
    }

    /// <summary>
    /// The finger sits at the button's centre, and the arrow sits bigHeight/2 higher.
    /// </summary>
    void _SetTeamArrow(Transform tr) {
        if (_arrowType == ArrowType.FINGER)
        {
            goFinger.transform.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, tr.localPosition.z);
        }
        else
        {
            goArrow.transform.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y + bigHeight/2, tr.localPosition.z);
        }
    }

    void _ChapterFinish(bool chapterFinished) {
        // A finished chapter swaps the detail for the finish text and greys every button, but it
        // does not disable them.
        _goDetail.gameObject.SetActive(!chapterFinished);
        _txtFinish.gameObject.SetActive(chapterFinished);
        if (chapterFinished) {
            for (int i = 0; i < btnTurn.Count; ++i) {
                UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
            }
        }
    }

    void _HideContent() {
        SetContentActive(false);
    }

    void _ShowContent() {
        SetContentActive(true);
    }

    /// <summary>
    /// The arrow is forced off while hidden and restored from _showArrow when shown. Each turn's
    /// slider follows the same flag.
    /// </summary>
    public void SetContentActive(bool active) {
        if (active) {
            _SetTeamArrowActive(_showArrow);
        }
        else {
            _SetTeamArrowActive(false);
        }
        goContent.gameObject.SetActive(active);
        for (int i = 0; i < btnTurn.Count; ++i) {
            Pool.GetComponent<ChapterTurnTeam>(btnTurn[i].gameObject).SetSliderActive(active);
        }
    }

    protected override void _Init() {
        // The base panel is set up before the two extra button handlers are attached.
        base._Init();
        Pool.GetComponent<UIEventListener>(_btnRanking).onClick += _OnClickBtnRanking;
        Pool.GetComponent<UIEventListener>(_btnSpoils).onClick += _OnClickBtnSpoils;
    }

    void _OnDragFinish() {
        // Clears the parent scroll view's drag-started flag once a drag ends.
        _parent.GetComponent<UIScrollView>().mDragStarted = false;
    }

    protected override void _Dispose() {
        _parent.ShowBattleLevel -= _HideContent;
        _parent.HideBattleLevel -= _ShowContent;
        Pool.GetComponent<UIEventListener>(_btnRanking).onClick -= _OnClickBtnRanking;
        Pool.GetComponent<UIEventListener>(_btnSpoils).onClick -= _OnClickBtnSpoils;
        // Own handlers are removed before the base class tears down.
        base._Dispose();
    }

    void _OnClickBtnRanking(GameObject go) {
        Facade.Instance.SendNotification("SHOW_DAMAGE_RANKING_PANEL");
    }

    void _OnClickBtnSpoils(GameObject go) {
        Facade.Instance.SendNotification("SHOW_SPOILSDISTRIBUTION_PANEL");
    }

    void _ShowTime(int seconds) {
        int[] timesec = TimeManager.instance.CalculateCountDown(seconds);
        // When the first two countdown fields are both 0, the within-one-hour text is used.
        // Otherwise both fields are formatted into the label.
        if(timesec[0] == 0 && timesec[1] == 0) {
            _txtExtRewardTime.text = OTManager.Get("time_format_whitin_one_hour");
        }
        else {
            _txtExtRewardTime.text = OTManager.Get("gui_battle_time",timesec[0].ToString(),timesec[1].ToString());
        }
    }
    
}
