/*
 * Holds the book's navigation state as a PureMVC proxy: the current chapter, the selected page and
 * the flags for the next turn display. Commands fetch it by NAME and call its navigation methods.
 * These update the state through BookManager lookups and then announce the change with a
 * notification for the views. While registered, it also relays team copy, spoils and damage
 * protocol replies into UI notifications, and OnRemove detaches the same listeners that OnRegister
 * attaches.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;
using Config;
using Access;
using System;

public class BookProxy : Proxy
{
    public static string NAME = "BookProxy";
    public const int CHAPTER_PAGE_COUNT = 12;

    /// <summary>
    /// The page selected for display. Depending on which navigation method set it, it holds a
    /// chapter group from BookManager.chapters or a single BookTurn.
    /// </summary>
    private Config.BookItem _page;
    public BookItem page { get { return _page; } }
    public int lastTurnId;
    public DotaType lastDotaType;
    public BattleChapterPanel.ArrowType lastArrowType;
    // 展现两次
    public bool isShowAgain = false;
    public bool isShowLast = false;

    private Config.BookChapter _currentChapter;
    public Config.BookChapter currentChapter
    {
        get
        {
            return _currentChapter;
        }
        set
        {
            if (value != _currentChapter)
            {
                _currentChapter = value;
            }
        }
    }
    /// <summary>
    /// Copy type of the latest PvE or turn jump, written by the commands rather than by this class.
    /// </summary>
    public DotaType type;
    public BookProxy()
        : base(NAME)
    {
    }
    public override void OnRegister()
    {
        // Starts on the first entry of BookManager.chapter, so that list must be non-empty at
        // registration.
        _currentChapter = BookManager.instance.chapter[0];
        // BookManager's UPDATE_CHAPTER event is re-sent as a notification of the same name.
        EventManager.instance.AddEventListener<Action>(BookManager.instance, "UPDATE_CHAPTER", _OnUpdateChapter);
        ProtocolManager.AddListener<PtAction<LockTeamCopyDown>>(30303, _OnLockTeamCopy);
        //战利品分配协议监听
        ProtocolManager.AddListener<PtAction<SpoilsData>>(30206, _GetWarehouseDataList);
        ProtocolManager.AddListener<PtAction>(30208, _ApplySpoil);
        ProtocolManager.AddListener<PtAction<SpoilApplyPlayerMsgDown[]>>(30207, _GetSpoilApplyPlayerMsgList);
        ProtocolManager.AddListener<PtAction<DamageRankingDataDown[]>>(21016, _GetDamageRankingData);
        ProtocolManager.AddListener<PtAction<TeamHighestDamageDataDown>>(21017, _GetHighestDamageData);
    }
    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener<Action>(BookManager.instance, "UPDATE_CHAPTER", _OnUpdateChapter);
        ProtocolManager.RemoveListener<PtAction<LockTeamCopyDown>>(30303, _OnLockTeamCopy);
        //战利品分配协议监听
        ProtocolManager.RemoveListener<PtAction<SpoilsData>>(30206, _GetWarehouseDataList);
        ProtocolManager.RemoveListener<PtAction>(30208, _ApplySpoil);
        ProtocolManager.RemoveListener<PtAction<SpoilApplyPlayerMsgDown[]>>(30207, _GetSpoilApplyPlayerMsgList);
        ProtocolManager.RemoveListener<PtAction<DamageRankingDataDown[]>>(21016, _GetDamageRankingData);
        ProtocolManager.RemoveListener<PtAction<TeamHighestDamageDataDown>>(21017, _GetHighestDamageData);
    }
    //分配战利品数据初始化
    void _GetWarehouseDataList(int errCode, NetProtocol.SpoilsData down)
    {
        // Replies are forwarded only with an OK code and a non-null body. The spoils data feeds
        // both the distribution panel and the application queue.
        if (errCode == (int)ErrorCodes.OK)
        {
            if (down != null)
            {
                this.SendNotification("UPDATE_SPOILSDISTRIBUTION_PANE", down);
                this.SendNotification("UPDATE_SPOIL_APPLICATIO_QUEUE_PANEL", down);
            }
            else
            {
                Log.Debug("战利品列表数据为空");
            }
        }
    }
    //战利品分配
    void _ApplySpoil(int errCode)
    {
        if (errCode == (int)ErrorCodes.OK)
        {

        }
    }
    //战利品申请列表数据初始化
    void _GetSpoilApplyPlayerMsgList(int errCode, NetProtocol.SpoilApplyPlayerMsgDown[] down)
    {
        if (errCode == (int)ErrorCodes.OK)
        {
            if (down != null)
            {
                this.SendNotification("UPDATE_SPOIL_APPLY_PLAYERS_MSG", down);
            }
            else
            {
                Log.Debug("战利品申请列表数据为空");
            }
        }
    }
    //获得团队副本的伤害排名
    void _GetDamageRankingData(int errCode, NetProtocol.DamageRankingDataDown[] down)
    {
        if (errCode == (int)ErrorCodes.OK)
        {
            if (down != null)
            {
                this.SendNotification("UPDATE_DAMAGE_RANKING_PANEL", down);

            }
            else
            {
                Log.Debug("团队副本伤害排名数据为空");
            }
        }
    }
    //获得团队副本的新纪录奖励
    void _GetHighestDamageData(int errCode, NetProtocol.TeamHighestDamageDataDown down)
    {
        if (errCode == (int)ErrorCodes.OK)
        {
            if (down != null)
            {
                this.SendNotification("UPDATE_HIGHEST_DAMAGE_RECORD_PANEL", down);
            }
            else
            {
                Log.Debug("章节的全服伤害排名数据为空");
            }
        }
    }
    void _OnUpdateActivityChapter(params object[] args)
    {
        SendNotification("BOOK_UPDATE");
    }
    /// <summary>
    /// A null chapter is ignored, leaving the current chapter unchanged and sending nothing.
    /// </summary>
    public void GoToPage(Config.BookChapter chapter, bool isShowNext)
    {
        if (chapter != null)
        {
            _currentChapter = chapter;
            if (isShowNext)
            {
                SendNotification("SHOW_NEXT_CHAPTER");
            }
            else
            {
                SendNotification("SHOW_PRE_CHAPTER");
            }
        }

    }

    public void GoToPage(Config.BookChapter chapter)
    {
        if (chapter != null)
        {
            _currentChapter = chapter;
            SendNotification("GOTO_APPOINT_CHAPTER", _currentChapter);
        }
    }
    public void PageNext()
    {
        // If BookManager returns null, GoToPage sends nothing and the current chapter stays as it
        // was.
        Config.BookChapter chapter = GetNextPage();
        GoToPage(chapter, true);
    }

    /// <summary>
    /// A lookup with a side effect: the returned chapter also becomes the current chapter.
    /// </summary>
    public Config.BookChapter GetCurrentChapter(DotaType type)
    {
        _currentChapter = BookManager.instance.GetCurrentChapter(type);
        return _currentChapter;
    }
    public Config.BookChapter GetNextPage()
    {
        return BookManager.instance.GetNextPage(_currentChapter);
    }
    public void PagePre()
    {
        Config.BookChapter chapter = GetPrePage();
        GoToPage(chapter, false);
    }

    public Config.BookChapter GetPrePage()
    {
        return BookManager.instance.GetPrePage(_currentChapter);
    }
    //进入关卡
    public void GotoCopy(DotaType type, bool gotoCurrentChapter = false)
    {
        if (gotoCurrentChapter)
        {
            SeriesData series = BookManager.instance.GetSeriesData(type);
            if (series != null)
            {
                // When opening at the player's progress, the group index is the number of turns
                // recorded in the series divided by 24 for Normal or 8 for Elite, clamped to the
                // groups of that type. For example, 50 Normal turns give 50 / 24 = 2, the third
                // Normal group. For other types that have series data, _page keeps its previous
                // value.
                int count = BookManager.instance.chapters.FindAll(c => c.type == type).Count;
                if (type == DotaType.Normal)
                    _page = BookManager.instance.chapters.FindAll(c => c.type == type)[Mathf.Clamp(series.turn_data.Count / (6 * 4), 0, count - 1)];
                else if (type == DotaType.Elite)
                    _page = BookManager.instance.chapters.FindAll(c => c.type == type)[Mathf.Clamp(series.turn_data.Count / (2 * 4), 0, count - 1)];
            }
            else
            {
                _page = BookManager.instance.chapters.Find(c => c.type == type);
            }
        }
        else
            _page = BookManager.instance.chapters.Find(c => c.type == type);

        SendNotification("SHOW_BATTLE_PANEL", type);
    }
    public void GotoCopy(DotaType type, BookChapter chapter)
    {
        // Selects the group of this type that contains the given chapter.
        _page = BookManager.instance.chapters.Find(item => item.chapters.Contains(chapter) == true && item.type == type);
        SendNotification("BOOK_UPDATE");
    }
    public void GotoChapterFirstTurn(Config.BookChapter chapter)
    {
        if (chapter != null && chapter.turns.Count > 0)
        {
            _page = chapter.turns[0];
        }
        // BOOK_UPDATE is sent even when the chapter is null or has no turns, leaving _page as it
        // was.
        SendNotification("BOOK_UPDATE");
    }
    public void GotoChapterCurrentTurn(Config.BookChapter chapter)
    {
        BookTurn turn = BookManager.instance.GetChapterCurrentTurn(chapter);
        if (turn != null)
        {
            _page = turn;
            SendNotification("BOOK_UPDATE");
        }
    }
    public void GotoTurn(int turnId, bool ifShowAgain = false, bool ifShowLast = false, BattlePanel.IsShowAgain isShowAgainCallback = null)
    {
        // The show-again and show-last flags are stored on the proxy for later reads. The turn id
        // and callback travel in the notification body as an object array.
        isShowAgain = ifShowAgain;
        isShowLast = ifShowLast;
        SendNotification("GOTO_TURN", new object[] { turnId, isShowAgainCallback });
    }

    public BookTurn GetBookTurn(int id)
    {
        // Also makes the turn's chapter the current chapter before returning the turn.
        _currentChapter = BookManager.instance.GetBookTurn(id).chapter;
        return BookManager.instance.GetBookTurn(id);
    }

    public void GotoTurn(BookTurn turn)
    {
        if (turn != null)
        {
            _page = turn;
            SendNotification("BOOK_UPDATE");
        }
    }
    public void SendToGetToday()
    {
        // Sends protocol 27004 with no body; this class registers no handler for it.
        ProtocolManager.Send(27004, null);
    }
    void _OnUpdateChapter()
    {
        SendNotification("UPDATE_CHAPTER");
    }

    void _OnLockTeamCopy(int errorCode, NetProtocol.LockTeamCopyDown down)
    {
        if (errorCode == (int)ErrorCodes.OK)
        {
            // A non-zero remaining time sets the stored team copy turn state to UNLOCK and opens
            // the formation screen for team slot 14, the slot EnterTeamCopyFightCmd reads heroes
            // from. Zero shows the team battle level panel instead.
            if (down.remaindSecond != 0)
            {
                BookChapter teamChapter = BookManager.instance.FindChapter(DotaType.TeamCopy, BookManager.instance.currentTeamChapterId);

                BookManager.instance.teamCopyTurnDataDown.state = (int)BookManager.TeamCopyTurnState.UNLOCK;
                BookTurn turn = teamChapter.turns.Find(it => it.id == BookManager.instance.currentTeamCopyTurnId);
                // Confirming sends the found turn with BOOK_ENTER_TEAM_COPY_FIGHT. Cancelling
                // requests the turn's data again with protocol 30302. The remaining seconds are
                // passed as otherInfo.
                ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation()
                {
                    type = 14,// 副本战斗阵法 
                    onConfirm = () =>
                    {
                        SendNotification("BOOK_ENTER_TEAM_COPY_FIGHT", turn);
                    },
                    onCancel = () =>
                    {
                        ProtocolManager.Send(30302, new GetTeamCopyTurnDataUp() { turnId = BookManager.instance.currentTeamCopyTurnId });
                    },
                    otherInfo = down.remaindSecond//增加锁定的剩余时间
                });
            }
            else
                this.SendNotification("SHOW_TEAM_BATTLE_LEVEL_PANEL");
        }
    }


}
