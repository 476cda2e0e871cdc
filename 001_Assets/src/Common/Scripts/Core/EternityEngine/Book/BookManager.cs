/*
 * Holds the catalog of campaign chapters and their turns (stages), built from the ChapterTpl,
 * TurnTpl and TurnEnemyTpl templates, together with the player's progress received from the
 * server, and answers the UI's questions about what is passed, current or open to fight. Init, or
 * InitWhenSimulator when offline, resets every collection and calls _InitTpl, which groups
 * chapters by type into TurnChapters and mirrors them as Config.BookChapters, BookChapter and
 * BookTurn objects. Init also registers protocol handlers that fill _seriesData, _activity, the
 * day and number values and the team-copy data, then dispatch events or PureMVC notifications.
 * Query methods match turn ids against SeriesData.turn_data, where star > 0 counts as passed, so
 * most of them report false or the first chapter until the server data arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;

/// <summary>
/// Singleton reached through BookManager.instance. Its state is shared by every screen that calls
/// it, and Clear removes the handlers that Init registered.
/// </summary>
public class BookManager : IManager
{
    // GetTeamCopyTurnDataDown.state: 1 free to fight (BattlePanel), 2 ready, 3 fighting
    public enum TeamCopyTurnState : byte { UNLOCK = 1 }
    /// <summary>
    /// Event name dispatched on this instance after any change to chapter progress, from both
    /// _OnUpdateChapterComplete and _OnGetChaptersComplete.
    /// </summary>
    public const string UPDATE_CHAPTER = "UPDATE_CHAPTER";
    /// <summary>
    /// Icon names for activity levels. Init and InitWhenSimulator map them to ActivityType values
    /// in _activityLevelNameDic.
    /// </summary>
    public const string RAGNAROK_ICON = "gods dusk";
    public const string CURSE_ICON = "cursed town";
    public const string CAVERNS_ICON = "caverns of time";
    public const string GALAXYROAD_ICON = "the milky way";
    public const string VALKYRIE_ICON = "girls fighting";
    // 所有章节列表
    private List<Config.BookChapters> _chapters;
    // 章列表
    private List<Config.BookChapter> _chapter;
    // 话列表
    private List<Config.BookTurn> _turns;
    // 活动列表
    private List<TurnChapters> _all_chapters;
    public int ActiveCopyDifficulty;//玩家当前选择的活动副本难度
    public int currentCopyID;//玩家当前选择的活动副本id
    /// <summary>
    /// Day value from protocol 27004, cast to Week to sort the Activity chapters. It stays 0 until
    /// the server answers.
    /// </summary>
    private int _today;
    /// <summary>
    /// Written only by GetCurrentMaxChapterID, as a cache of its last result.
    /// </summary>
    private int currentMaxChapterId;
    /// <summary>
    /// 当前活动副本剩余的可扫可战斗次数
    /// </summary>
    public int CanRepeatNum = 0;

    /// <summary>
    /// Maps each activity type to one of the icon constants above. Rebuilt on every Init.
    /// </summary>
    private Dictionary<ActivityType, string> _activityLevelNameDic;

    // template
    private ChapterTplItem[] _chapterItems;
    private TurnTplItem[] _turnItems;
    /// <summary>
    /// Searched linearly by GetTurnEnemy; results are cached in _turnEnemyDic.
    /// </summary>
    private TurnEnemyTplItem[] _turnEnemyItems;

    //结局章节时要判断上一个精英关卡是否已经通关 
    public int IsPassEliteId = 0;
    /// <summary>
    /// Set by _OnUpdateChapterComplete the first time a turn record appears for type 1.
    /// </summary>
    public int IsPassNormalId = 0;

    /// <summary>
    /// Number from protocol 27006, used as a Week value to order the Prediction chapters.
    /// </summary>
    private int _number;
    /// <summary>
    /// 点击活动按钮
    /// </summary>
    public bool isClickActivity = false;
    /// <summary>
    /// 组队副本
    /// 当前回数
    /// </summary>
    public int currentTeamCopyTurnId;
    /// <summary>
    /// 组队副本
    /// 页签选择副本 如果合适  获取数据后就打开副本关卡选择
    /// 否则  不打开主界面
    /// </summary>
    public bool showPanelAfterGetData = false;
    /// <summary>
    /// 组队副本
    /// 显示掉落信息 数据
    /// </summary>
    private NetProtocol.GetTeamCopyTurnDataDown _teamCopyTurnDataDown;

    /// <summary>
    /// The static initializer below builds the one instance while _instance is still null. Any
    /// later `new BookManager()` throws.
    /// </summary>
    public BookManager()
    {
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get BattleMapManager.");
        }
    }

    private static BookManager _instance = new BookManager();
    // 活动数据
    private List<ActivityData> _activity = new List<ActivityData>();
    /// <summary>
    /// 章节系列列表
    /// </summary>
    private List<SeriesData> _seriesData = new List<SeriesData>();
    /// <summary>
    /// 精英突破所需钻石
    /// </summary>
    private Dictionary<int, int> _eliteBreakDic = new Dictionary<int, int>();
    /// <summary>
    /// 战斗敌人
    /// key:turn_hero_id(副本战斗时对应的（boss）兵团兵种ID)
    /// </summary>
    private Dictionary<int, TurnEnemyTplItem> _turnEnemyDic = new Dictionary<int, TurnEnemyTplItem>();

    /// <summary>
    /// Parsed drop lists keyed by enemy id, filled on demand by GetTurnEnemyDropItem so each
    /// drop_item string is split only once.
    /// </summary>
    private Dictionary<int, List<TurnEnemyDropItem>> _turnEnemyDropItemDic = new Dictionary<int, List<TurnEnemyDropItem>>();
    /// <summary>
    /// 普通章列表
    /// </summary>
    private List<Config.BookChapter> _normalChapters = new List<Config.BookChapter>();
    /// <summary>
    /// 精英章列表
    /// </summary>
    private List<Config.BookChapter> _eliteChapters = new List<Config.BookChapter>();

    /// <summary>
    /// 组队副本全部章列表
    /// </summary>
    private List<Config.BookChapter> _teamChapters = new List<Config.BookChapter>();
    /// <summary>
    /// Rebuilt in place by _InitTeamCopyDropMsg, so the list object returned by GetTeamCopyDropMsg
    /// stays the same across re-initialisation.
    /// </summary>
    private List<TeamCopyDropMsg> _teamCopyDropMsg = new List<TeamCopyDropMsg>();

    /// <summary>
    /// 所有章节列表
    /// </summary>
    public List<Config.BookChapters> chapters { get { return _chapters; } }
    /// <summary>
    /// 章列表
    /// </summary>
    public List<Config.BookChapter> chapter { get { return _chapter; } }
    /// <summary>
    /// 话列表
    /// </summary>
    public List<Config.BookTurn> turns { get { return _turns; } }
    /// <summary>
    /// 活动列表
    /// </summary>
    public List<TurnChapters> all_chapters { get { return _all_chapters; } }
    public Dictionary<ActivityType, string> activityLevelNameDic { get { return _activityLevelNameDic; } }

    /// <summary>
    /// 获取组队副本战役掉落道具数据
    /// </summary>
    /// <returns></returns>
    public List<TeamCopyDropMsg> GetTeamCopyDropMsg()
    {
        // Returns the live list, not a copy. Callers see later rebuilds.
        return _teamCopyDropMsg;
    }
    /// <summary>
    /// 初始化队副本战役掉落道具数据
    /// </summary>
    private void _InitTeamCopyDropMsg()
    {
        // Cleared first so that running _InitTpl again does not add duplicate entries.
        _teamCopyDropMsg.Clear();
        // Requires the templates to hold at least one TeamCopy chapter. Otherwise Find returns
        // null and reading .chapters throws.
        List<TurnChapter> teamChapters = _all_chapters.Find(it => it.type == DotaType.TeamCopy).chapters;
        for (int i = 0; i < teamChapters.Count; i++)
        {
            TeamCopyDropMsg teCopyMsg = new TeamCopyDropMsg();
            List<int> goodIds = new List<int>();
            teCopyMsg.chapterId = teamChapters[i].tplID;
            teCopyMsg.chapterName = teamChapters[i].name;
            // The last turn's tplID is taken as the chapter's highest level. A TeamCopy chapter
            // with no turns would throw here (index -1).
            teCopyMsg.maxLevelId = teamChapters[i].turns[teamChapters[i].turns.Count - 1].tplID;
            for (int j = 0; j < teamChapters[i].turns.Count; j++)
            {
                for (int k = 0; k < teamChapters[i].turns[j].rewards.Count; k++)
                {
                    // Only StoreHouse rewards are collected, without duplicates and in first-seen
                    // order. Reward ids 5, 7, 5 across the turns give goodIds [5, 7].
                    if (teamChapters[i].turns[j].rewards[k].itemType == TurnReward.Type.StoreHouse)
                    {
                        if (!goodIds.Contains(teamChapters[i].turns[j].rewards[k].itemId))
                            goodIds.Add(teamChapters[i].turns[j].rewards[k].itemId);
                    }
                }
            }
            teCopyMsg.goodIds = goodIds.ToArray();
            _teamCopyDropMsg.Add(teCopyMsg);
        }
    }
    public int today { get { return _today; } }
    public int number { get { return _number; } }
    // singleton
    public static BookManager instance { get { return _instance; } }

    /// <summary>
    /// Entry point for online play. The lists must be created before _InitTpl runs, because
    /// _InitTpl appends to _chapters, _chapter and _turns.
    /// </summary>
    public void Init()
    {
        _activityLevelNameDic = new Dictionary<ActivityType, string>();
        _all_chapters = new List<TurnChapters>();

        _chapters = new List<Config.BookChapters>();
        _chapter = new List<Config.BookChapter>();
        _turns = new List<Config.BookTurn>();
        _seriesData = new List<SeriesData>();
        _activity = new List<ActivityData>();
        _eliteBreakDic = new Dictionary<int, int>();
        // Resetting these to 0 means _InitTpl first sorts the Activity and Prediction chapters as
        // if the day and number were 0. The server replies sort them again later.
        _today = 0;
        _number = 0;
        _activityLevelNameDic = new Dictionary<ActivityType, string>();
        _activityLevelNameDic.Add(ActivityType.Caverns, CAVERNS_ICON);
        _activityLevelNameDic.Add(ActivityType.Curse, CURSE_ICON);
        _activityLevelNameDic.Add(ActivityType.Ragnarok, RAGNAROK_ICON);
        _activityLevelNameDic.Add(ActivityType.Galaxyroad, GALAXYROAD_ICON);
        _activityLevelNameDic.Add(ActivityType.Valkyrie, VALKYRIE_ICON);
        // init templates
        _InitTpl();

        // Each protocol id pairs with one handler: 12900 gives full progress for one type, 12901 a
        // single turn result, 27004 the day, 27000 and 27001 activity data, 27006 the number,
        // 30301 and 30302 team-copy data.
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_LANGUAGE", _OnLanguageUpdate, false, false);
        ProtocolManager.AddListener<PtAction<NetProtocol.Get_copy_dataDown>>(12900, _OnGetChaptersComplete);
        ProtocolManager.AddListener<PtAction<NetProtocol.Update_copy_dataDown>>(12901, _OnUpdateChapterComplete);
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate, false, false);
        ProtocolManager.AddListener<PtAction<NetProtocol.Get_copy_active_dayDown>>(27004, _OnActivityDayDown);
        ProtocolManager.AddListener<PtAction<NetProtocol.Get_copy_active_dataDown>>(27000, _OnActivityLevelDown);
        ProtocolManager.AddListener<PtAction<NetProtocol.Update_copy_active_dataDown>>(27001, _OnActivityLevelUpdate);
        ProtocolManager.AddListener<PtAction<NetProtocol.Get_copy_active_number>>(27006, _OnActivityNumberDown);
        ProtocolManager.AddListener<PtAction<NetProtocol.GetTeamCopyDetailDataDown[]>>(30301, _OnGetTeamCopyChapterDataDown);
        ProtocolManager.AddListener<PtAction<NetProtocol.GetTeamCopyTurnDataDown>>(30302, _OnGetTeamCopyTurnDataDown);

    }
    /// <summary>
    /// Looks up the localized texts again under the same keys that _InitTpl uses. BookChapter and
    /// BookTurn wrap these same objects, so UI that reads through them picks up the new language.
    /// </summary>
    private void _OnLanguageUpdate()
    {
        if (_all_chapters == null)
            return;

        foreach (var chapters in _all_chapters)
        {
            foreach (var chapter in chapters.chapters)
            {
                chapter.name = OTManager.Get("cfg_chapter_" + chapter.tplID + "_name");
                chapter.chaptersName = OTManager.Get("cfg_chapter_" + chapter.tplID + "_desc");
                foreach (var turn in chapter.turns)
                {
                    turn.sname = OTManager.Get("cfg_turn_" + turn.tplID + "_name");
                    turn.desc = OTManager.Get("cfg_turn_" + turn.tplID + "_desc");
                }
            }
        }
    }

    /// <summary>
    /// Unregisters the handlers that Init registered. It leaves all loaded data in place.
    /// </summary>
    public void Clear()
    {
        EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_LANGUAGE", _OnLanguageUpdate);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Get_copy_dataDown>>(12900, _OnGetChaptersComplete);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Update_copy_dataDown>>(12901, _OnUpdateChapterComplete);
        EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Get_copy_active_dayDown>>(27004, _OnActivityDayDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Get_copy_active_dataDown>>(27000, _OnActivityLevelDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Update_copy_active_dataDown>>(27001, _OnActivityLevelUpdate);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Get_copy_active_number>>(27006, _OnActivityNumberDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.GetTeamCopyDetailDataDown[]>>(30301, _OnGetTeamCopyChapterDataDown);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.GetTeamCopyTurnDataDown>>(30302, _OnGetTeamCopyTurnDataDown);
    }
    /// <summary>
    /// 离线模式下的初始化发放
    /// </summary>
    public void InitWhenSimulator()
    {
        _activityLevelNameDic = new Dictionary<ActivityType, string>();
        _all_chapters = new List<TurnChapters>();

        _chapters = new List<Config.BookChapters>();
        _chapter = new List<Config.BookChapter>();
        _turns = new List<Config.BookTurn>();
        _seriesData = new List<SeriesData>();
        _activity = new List<ActivityData>();
        _eliteBreakDic = new Dictionary<int, int>();
        _today = 0;
        _number = 0;
        _activityLevelNameDic = new Dictionary<ActivityType, string>();
        _activityLevelNameDic.Add(ActivityType.Caverns, CAVERNS_ICON);
        _activityLevelNameDic.Add(ActivityType.Curse, CURSE_ICON);
        _activityLevelNameDic.Add(ActivityType.Ragnarok, RAGNAROK_ICON);
        _activityLevelNameDic.Add(ActivityType.Galaxyroad, GALAXYROAD_ICON);
        _activityLevelNameDic.Add(ActivityType.Valkyrie, VALKYRIE_ICON);
        // init templates
        _InitTpl();
    }

    /// <summary>
    /// Builds three layers: TurnChapters groups (one per chapter type, in the order each type first
    /// appears in ChapterTpl), the TurnChapter and Turn objects inside them, and the Config.Book*
    /// wrappers in flat lists.
    /// </summary>
    private void _InitTpl()
    {
        _chapterItems = Resourcer.Get<ChapterTpl>("ChapterTpl").tpls;
        _turnItems = Resourcer.Get<TurnTpl>("TurnTpl").tpls;
        _turnEnemyItems = Resourcer.Get<TurnEnemyTpl>("TurnEnemyTpl").tpls;

        _all_chapters = new List<TurnChapters>();
        // chpts finds the group for a chapter type. chptCache finds a chapter by tplID when its
        // turns are attached below.
        Dictionary<int, TurnChapters> chpts = new Dictionary<int, TurnChapters>();
        Dictionary<int, TurnChapter> chptCache = new Dictionary<int, TurnChapter>();
        for (int i = 0; i < _chapterItems.Length; i++)
        {
            _chapterItems[i].name = OTManager.Get("cfg_chapter_" + _chapterItems[i].tplID + "_name");
            _chapterItems[i].chaptersName = OTManager.Get("cfg_chapter_" + _chapterItems[i].tplID + "_desc");

            TurnChapters chpt;
            if (chpts.ContainsKey(_chapterItems[i].type))
            {
                chpt = chpts[_chapterItems[i].type];
            }
            else
            {
                // A group takes its name from the first chapter of its type.
                chpt = new TurnChapters(_chapterItems[i].type, _chapterItems[i].name);
                chpts.Add(_chapterItems[i].type, chpt);
                _all_chapters.Add(chpt);
            }

            TurnChapter chapter = new TurnChapter(_chapterItems[i]);
            // A duplicate chapter tplID in the template makes Dictionary.Add throw.
            chptCache.Add(_chapterItems[i].tplID, chapter);
            chpt.chapters.Add(chapter);
        }

        // process turns
        for (int i = 0; i < _turnItems.Length; i++)
        {
            _turnItems[i].name = OTManager.Get("cfg_turn_" + _turnItems[i].tplID + "_name");
            _turnItems[i].desc = OTManager.Get("cfg_turn_" + _turnItems[i].tplID + "_desc");

            // Each turn's chapter_id must name a chapter row, or the indexer throws
            // KeyNotFoundException.
            TurnChapter chpt = chptCache[_turnItems[i].chapter_id];
            // Turns of chapters with activityType > 0 are wrapped as ActivityTurn, the rest as
            // Turn.
            if (chpt.activityType > 0)
            {
                chpt.turns.Add(new ActivityTurn(_turnItems[i]));
            }
            else
            {
                chpt.turns.Add(new Turn(_turnItems[i]));
            }
        }

        // process BookModel info
        for (int i = 0; i < _all_chapters.Count; i++)
        {
            TurnChapters chapters = _all_chapters[i];
            Config.BookChapters bc = new Config.BookChapters() { type = chapters.type };
            List<Config.BookItem> bis = new List<Config.BookItem>();
            _chapters.Add(bc);
            for (int j = 0; j < chapters.chapters.Count; j++)
            {
                TurnChapter chpt = chapters.chapters[j];
                Config.BookChapter bcp = new Config.BookChapter() { id = chpt.tplID, chapter = chpt, type = chapters.type };
                bc.chapters.Add(bcp);
                _chapter.Add(bcp);
                for (int k = 0; k < chpt.turns.Count; k++)
                {
                    Config.BookTurn bt = new Config.BookTurn() { id = chpt.turns[k].tplID, turn = chpt.turns[k], chapter = bcp, type = chapters.type };
                    bcp.turns.Add(bt);
                    _turns.Add(bt);
                    bis.Add(bt);
                }
            }
        }
        // 排序
        _SortActivityBook(DotaType.Activity, (Week)_today);
        _SortActivityBook(DotaType.Prediction, (Week)_number);
        // Must run after _all_chapters is filled, because it reads the TeamCopy group.
        _InitTeamCopyDropMsg();
    }

    /// <summary>
    /// 获取对应敌方阵容
    /// </summary>
    /// <param name="enemyID"></param>
    /// <returns></returns>
    public TurnEnemyTplItem GetTurnEnemy(int enemyID)
    {
        // Looks the enemy up in the templates once per id. The result, null included, is cached.
        if (!_turnEnemyDic.ContainsKey(enemyID))
        {
            _turnEnemyDic.Add(enemyID, Array.Find<TurnEnemyTplItem>(_turnEnemyItems, it => it.turn_hero_id == enemyID));
        }
        return _turnEnemyDic[enemyID];
    }
    /// <summary>
    /// 获取敌方掉落道具
    /// </summary>
    /// <param name="enemyId"></param>
    /// <returns></returns>
    public List<TurnEnemyDropItem> GetTurnEnemyDropItem(int enemyId)
    {
        // drop_item is parsed once per enemy. "[]" gives an empty list, which is cached as well.
        if (!_turnEnemyDropItemDic.ContainsKey(enemyId))
        {
            List<TurnEnemyDropItem> dropItemsDatas = new List<TurnEnemyDropItem>();
            TurnEnemyTplItem item = GetTurnEnemy(enemyId);
            // A sample input "[{100,[{1,200,3},{1,201,1}]}]" splits into "100", "1,200,3" and
            // "1,201,1". That gives one entry with dropHp 100 and two DropItems of type 1.
            string[] delimiters = new string[] { "[{", ",[{", "},{", "}]" };
            if (!item.drop_item.Equals("[]"))
            {
                // Newlines are removed first so that multi-line template text splits into the same
                // pieces.
                string data = item.drop_item.Replace("\n", string.Empty);
                string[] datas = data.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < datas.Length; i++)
                {

                    string[] dropItem = datas[i].Split(new char[] { ',' });
                    // A piece with a single number starts a new drop entry. Pieces with three
                    // numbers are attached to the last entry, so one must come after an HP piece,
                    // or the index -1 throws.
                    if (dropItem.Length == 1)//掉落HP
                    {
                        dropItemsDatas.Add(new TurnEnemyDropItem() { dropHp = int.Parse(dropItem[0]) });
                    }
                    else//掉落道具
                    {
                        // Fields are read as type, item id and count. int.Parse and byte.Parse
                        // throw on malformed text.
                        dropItemsDatas[dropItemsDatas.Count - 1].dropItems.Add(new DropItem() { type = byte.Parse(dropItem[0]), item_id = int.Parse(dropItem[1]), count = int.Parse(dropItem[2]) });
                    }
                }
            }
            _turnEnemyDropItemDic.Add(enemyId, dropItemsDatas);
        }
        return _turnEnemyDropItemDic[enemyId];
    }

    /// <summary>
    /// 根据章节正中当前的一话
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public Config.BookTurn GetChapterCurrentTurn(Config.BookChapter chapter)
    {
        SeriesData series = BookManager.instance.GetSeriesData(chapter.type);

        foreach (var bt in chapter.turns)
        {
            Config.BookTurn curBookTurn = bt;
            NetProtocol.Turn_data curTurnData = series.turn_data.Find((t) => { return curBookTurn.id == t.turn_id; });
            if (curTurnData == null || curTurnData.star <= 0)
            {
                return curBookTurn;
            }
        }
        return chapter.turns.Count > 0 ? chapter.turns[chapter.turns.Count - 1] : null;
    }
    /// <summary>
    /// 获取最大的章节ID
    /// </summary>
    /// <returns></returns>
    public int GetCurrentMaxChapterID(DotaType type)
    {
        currentMaxChapterId = instance.GetCurrentChapter(type).id;
        return currentMaxChapterId;
    }
    /// <summary>
    /// Position of the chapter among chapters of its own type in _chapter, or -1 if absent.
    /// </summary>
    public int GetChapterIndex(Config.BookChapter c)
    {
        return _chapter.FindAll(item => item.type == c.type).FindIndex(item => item.id == c.id);
    }
    /// <summary>
    /// 获取当前章节需要攻克的话 章节无话 返回-1
    /// </summary>
    /// <returns></returns>
    public int GetChapterCurrentTurnIndex(Config.BookChapter chapter)
    {
        SeriesData series = BookManager.instance.GetSeriesData(chapter.type);

        for (int i = 0; i < chapter.turns.Count; i++)
        {
            NetProtocol.Turn_data curTurnData = GetTurnData(chapter.turns[i]);
            if (curTurnData == null || curTurnData.star <= 0)
            {
                return i;
            }
        }
        return chapter.turns.Count > 0 ? chapter.turns.Count - 1 : -1;
    }

    /// <summary>
    /// 当前话是否已经攻克
    /// </summary>
    /// <param name="bt"></param>
    /// <returns></returns>
    public bool IsTurnPassed(Config.BookTurn bt)
    {
        SeriesData series = BookManager.instance.GetSeriesData(bt.type);
        if (series != null && series.turn_data.Count > 0)
        {
            NetProtocol.Turn_data turnData = series.turn_data.Find(t => t.turn_id == bt.id);
            return turnData != null && turnData.star > 0;
        }
        return false;
    }
    /// <summary>
    /// 当前话相关的话是否已经攻克
    /// </summary>
    /// <param name="bt"></param>
    /// <returns></returns>
    public bool IsRelatedTurnPassed(Config.BookTurn bt)
    {
        if (bt.turn.pre_turn[1] > 0)
        {
            return IsTurnPassed(BookManager.instance.turns.Find(it => it.id == bt.turn.pre_turn[1]));
        }
        return true;
    }
    /// <summary>
    /// 上一章是否通关 
    /// </summary>
    /// <param name="bt"></param>
    /// <returns></returns>
    public bool IsPreTurnPassed(Config.BookTurn bt)
    {
        if (bt.turn.pre_turn[0] > 0)
        {
            return IsTurnPassed(BookManager.instance.turns.Find(it => it.id == bt.turn.pre_turn[0]));
        }
        return true;
    }
    /// <summary>
    /// 上一话是否攻克
    /// </summary>
    /// <param name="bt"></param>
    /// <returns></returns>
    public bool IsLastTurnPassed(Config.BookTurn bt)
    {
        int tid = (int)bt.chapter.turns.IndexOf(bt);
        if (tid <= 0)
        {
            return true;
        }
        NetProtocol.Turn_data td = instance.GetTurnData(bt.chapter.turns[tid - 1]);
        return td != null && td.star > 0;
    }

    /// <summary>
    /// Pairs chapters by position: the chapter's index among its own type selects the Normal
    /// chapter at the same index. That chapter counts as passed once its first turn has a star.
    /// </summary>
    public bool IsRelatedNormalChapterPassed(Config.BookChapter bc)
    {
        int eliteIndex = GetChapterIndex(bc);
        return IsRelatedNormalChapterPassed(eliteIndex);
    }

    /// <summary>
    /// Elite index 2 checks the third Normal chapter. An index outside the Normal list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public bool IsRelatedNormalChapterPassed(int eliteIndex)
    {
        Config.BookChapter normolChapter = _chapter.FindAll(item => item.type == DotaType.Normal)[eliteIndex];
        NetProtocol.Turn_data turnData = GetTurnData(normolChapter.turns[0]);
        return turnData != null && turnData.star > 0;
    }

    /// <summary>
    /// Counterpart of IsRelatedNormalChapterPassed that checks the Elite chapter at the same
    /// position within its type.
    /// </summary>
    public bool IsRelateExileChapterPassed(Config.BookChapter bc)
    {
        int normalIndex = GetChapterIndex(bc);
        return IsRelateExileChapterPassed(normalIndex);
    }
    /// <summary>
    /// The index selects from the Elite chapters, and the first turn of that chapter decides the
    /// result.
    /// </summary>
    public bool IsRelateExileChapterPassed(int eliteIndex)
    {
        Config.BookChapter eliteChapter = _chapter.FindAll(item => item.type == DotaType.Elite)[eliteIndex];
        NetProtocol.Turn_data turnData = GetTurnData(eliteChapter.turns[0]);
        return turnData != null && turnData.star > 0;
    }
    /// <summary>
    /// 获取章节
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public Config.BookChapter GetChapter(DotaType type, int index)
    {
        List<Config.BookChapter> bookChapter = chapter.FindAll(cs => cs.type == type);
        return bookChapter[index];
    }

    /// <summary>
    /// Finds the diamond cost for a break count in TPLManager's eliteBreakTplItems once per count,
    /// then serves it from _eliteBreakDic.
    /// </summary>
    public int GetEliteBreakDiamond(int time)
    {
        if (!_eliteBreakDic.ContainsKey(time))
        {
            _eliteBreakDic.Add(time, Array.Find(TPLManager.instance.eliteBreakTplItems, item => item.break_num == time).diamond);
        }
        return _eliteBreakDic[time];
    }

    /// <summary>
    /// Merges a partial update into the ActivityData that protocol 27000 created for down.type_id.
    /// Copy ids it does not know are appended, known ones get new stars. Errors are only logged.
    /// </summary>
    private void _OnActivityLevelUpdate(int errCode, NetProtocol.Update_copy_active_dataDown down = null)
    {
        if (errCode == 0)
        {
            ActivityData a = _activity.Find((ActivityData item) => { return item.type_id == down.type_id; });
            foreach (NetProtocol.ActiveTurn turn in down.activeTurn)
            {
                // Matches by copyid, so a turn repeated in down updates the same entry.
                NetProtocol.ActiveTurn at = a.activeTurn.Find((t) => { return t.copyid == turn.copyid; });
                if (at == null)
                {
                    at = new NetProtocol.ActiveTurn();
                    a.activeTurn.Add(at);
                }
                at.copyid = turn.copyid;
                at.star = turn.star;
            }
            a.type_id = down.type_id;
            a.fightcount = down.fightcount;
            a.remain_time = down.remain_time;

            // Both events are dispatched after all fields are written, so listeners read the
            // finished state.
            EventManager.Dispatch(instance, "UPDATE_ACTIVITY_LEVEL_PANEL");
            EventManager.Dispatch(instance, "UPDATE_ACTIVITY_TIME_DATA");
        }
        else
        {
            Log.Debug("获取" + errCode);
        }
    }


    /// <summary>
    /// Full activity data for one type: an existing entry is overwritten, otherwise a new one is
    /// added. Turn lists are copied into new Lists.
    /// </summary>
    private void _OnActivityLevelDown(int errCode, NetProtocol.Get_copy_active_dataDown down = null) 
    {
        if (errCode == 0)
        {
            if (_activity.Exists(item => item.type_id == down.type_id))
            {
                ActivityData data = _activity.Find(item => item.type_id == down.type_id);
                data.remain_time = down.remain_time;
                data.activeTurn = new List<NetProtocol.ActiveTurn>(down.activeTurn);
                data.fightcount = down.fightcount;
            }
            else
            {
                _activity.Add(new ActivityData() { type_id = down.type_id, remain_time = down.remain_time, activeTurn = new List<NetProtocol.ActiveTurn>(down.activeTurn), fightcount = down.fightcount });
            }
            EventManager.Dispatch(instance, "UPDATE_ACTIVITY_TIME_DATA");
            // Opens the activity panel only on the first successful reply after a click. Both
            // flags are changed, so later replies just refresh the data.
            if (GetDataOnce.hadGetData_copy_active == false && isClickActivity == true)
            {
                GetDataOnce.hadGetData_copy_active = true;
                isClickActivity = false;
                Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                Facade.Instance.SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
            }
        }
        else
        {
            Log.Debug("获取" + errCode);
        }
    }

    /// <summary>
    /// Stores the day and puts the Activity chapters open on that day first. Error replies are
    /// dropped without a log.
    /// </summary>
    private void _OnActivityDayDown(int errCode, NetProtocol.Get_copy_active_dayDown down = null)
    {
        if (errCode == 0)
        {
            _today = down.day;
            _SortActivityBook(DotaType.Activity, (Week)_today);
            EventManager.Dispatch(instance, "BOOK_ACTIVITY_UPDATE");
        }
    }

    /// <summary>
    /// Stores the number, re-sorts Prediction chapters by it, and on the first reply also opens the
    /// guild expedition view.
    /// </summary>
    private void _OnActivityNumberDown(int errCode, NetProtocol.Get_copy_active_number number = null)
    {
        if (errCode == 0)
        {
            _number = number.number;
            _SortActivityBookByNumber(DotaType.Prediction, (Week)_number);
            EventManager.Dispatch(instance, "BOOK_GUILD_EXPEDITION_UPDATE");
            EventManager.Dispatch(instance, "UPDATE_ACTIVITY_TIME_DATA");
            if (GetDataOnce.hadGetData_high_copy_active == false)
            {
                GetDataOnce.hadGetData_high_copy_active = true;
                Facade.Instance.SendNotification("SHOW_GUILD_EXPEDITION");
                Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
            }
        }
    }

    /// <summary>
    /// Chapters open on number come first. Among the rest, a chapter whose latest open day is past
    /// number comes before one whose latest day is before it. Otherwise they sort ascending by
    /// latest open day, and an empty openDay counts as 0.
    /// </summary>
    private void _SortActivityBookByNumber(DotaType type, Week number)
    {
        var book = _chapters.Find(cs => cs.type == type);
        List<Config.BookChapter> items = book.chapters;
        items.Sort((l, r) =>
        {
            bool lfound = l.chapter.openDay.Contains(number);
            bool rfound = r.chapter.openDay.Contains(number);
            if (lfound && !rfound)
            {
                return -1;
            }
            if (!lfound && rfound)
            {
                return 1;
            }
            int lDay = 0;
            int rDay = 0;
            foreach (Week w in l.chapter.openDay)
            {
                int v = (int)w;
                if (v > lDay)
                {
                    lDay = v;
                }
            }
            foreach (Week w in r.chapter.openDay)
            {
                int v = (int)w;
                if (v > rDay)
                {
                    rDay = v;
                }
            }
            // With number 3, a chapter whose latest day is 2 and one whose latest day is 5 give 1,
            // so the day-5 chapter goes first.
            if (lDay < (int)number && rDay > (int)number)
            {
                return 1;
            }
            if (lDay > (int)number && rDay < (int)number)
            {
                return -1;
            }
            if (lDay < rDay)
            {
                return -1;
            }
            if (lDay > rDay)
            {
                return 1;
            }
            return 0;
        });
    }


    /// <summary>
    /// Only splits the chapters into open-on-week first and the rest. List.Sort is not stable, so
    /// order within each group may change between calls.
    /// </summary>
    public void _SortActivityBook(DotaType type, Week week)
    {
        var book = _chapters.Find(cs => cs.type == type);
        List<Config.BookChapter> items = book.chapters;
        items.Sort((l, r) =>
        {
            bool lfound = l.chapter.openDay.Contains(week);
            bool rfound = r.chapter.openDay.Contains(week);
            if (lfound && !rfound)
            {
                return -1;
            }
            if (!lfound && rfound)
            {
                return 1;
            }
            return 0;
        });
    }

    /// <summary>
    /// 获取活动数据
    /// </summary>
    public List<ActivityData> Getactivity
    {
        get
        {
            return _activity;
        }
    }

    /// <summary>
    /// 查找对于活动章节
    /// </summary>
    /// <param name="data"></param>
    /// <param name="copyid"></param>
    /// <returns></returns>
    public NetProtocol.ActiveTurn GetActiveTurn(ActivityData data, int copyid)
    {
        ActivityData a = this.GetActivityData(data.type_id);
        return data.activeTurn.Find((d) => { return d.copyid == copyid; });
    }
    /// <summary>
    /// 查找对应的活动数据
    /// </summary>
    /// <param name="type_id"></param>
    /// <returns></returns>
    public ActivityData GetActivityData(int type_id)
    {
        return _activity.Find((s) => { return s.type_id == type_id; });
    }

    /// <summary>
    /// Needs the series for down.type from protocol 12900, or series is null and Find throws. A new
    /// record means this is the turn's first result, so its id is also kept in IsPassNormalId (type
    /// 1) or IsPassEliteId.
    /// </summary>
    private void _OnUpdateChapterComplete(int errCode, NetProtocol.Update_copy_dataDown down = null)
    {
        SeriesData series = _seriesData.Find((s) => { return s.type == down.type; });
        NetProtocol.Turn_data td = series.turn_data.Find((t) => { return t.turn_id == down.turn_id; });
        if (td == null)
        {
            td = new NetProtocol.Turn_data();
            series.turn_data.Add(td);
            if (down.type == 1) { IsPassNormalId = down.turn_id; } else { IsPassEliteId = down.turn_id; };
        }

        td.turn_id = down.turn_id;
        td.star = down.star;
        td.wipe_times_today = down.wipe_times_today;
        td.break_times_today = down.break_times_today;

        EventManager.Dispatch(instance, UPDATE_CHAPTER);
    }

    /// <summary>
    /// One reply covers one type. Its turn data replaces any earlier list, as a copy.
    /// </summary>
    private void _OnGetChaptersComplete(int errCode, NetProtocol.Get_copy_dataDown down = null)
    {

        if (errCode == 0)
        {
            if (_seriesData.Exists(item => item.type == down.type))
            {
                SeriesData data = _seriesData.Find(item => item.type == down.type);
                data.left_wipe_times = down.left_wipe_times;
                data.turn_data = new List<NetProtocol.Turn_data>(down.turn_data);
            }
            else
            {
                _seriesData.Add(new SeriesData() { type = down.type, left_wipe_times = down.left_wipe_times, turn_data = new List<NetProtocol.Turn_data>(down.turn_data) });
            }
            // The left_wipe_times of this reply is copied to every series, so all types share the
            // latest value.
            _seriesData.ForEach(item =>
            {
                item.left_wipe_times = down.left_wipe_times;
            });
            EventManager.Dispatch(instance, BookManager.UPDATE_CHAPTER);
        }
        else
        {
            Log.Debug("Error: Get BattleMap Information Error.");
        }
    }

    /// <summary>
    /// 获取下一章
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public Config.BookChapter GetNextPage(Config.BookChapter page)
    {
        int id = _chapters.Find(item => item.type == page.type).chapters.FindIndex(item => item.id == page.id) + 1;
        if (id < _chapters.Find(item => item.type == page.type).chapters.Count)
        {
            return _chapters.Find(item => item.type == page.type).chapters[id];
        }
        return null;
    }

    /// <summary>
    /// 获取上一章
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public Config.BookChapter GetPrePage(Config.BookChapter page)
    {
        int id = _chapters.Find(item => item.type == page.type).chapters.FindIndex(item => item.id == page.id) - 1;
        if (id < 0)
        {
            return null;
        }
        return _chapters.Find(item => item.type == page.type).chapters[id];
    }
    /// <summary>
    /// 获取章节活动列表
    /// </summary>
    public List<SeriesData> seriesData { get { return _seriesData; } }
    /// <summary>
    /// Server types are bytes equal to the DotaType value. Null until protocol 12900 has sent that
    /// type.
    /// </summary>
    public SeriesData GetSeriesData(DotaType type)
    {
        return _seriesData.Find((s) => { return s.type == (byte)type; });
    }

    /// <summary>
    /// Null when no progress exists for the turn's type or the turn has no record yet.
    /// </summary>
    public NetProtocol.Turn_data GetTurnData(Config.BookTurn turn)
    {
        var series = GetSeriesData(turn.type);
        if (series != null)
        {
            return series.turn_data.Find((t) => { return t.turn_id == turn.id; });
        }
        return null;
    }

    public NetProtocol.Turn_data GetTurnData(DotaType type, int id)
    {
        var series = GetSeriesData(type);
        if (series != null)
        {
            return series.turn_data.Find((t) => { return t.turn_id == id; });
        }
        return null;
    }

    /// <summary>
    /// Searches every type and returns the first BookTurn with that template id, or null.
    /// </summary>
    public Config.BookTurn GetBookTurn(int id)
    {
        return _turns.Find((Config.BookTurn t) => { return t.id == id; });
    }

    /// <summary>
    /// Matches on both type and id because the flat list mixes all types.
    /// </summary>
    public Config.BookChapter FindChapter(DotaType type, int id)
    {
        return instance.chapter.Find(c => c.type == type && c.id == id);
    }
    /// <summary>
    /// 检查上一个章节是否通过
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public bool IsPreChapterPassed(Config.BookChapter chapter)
    {
        int index = instance.chapter.IndexOf(chapter);
        if (chapter.type == DotaType.Elite)
        {
            // 精英章切换至普通章
            if (index - instance.all_chapters.Find(item => item.type == DotaType.Normal).chapters.Count > 0)
            {
                return IsChapterPassed(instance.chapter[index - 1]);
            }
            else if (index - instance.all_chapters.Find(item => item.type == DotaType.Normal).chapters.Count > -1)
            {
                return true;
            }
        }
        else
        {
            // For other types the entry just before in _chapter is checked, whatever its type, and
            // the very first entry returns true.
            if (index > 0)
            {
                return IsChapterPassed(instance.chapter[index - 1]);
            }
            else if (index > -1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 章节是否攻克 （4话都攻克才中）
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public bool IsChapterPassed(Config.BookChapter chapter)
    {
        SeriesData series = BookManager.instance.GetSeriesData(chapter.type);
        if (series != null && series.turn_data.Count > 0)
        {
            NetProtocol.Turn_data turnData = series.turn_data.Find(t => t.turn_id == chapter.turns[chapter.turns.Count - 1].id);
            return turnData != null && turnData.star > 0;
        }
        return false;
    }

    /// <summary>
    /// False when no chapter of that type and id exists.
    /// </summary>
    public bool IsChapterPassed(DotaType type, int id)
    {
        Config.BookChapter chapter = instance.FindChapter(type, id);
        return chapter != null && IsChapterPassed(chapter);
    }
    /// <summary>
    /// 章节第一话是否攻克 「【章节第一话是否攻克】作为【上一个章节是否通过】的判断依据，【上一个章节通过】则【章节评级】才可上升，否则只有开启章节的作用」
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public bool IsChapterFirstTurnPassed(Config.BookChapter chapter)
    {
        SeriesData series = BookManager.instance.GetSeriesData(chapter.type);
        if (series != null)
        {
            NetProtocol.Turn_data turnData = series.turn_data.Find(t => t.turn_id == chapter.turns[0].id);
            return turnData != null && turnData.star > 0;
        }
        return false;
    }


    /// <summary>
    /// Forwards the player update as a BOOK_UPDATE notification.
    /// </summary>
    private void _OnPlayerInfoUpdate()
    {
        Facade.Instance.SendNotification("BOOK_UPDATE");
    }

    /// <summary>
    /// 前往当前章节
    /// </summary>
    /// <returns></returns>
    public Config.BookChapter GetCurrentChapter(DotaType type)
    {
        List<Config.BookChapter> bookChapter = _chapter.FindAll(item => item.type == type);
        if (type == DotaType.TeamCopy && currentTeamChapterId > 0)
        {
            Config.BookChapter currentChapter = bookChapter.Find(it => it.chapter.tplID == currentTeamChapterId);
            if (currentChapter != null)
            {
                return currentChapter;
            }
        }
        SeriesData series = BookManager.instance.GetSeriesData(type);
        if (series != null)
        {
            int count = 0;
            if (type == DotaType.Normal)
            {
                // With 4-turn chapters and 6 records the total reaches 8 > 6 at i = 1. The second
                // chapter is returned unless its levelLimit is above the player's level, in which
                // case the first is.
                for (int i = 0; i < bookChapter.Count; i++)
                {
                    count += bookChapter[i].turns.Count;
                    if (count > series.turn_data.Count || i == bookChapter.Count - 1)
                    {
                        // If the very first chapter is over the player's level, i - 1 is -1 and
                        // indexing throws.
                        if (bookChapter[i].chapter.levelLimit > PlayerManager.me.playerLevel)
                        {
                            return bookChapter[i - 1];
                        }
                        else
                        {
                            return bookChapter[i];
                        }
                    }
                }
            }
            else if (type == DotaType.Elite)
            {
                for (int i = 0; i < bookChapter.Count; i++)
                {
                    count += bookChapter[i].turns.Count;
                    if (count > series.turn_data.Count || i == bookChapter.Count - 1)
                    {
                        // The Elite chapter is returned only when the player's level is high
                        // enough and the Normal chapter at the same position has its first turn
                        // passed. Otherwise the previous one is returned, kept at 0 or above by
                        // Mathf.Max.
                        if (bookChapter[i].chapter.levelLimit <= PlayerManager.me.playerLevel)
                        {
                            if (IsRelatedNormalChapterPassed(bookChapter[i]))
                            {
                                return bookChapter[i];
                            }
                            else
                            {
                                return bookChapter[Mathf.Max(0, i - 1)];
                            }
                        }
                        else
                        {
                            return bookChapter[Mathf.Max(0, i - 1)];
                        }
                    }
                }
            }
        }
        // Reached without progress data and for any other type. A type with no chapters makes [0]
        // throw.
        return bookChapter[0];
    }
    /// <summary>
    /// 获取可挑战的章节列表
    /// </summary>
    /// <returns></returns>
    public List<Config.BookChapter> GetCanFightChapter(DotaType type)
    {
        SeriesData seriesNormal = BookManager.instance.GetSeriesData(DotaType.Normal);
        SeriesData seriesElite = BookManager.instance.GetSeriesData(DotaType.Elite);
        if (seriesNormal != null)
        {
            int count = 0;
            List<Config.BookChapter> bookChapter = _chapter.FindAll(item => item.type == type);
            if (type == DotaType.Normal)
            {
                // Reset, then counted again. The inner condition holds for every turn visited, so
                // all canRepeate turns of chapters up to the stopping one are counted.
                CanRepeatNum = 0;
                for (int i = 0; i < bookChapter.Count; i++)
                {
                    count += bookChapter[i].turns.Count;
                    for (int j = 0; j < bookChapter[i].turns.Count; j++)
                    {
                        if (count <= seriesNormal.turn_data.Count || i <= bookChapter.Count - 1)
                        {
                            if (bookChapter[i].turns[j].turn.canRepeate)
                            {
                                CanRepeatNum++;
                            }
                        }
                    }
                    if (count > seriesNormal.turn_data.Count || i == bookChapter.Count - 1)
                    {
                        if (bookChapter[i].chapter.levelLimit > PlayerManager.me.playerLevel)
                        {
                            // A stopping chapter over the player's level is left out. At i = 0
                            // this gives an empty list.
                            return bookChapter.GetRange(0, i);
                        }
                        else
                        {
                            return bookChapter.GetRange(0, i + 1);
                        }
                    }
                }
            }
            else if (type == DotaType.Elite)
            {
                // When no repeatable turns were counted before, the same Normal-progress walk runs
                // over the Elite chapters. It returns from inside that loop, so the per-Elite rule
                // below runs only when CanRepeatNum is already positive.
                if (CanRepeatNum <= 0)
                {
                    CanRepeatNum = 0;
                    for (int i = 0; i < bookChapter.Count; i++)
                    {
                        count += bookChapter[i].turns.Count;
                        for (int j = 0; j < bookChapter[i].turns.Count; j++)
                        {
                            if (count <= seriesNormal.turn_data.Count || i <= bookChapter.Count - 1)
                            {
                                if (bookChapter[i].turns[j].turn.canRepeate)
                                {
                                    CanRepeatNum++;
                                }
                            }
                        }
                        if (count > seriesNormal.turn_data.Count || i == bookChapter.Count - 1)
                        {
                            if (bookChapter[i].chapter.levelLimit > PlayerManager.me.playerLevel)
                            {
                                return bookChapter.GetRange(0, i);
                            }
                            else
                            {
                                return bookChapter.GetRange(0, i + 1);
                            }
                        }
                    }
                }
                count = 0;
                for (int i = 0; i < bookChapter.Count; i++)
                {
                    count += bookChapter[i].turns.Count;
                    // Counts against Elite progress, and a missing Elite series stops at the first
                    // chapter. Either branch returns chapters 0 through i.
                    if (seriesElite == null || count > seriesElite.turn_data.Count || i == bookChapter.Count - 1)
                    {
                        if (bookChapter[i].chapter.levelLimit <= PlayerManager.me.playerLevel && IsRelatedNormalChapterPassed(bookChapter[i]) && IsRelateExileChapterPassed(bookChapter[i]))
                        {
                            return bookChapter.GetRange(0, i + 1);
                        }
                        else
                        {
                            if (i == 0)
                            {
                                return bookChapter.GetRange(0, i + 1);
                            }
                            else
                            {
                                return bookChapter.GetRange(0, i + 1);
                            }
                        }
                    }
                    // If the first Elite chapter's first turn has no star, only that chapter is
                    // open.
                    if (!IsRelateExileChapterPassed(bookChapter[0]))
                    {
                        return _chapter.FindAll(item => item.type == type).GetRange(0, 1);
                    }
                }
            }
            else if (type == DotaType.TeamCopy)
            {
                if (bookChapter.Count > 0)
                {
                    // A team chapter is open when the player's level meets its limit and protocol
                    // 30301 listed its id. The empty default array makes Array.Exists return false
                    // before then.
                    List<Config.BookChapter> items = bookChapter.FindAll(it => it.chapter.levelLimit <= PlayerManager.me.playerLevel && Array.Exists(teamCopyChapterData, (NetProtocol.GetTeamCopyDetailDataDown item) => { return item.chapterId == it.id; }));
                    if (items != null && items.Count > 0)
                    {
                        return items;
                    }
                }
            }
        }
        // A type with no chapters makes GetRange throw.
        return _chapter.FindAll(item => item.type == type).GetRange(0, 1);
    }

    public void SendToGetToday()
    {
        // Requests the day. The reply arrives through _OnActivityDayDown.
        ProtocolManager.Send(27004, null);

    }
    public void SendToGetNumber()
    {
        // Requests the number. The reply arrives through _OnActivityNumberDown.
        ProtocolManager.Send(27006, null);

    }
    /// <summary>
    /// 当前组队副本的章节
    /// </summary>
    public int currentTeamChapterId
    {
        get
        {
            if (_currentTeamChapterId < 0)
            {
                _currentTeamChapterId = chapter.FindAll(it => it.type == DotaType.TeamCopy)[0].id;
            }
            return _currentTeamChapterId;
        }
        set
        {
            if (value > 0)
            {
                _currentTeamChapterId = value;
            }
        }
    }
    /// <summary>
    /// -1 means no team chapter has been chosen yet.
    /// </summary>
    private int _currentTeamChapterId = -1;
    /// <summary>
    /// 组队战役章数据
    /// </summary>
    public NetProtocol.GetTeamCopyDetailDataDown[] teamCopyChapterData
    {
        get
        {
            return _teamCopyChapterData;
        }
    }
    /// <summary>
    /// Starts empty, not null, so the lookups in GetCanFightChapter work before protocol 30301
    /// arrives.
    /// </summary>
    private NetProtocol.GetTeamCopyDetailDataDown[] _teamCopyChapterData = new NetProtocol.GetTeamCopyDetailDataDown[0];
    /// <summary>
    /// Replaces the whole array on success. If a request asked for it, opens the team-copy battle
    /// panel once.
    /// </summary>
    private void _OnGetTeamCopyChapterDataDown(int errorCode, NetProtocol.GetTeamCopyDetailDataDown[] down)
    {
        if (errorCode == 0)
        {
            _teamCopyChapterData = down;
            if (showPanelAfterGetData)
            {
                showPanelAfterGetData = false;
                BookModule.EnterIn(false);
                Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.TeamCopy);
            }
        }
    }
    /// <summary>
    /// 某一战役回数详情数据
    /// </summary>
    public NetProtocol.GetTeamCopyTurnDataDown teamCopyTurnDataDown
    {
        get
        {
            return _teamCopyTurnDataDown;
        }
        set
        {
            _teamCopyTurnDataDown = null;
        }
    }
    /// <summary>
    /// Stores the turn details and then shows the team battle level panel, which can read them
    /// through teamCopyTurnDataDown.
    /// </summary>
    private void _OnGetTeamCopyTurnDataDown(int errorCode, NetProtocol.GetTeamCopyTurnDataDown down)
    {
        if (errorCode == 0)
        {
            _teamCopyTurnDataDown = down;
            Facade.Instance.SendNotification("SHOW_TEAM_BATTLE_LEVEL_PANEL");
        }
    }
}
