/*
 * Runs one battle session as a PureMVC proxy around a MutualDotaData record: OnRegister fills in
 * missing random bytes, backgrounds and music, sorts both sides, gives every hero a signed id and
 * team, scatters coin and item drops over the enemy waves, and loads the QTE settings. During
 * play, NextOrder moves through the enemy waves, and CurrentOrderOver and GameOver/TimeOut end a
 * wave or the whole fight. Both raise events and notifications, and GameOver schedules
 * _ProcessGameOver to send the notification for the battle type. In quick matches GameOver also
 * stores the match data and the heroes' hp and mp in _data. The static helpers serialize MatchData
 * arrays and rebuild a replay MutualDotaData from them, choosing which side counts as "mine".
 */
using Basic.Net.Protocol;
using Basic.Net.Sockets;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DotaProxy : Proxy
{
    /// <summary>
    /// Multiplier for the wave index in enemy hero ids built in OnRegister, so wave 1, slot 0 gets
    /// magnitude 1001 and wave 0, slot 2 gets magnitude 3.
    /// </summary>
    public const int ORDER_ID_BASE = 1000;
    public const int SUMMON_ID_BASE = 10;
    public const int MAX_GUILD_NEXT_FIGHT_WAIT_TIME = 5;
    public static string NAME = "DotaProxy";

    /// <summary>
    /// Raised by TimeOut before GameOver runs.
    /// </summary>
    public event Action onDotaTimeOut;
    /// <summary>
    /// Raised by CurrentOrderOver on every call, including the call made from GameOver, before any
    /// early return.
    /// </summary>
    public event Action onCurrentOrderOver;
    public event Action onQuit;

    /// <summary>
    /// Cleared both in OnRegister and in OnRemove.
    /// </summary>
    public string battleRecord = string.Empty;  	//战斗的过程描述（文字方式）
    public string battleRecordKey = string.Empty;

    /// <summary>
    /// Index of the current enemy wave; it selects the entries of dotaOppData, bgs, musics and
    /// orderEnergy. It starts at 0 in OnRegister and only NextOrder raises it.
    /// </summary>
    private int _order;
    public int order
    {
        get
        {
            return _order;
        }
    }

    public int orderCount
    {
        get
        {
            // Number of enemy waves in the battle.
            return _data.dotaOppData.Count;
        }
    }

    private bool _isGameOver;
    public bool isGameOver
    {
        get
        {
            return this._isGameOver;
        }
    }

    private bool _isAuto;
    public bool isAuto
    {
        get
        {
            return this._isAuto;
        }
        set
        {
            this._isAuto = value;
        }
    }

    /// <summary>
    /// Set only for Normal and Elite battles in OnRegister; when true, OnRegister forces _isAuto
    /// off.
    /// </summary>
    private bool _onlyManul;
    public bool onlyManul
    {
        get
        {
            return this._onlyManul;
        }
    }

    /// <summary>
    /// Set for PVP and GuildDota; when true, OnRegister forces _isAuto on.
    /// </summary>
    private bool _onlyAuto;
    public bool onlyAuto
    {
        get
        {
            return this._onlyAuto;
        }
    }

    private bool _isReplay;
    public bool isReplay
    {
        get
        {
            return this._isReplay;
        }
    }

    public DotaType type
    {
        get
        {
            // In a replay the recorded match type wins over _data.type, which
            // BuildReplayMutualDotaData always sets to Replay.
            return isReplay ? (DotaType)_data.replayData.type : _data.type;
        }
    }

    private bool _isQteFinish;
    public bool isQteFinish
    {
        set
        {
            this._isQteFinish = value;
        }
        get
        {
            return _isQteFinish;
        }
    }

    public int maxTime
    {
        get
        {
            // Fixed at 90, the same value _leftTime starts with.
            return 90;
        }
    }

    private int _leftTime = 90;
    public int leftTime
    {
        get
        {
            return _leftTime;
        }
        set
        {
            _leftTime = value;
        }
    }

    /// <summary>
    /// How many QTEs remain; OnRegister sets it from the QTE template's num_times or to 0, and
    /// NextOrder sets it back to 1 for each new wave.
    /// </summary>
    private int _canDoQteTimes = 1;
    public int canDoQteTimes
    {
        get
        {
            return _canDoQteTimes;
        }
        set
        {
            _canDoQteTimes = value;
        }
    }

    private int _qteId;
    public int qteId
    {
        get
        {
            return _qteId;
        }
    }
    
    private int _qteHurt;
    public int qteHurt
    {
        get
        {
            return _qteHurt;
        }
    }

    private int _qteSuperHurt;
    public int qteSuperHurt
    {
        get
        {
            return _qteSuperHurt;
        }
    }

    public List<HeroData> myHeroes
    {
        get
        {
            return _data.dotaMyData;
        }
    }

    public List<HeroData> currentOppHeroes
    {
        get
        {
            // Reads through _order, so it always returns the current wave's enemy list and needs
            // _order < orderCount.
            return _data.dotaOppData[_order];
        }
    }

    public string currentBg
    {
        get
        {
            return _data.bgs[_order];
        }
    }

    public string currentMusic
    {
        get
        {
            return _data.musics[_order];
        }
    }

    private bool _isWin;
    public bool isWin
    {
        get
        {
            return _isWin;
        }
    }

    private bool _isTimeOut;
    public bool isTimeOut
    {
        get
        {
            return _isTimeOut;
        }
    }

    /// <summary>
    /// Per-enemy drop counters keyed by the signed hero id; OnRegister fills it only for Normal,
    /// Elite, Activity and Prediction battles.
    /// </summary>
    private IDictionary<short, HeroDotaDynamicData> _heroDotaDynamicData = new Dictionary<short, HeroDotaDynamicData>();
    public IDictionary<short, HeroDotaDynamicData> heroDotaDynamicData
    {
        get
        {
            return _heroDotaDynamicData;
        }
    }

    /// <summary>
    /// -1 means no hero with full energy is currently chosen; OnRegister and OnRemove both reset it
    /// to -1.
    /// </summary>
    public int currentFullEnergyHeroIndex = -1;

    private SpecialDataProcess _process = new SpecialDataProcess();
    public SpecialDataProcess process
    {
        get
        {
            return _process;
        }
    }

    /// <summary>
    /// Copies the per-hero records in process into a SpecialData snapshot. Frame is narrowed to
    /// short and star and grade to byte, and each hero's frameData list is turned into a new array
    /// so later changes to the list do not reach the snapshot.
    /// </summary>
    public SpecialData BuildSpecialData()
    {
        SpecialData sd = new SpecialData();
        sd.frame = (short)process.frame;

        sd.time = process.time;

        //特殊帧
        sd.mine = new SpecialData.Single[process.mine.Count];
        for (int i = 0; i < process.mine.Count; i++)
        {
            sd.mine[i] = new SpecialData.Single()
            {
                tplID = process.mine[i].tplID,
                star = (byte)process.mine[i].star,
                grade = (byte)process.mine[i].grade,
                level = process.mine[i].level,
                beginHp = process.mine[i].beginHp,
                beginMp = process.mine[i].beginMp,
                frameData = process.mine[i].frameData.ToArray()
            };
        }
        // Enemy side, built the same way as the own side above.
        sd.opp = new SpecialData.Single[process.opp.Count];
        for (int i = 0; i < process.opp.Count; i++)
        {
            sd.opp[i] = new SpecialData.Single()
            {
                tplID = process.opp[i].tplID,
                star = (byte)process.opp[i].star,
                grade = (byte)process.opp[i].grade,
                level = process.opp[i].level,
                beginHp = process.opp[i].beginHp,
                beginMp = process.opp[i].beginMp,
                frameData = process.opp[i].frameData.ToArray()
            };
        }

        return sd;
    }

    private int _pickupedCoin;
    public int pickupedCoin
    {
        get
        {
            return _pickupedCoin;
        }
        set
        {
            _pickupedCoin = value;
            // Each assignment notifies the UI with PickUpType.Gold, even when the value has not
            // changed.
            SendNotification(DotaNotes.DOTA_UPDATE_PICKUP, PickUpType.Gold);
        }
    }

    private int _pickupedItem;//捡到得物品数量
    public int pickupedItem
    {
        get
        {
            return _pickupedItem;
        }
        set
        {
            _pickupedItem = value;
            // Each assignment notifies the UI with PickUpType.Goods.
            SendNotification(DotaNotes.DOTA_UPDATE_PICKUP, PickUpType.Goods);
        }
    }

    public bool oppCanPauseMyTeam
    {
        get
        {
            // True for the PVP, GuildDota and Replay types, judged through type, so in a replay it
            // follows the recorded match type.
            return type == DotaType.PVP || type == DotaType.GuildDota || type == DotaType.Replay;
        }
    }

    private int _oppTeamID;
    public int oppTeamID
    {
        get
        {
            return _oppTeamID;
        }
    }

    /// <summary>
    /// 1 normally, or -1 in a replay not seen from the local player's side; _oppTeamID is always
    /// its negation.
    /// </summary>
    private int _myTeamID;
    public int myTeamID
    {
        get
        {
            return _myTeamID;
        }
    }

    private bool _isCurrentOrderOver;
    public bool isCurrentOrderOver
    {
        get
        {
            return _isCurrentOrderOver;
        }
    }

    private bool _isTurning;
    public bool isTurning
    {
        get
        {
            return this._isTurning;
        }
    }

    public bool isHeroApproach = false;
    public int summonAmount = 0; //召唤物的数量

    /// <summary>
    /// Public flags written by other code; this class only resets isHeroApproach, in NextOrder.
    /// </summary>
    public bool isTurnStart = false;

    private bool _isQuit;
    public bool isQuit
    {
        get
        {
            return this._isQuit;
        }
    }

    private MutualDotaData _data;
    public MutualDotaData data
    {
        get
        {
            return this._data;
        }
    }

    public byte[] randoms
    {
        get
        {
            return _data.random;
        }
    }

    public List<int> orderEnergy
    {
        get
        {
            // Energy list for the current wave, indexed by _order like the other per-wave data.
            return data.orderEnergy[_order];
        }
    }

    public bool isSuperActionBeStoped = false;

    public DotaProxy(MutualDotaData data)
        : base(NAME)
    {
        _data = data;
        // A battle counts as a replay exactly when replayData is present; PVP and GuildDota count
        // as quick matches, which change what CurrentOrderOver and GameOver do.
        _isReplay = _data.replayData != null;
        _isQuickMatch = _data.type == DotaType.PVP || _data.type == DotaType.GuildDota;
    }

    public override void OnRegister()
    {
        battleRecord = string.Empty;
        battleRecordKey = string.Empty;

        int i = 0;
        // A replay that carries its recorded random table keeps it. Every other battle gets 100
        // fresh bytes, each from 0 to 99 because the int Random.Range excludes its upper bound.
        if (!isReplay || _data.random == null)
        {
            _data.random = new byte[100];
            for (i = 0; i < _data.random.Length; i++)
            {
                _data.random[i] = (byte)UnityEngine.Random.Range(0, 100);
            }
        }

        _order = 0;
        currentFullEnergyHeroIndex = -1;//新一关开始后重新获取大招能量满的武将

        switch (type)
        {
            case DotaType.Normal:
            case DotaType.Elite:
                var td = BookManager.instance.GetTurnData(type, _data.id);
                // With no turn data for this copy, or fewer than 3 stars on it, manual play is
                // forced.
                _onlyManul = td != null ? td.star < 3 : true;//拿不到装要限制
                break;
            case DotaType.PVP:
            case DotaType.GuildDota:
                _onlyAuto = true;
                break;
            case DotaType.Expedition:
                // Expedition leaves both flags as they are, which is false on a fresh proxy.
                break;
            default:
                _onlyAuto = false;
                _onlyManul = false;
                break;
        }

        // The forced modes take priority over the auto setting stored in _data.
        if (onlyAuto)
        {
            _isAuto = true;
        }
        else if (onlyManul)
        {
            _isAuto = false;
        }
        else
        {
            _isAuto = _data.isAuto;
        }

        //bgs 
        if (_data.bgs == null)
        {
            //没配置
            Log.Debug("_data.bgs == null");
            // No backgrounds are configured, so one random background is picked per enemy wave.
            List<string> bgs = new List<string>();
            for (int j = 0; j < data.dotaOppData.Count; j++)
            {
                bgs.Add(HeroManager.instance.dotaBg.Random());
            }
            _data.bgs = bgs.ToArray();
        }
        else if (_data.bgs.Length < data.dotaOppData.Count)
        {
            UnityEngine.Debug.LogWarning("背景没有配置足够，使用临时背景");
            List<string> bgs = new List<string>(_data.bgs);
            // Pads the list to one background per wave, for example 1 configured and 3 waves adds
            // 2 random ones.
            for (int j = 0; j < data.dotaOppData.Count - _data.bgs.Length; j++)
            {
                bgs.Add(HeroManager.instance.dotaBg.Random());
            }
            _data.bgs = bgs.ToArray();
        }

        if (_data.musics == null || _data.musics.Length <= 0)
        {
            UnityEngine.Debug.LogWarning("环境音乐没配置，全部置空 ！！！！");
            // Three empty entries stand in when no music is set; currentMusic indexes this array
            // by _order.
            _data.musics = new string[3];
            for (int j = 0; j < 3; j++)
            {
                _data.musics[j] = string.Empty;
            }
        }
        int myTeamID = 1;
        // Viewing a replay from the other side flips the team sign, so that side's heroes become
        // "mine" with negative ids.
        if (isReplay && !_data.useMyPerspective)
        {
            myTeamID = -1;
        }
        _myTeamID = myTeamID;
        _oppTeamID = -myTeamID;
        // Sorting by queue comes before ids are assigned, so ids follow queue order on both sides.
        _data.dotaMyData.Sort(_SortHero);
        foreach (var opp in _data.dotaOppData)
        {
            opp.Sort(_SortHero);
        }
        for (i = 0; i < _data.dotaMyData.Count; i++)
        {
            // Own heroes get ids myTeamID*1, myTeamID*2, and so on. _BuildHeroOther must run after
            // this, because in replays it looks up the recorded state by this id.
            _data.dotaMyData[i].dynamicData.id = (short)(myTeamID * (i + 1));
            _BuildHeroOther(_data.dotaMyData[i]);
            _data.dotaMyData[i].dynamicData.other.teamID = _myTeamID;
        }
        for (i = 0; i < _data.dotaOppData.Count; i++)
        {
            for (int j = 0; j < _data.dotaOppData[i].Count; j++)
            {
                // Enemy ids take the opposite sign: with myTeamID 1, wave 0 slot 0 is -1 and wave
                // 2 slot 1 is -2002. The sign of every id therefore matches its teamID.
                _data.dotaOppData[i][j].dynamicData.id = (short)(-myTeamID * (i * ORDER_ID_BASE + (j + 1)));
                _BuildHeroOther(_data.dotaOppData[i][j]);
                _data.dotaOppData[i][j].dynamicData.other.teamID = _oppTeamID;
            }
        }

        /*
         * 掉落金币和道具，只在这四个副本里有
         * 火雷山、蛮禹溶洞、幽影山涧、苍茫根海
         */
        if (type == DotaType.Normal
            || type == DotaType.Elite
            || type == DotaType.Activity
            || type == DotaType.Prediction)
        {
            int itemCount = 0;
            // The item total is the sum of counts over all rewards of type 3. The coin total is
            // the count of the first type 1 reward, or 0 if there is none.
            _data.rewards.FindAll(r => r.type == 3).ForEach(item => { itemCount += item.count; });
            int coinCount = 0;
            var coin = _data.rewards.Find(r => r.type == 1);
            if (coin != null) coinCount = coin.count;
            var enableIDs = new List<List<short>>();
            HeroData hero_dropGift = null;//必定掉落两种物品的敌将
            for (i = 0; i < _data.dotaOppData.Count; i++)
            {
                var ids = new List<short>();
                for (int j = 0; j < _data.dotaOppData[i].Count; j++)
                {
                    ids.Add(_data.dotaOppData[i][j].dynamicData.id);
                    // Dictionary.Add throws on a repeated key, so this relies on every enemy id
                    // being distinct.
                    _heroDotaDynamicData.Add(_data.dotaOppData[i][j].dynamicData.id, new HeroDotaDynamicData());
                    // If several enemies are bosses, the last one found across all waves is the
                    // one kept.
                    if (_data.dotaOppData[i][j].dynamicData.isBoss)
                    {
                        hero_dropGift = _data.dotaOppData[i][j];
                    }
                }
                enableIDs.Add(ids);
            }
            if (hero_dropGift != null)
            {
                // The boss takes one coin and one item from the totals before the rest is split
                // over the waves.
                if (coinCount > 0)
                {
                    _heroDotaDynamicData[hero_dropGift.dynamicData.id].dropCoin++;
                    coinCount--;
                }
                if (itemCount > 0)
                {
                    _heroDotaDynamicData[hero_dropGift.dynamicData.id].dropCount++;
                    itemCount--;
                }
            }

            var dotaCoins = new int[_data.dotaOppData.Count];
            var dotaItems = new int[_data.dotaOppData.Count];
            // Splits the remaining totals by wave with integer division. With 3 waves and 25 coins
            // the split is 25*1/10=2, 25*2/10=5 and 25-2-5=18, so the last wave takes the rounding
            // remainder. For four or more waves both arrays stay at zero.
            switch (_data.dotaOppData.Count)
            {
                case 1:
                    dotaCoins[0] = coinCount;
                    dotaItems[0] = itemCount;
                    break;
                case 2:
                    dotaCoins[0] = coinCount * 1 / 10;
                    dotaItems[0] = itemCount * 1 / 10;
                    dotaCoins[1] = coinCount - dotaCoins[0];
                    dotaItems[1] = itemCount - dotaItems[0];
                    break;
                case 3:
                    dotaCoins[0] = coinCount * 1 / 10;
                    dotaItems[0] = itemCount * 1 / 10;
                    dotaCoins[1] = coinCount * 2 / 10;
                    dotaItems[1] = itemCount * 2 / 10;
                    dotaCoins[2] = coinCount - dotaCoins[0] - dotaCoins[1];
                    dotaItems[2] = itemCount - dotaItems[0] - dotaItems[1];
                    break;
                default:
                    break;
            }

            for (i = 0; i < _data.dotaOppData.Count; i++)
            {
                for (int j = 0; j < dotaCoins[i]; j++)
                    _heroDotaDynamicData[enableIDs[i][UnityEngine.Random.Range(0, enableIDs[i].Count)]].dropCoin++;
                for (int j = 0; j < dotaItems[i]; j++)
                    _heroDotaDynamicData[enableIDs[i][UnityEngine.Random.Range(0, enableIDs[i].Count)]].dropCount++;
            }
        }

        // The simulator takes the QTE id from the camera test setting; otherwise it comes from the
        // QTE manager.
        if (GameConfig.ISSIMULATOR)
        {
            _qteId = DotaQteCameraControl.instance.iTestQteId;
        }
        else
        {
            _qteId = QTEManager.Instance.usingQteID;
            Log.Debug("--------------------- qte ID " + _qteId);
        }
        QteTplItem item2 = null;
        // An id of 0 means no QTE template, and then _canDoQteTimes becomes 0.
        if (_qteId != 0)
        {
            item2 = QTEManager.Instance.GetQteTplItem(_qteId);
        }
        if (item2 != null)
        {
            _canDoQteTimes = item2.num_times;

            // Damage values depend on both the template and the battle type.
            _qteHurt = QTEManager.Instance.GetQteHurt(item2, type);
            _qteSuperHurt = QTEManager.Instance.GetQteSuperHurt(item2, type);

            Log.Debug("----------qte item info ----- id :" + item2.id + " qte Effect :" + item2.str_fx_idle + " , " + item2.str_fx_qte + "," + item2.str_fx_hit + " _qteHurt : " + _qteHurt + "_qteSuperHurt : " + _qteSuperHurt);
        }
        else
        {
            _canDoQteTimes = 0;
        }
        LoginPrepareProgressPanel.Hide();


        // Runs last, after all hero ids, teams and drop data are in place.
        MatchManager.Init(false);
    }

    /// <summary>
    /// Sets the hero's OtherDotaData (hp, maxHp, mp, teamID holder). In a replay it copies hp,
    /// maxHp and mp from the recorded entry whose id matches, or starts empty when none matches.
    /// Outside replays, an existing object is kept only for Expedition, Snatch, GuildDota, Toturial
    /// and TeamCopy, so those modes start from the values already stored there. Every other case
    /// gets a fresh object.
    /// </summary>
    private void _BuildHeroOther(HeroData heroData)
    {
        if (isReplay)
        {
            var other = Array.Find(_data.replayData.other, o => { return o.id == heroData.dynamicData.id; });
            if (other != null)
            {
                heroData.dynamicData.other = new HeroDynamicData.OtherDotaData()
                {
                    hp = other.hp,
                    maxHp = other.maxHp,
                    mp = other.mp,
                };
            }
            else
            {
                heroData.dynamicData.other = new HeroDynamicData.OtherDotaData();
            }
        }
        else
        {
            if (heroData.dynamicData.other == null
                || type != DotaType.Expedition && type != DotaType.Snatch && type != DotaType.GuildDota && type != DotaType.Toturial && type!=DotaType.TeamCopy)
            {
                heroData.dynamicData.other = new HeroDynamicData.OtherDotaData();
            }
        }
    }

    /// <summary>
    /// Ascending comparison on queue; equal queues return 0, and List.Sort does not keep their
    /// input order.
    /// </summary>
    private int _SortHero(HeroData h1, HeroData h2)
    {
        if (h1.queue > h2.queue) return 1;
        if (h1.queue < h2.queue) return -1;
        return 0;
    }


    /// <summary>
    /// Marks the session as quitting and lets subscribers react.
    /// </summary>
    public void PreRemove()
    {
        _isQuit = true;
        if (onQuit != null)
        {
            onQuit();
        }
    }

    public override void OnRemove()
    {
        // After _data is set to null, every member that reads _data would throw, so the proxy must
        // not be used after removal.
        MatchManager.Clear();
        currentFullEnergyHeroIndex = -1;//新一关开始后重新获取大招能量满的武将
        _data = null;
        battleRecord = string.Empty;
        battleRecordKey = string.Empty;
    }

    /// <summary>
    /// Ends the current wave. It sets the over flag, may send a guide record and raises
    /// onCurrentOrderOver. It then stops for a finished game or a quick match. Otherwise it either
    /// gathers the drops and leaves on its own (replay or auto) or shows the continue tip for
    /// manual play.
    /// </summary>
    public void CurrentOrderOver()
    {
        _isCurrentOrderOver = true;

        _SendGuideRecord();

        if (onCurrentOrderOver != null)
        {
            onCurrentOrderOver();
        }

        if (_isGameOver)
        {
            return;
        }
        if (_isQuickMatch)
        {
            return;
        }
        SendNotification(GuideNotes.HIDE_TOTURIAL);

        if (isReplay || isAuto)
        {
            // The wait grows with the number of items still to pick: 5 items give 5*0.2+0.8 = 1.8
            // seconds. The count is read before PickUpAll.
            var stayAfterPickUp = ItemRewardDroper.GetPickUpNum() * 0.2f + 0.8f;
            ItemRewardDroper.PickUpAll();

            Engine.Instance.DoAfter(stayAfterPickUp, () =>
            {
                SendNotification(DotaNotes.DOTA_HIDE_NO_NEED_COMPONENT, false);
                MatchManager.instance.ExitOut();
            });
        }
        else
        {
            // In manual play the flow only continues once something else calls NextOrder.
            SendNotification(DotaNotes.DOTA_GOON_TIP);
        }
    }

    //发送新手指导的录像记录
    private void _SendGuideRecord()
    {
        // Maps "copy id_wave index" keys to guide actions; 15 entries for five copies and waves 0
        // to 2, rebuilt on every call.
        Dictionary<string, GuideActionRecord.GuideAction> guideActionDic = new Dictionary<string, GuideActionRecord.GuideAction>();
        guideActionDic.Add("100001001_" + 0, GuideActionRecord.GuideAction.Do_Not_Auto_1);
        guideActionDic.Add("100001001_" + 1, GuideActionRecord.GuideAction.Do_Do_You_Believe_Set_Auto_1);
        guideActionDic.Add("100001001_" + 2, GuideActionRecord.GuideAction.SetAuto_1);
        guideActionDic.Add("100001002_" + 0, GuideActionRecord.GuideAction.Do_Not_Auto_2);
        guideActionDic.Add("100001002_" + 1, GuideActionRecord.GuideAction.Do_Do_You_Believe_Set_Auto_2);
        guideActionDic.Add("100001002_" + 2, GuideActionRecord.GuideAction.SetAuto_2);
        guideActionDic.Add("100001003_" + 0, GuideActionRecord.GuideAction.Do_Not_Auto_3);
        guideActionDic.Add("100001003_" + 1, GuideActionRecord.GuideAction.Do_Do_You_Believe_Set_Auto_3);
        guideActionDic.Add("100001003_" + 2, GuideActionRecord.GuideAction.SetAuto_3);
        guideActionDic.Add("100001004_" + 0, GuideActionRecord.GuideAction.Do_Not_Auto_4);
        guideActionDic.Add("100001004_" + 1, GuideActionRecord.GuideAction.Do_Do_You_Believe_Set_Auto_4);
        guideActionDic.Add("100001004_" + 2, GuideActionRecord.GuideAction.SetAuto_4);
        guideActionDic.Add("100001005_" + 0, GuideActionRecord.GuideAction.Do_Not_Auto_5);
        guideActionDic.Add("100001005_" + 1, GuideActionRecord.GuideAction.Do_Do_You_Believe_Set_Auto_5);
        guideActionDic.Add("100001005_" + 2, GuideActionRecord.GuideAction.SetAuto_5);

        // Uses the wave index at the moment the wave ends, before NextOrder raises it.
        var key = BookManager.instance.currentCopyID + "_" + order;
        if (guideActionDic.ContainsKey(key))
        {
            Toturial.SendGuideActionRecord(guideActionDic[key]);
        }
    }


    public void NextOrder()
    {
        isHeroApproach = false;
        // Each new wave gets one QTE use, no matter what the template's num_times was.
        _canDoQteTimes = 1;
        // Moves on only when a later wave exists; on the last wave it logs an error and changes
        // nothing but the two resets above.
        if (_order < orderCount - 1)
        {
            // isTurning stays true for 0.2 seconds of the wave change.
            _isTurning = true;
            Engine.Instance.DoAfter(0.2f, () =>
            {
                _isTurning = false;
            });
            // _order is raised before NextRound and DOTA_NEXT_OPP, so listeners already see the
            // new wave's heroes, background and music.
            _order++;            
            MatchManager.instance.NextRound();
            SendNotification(DotaNotes.DOTA_NEXT_OPP);
            _isCurrentOrderOver = false;
        }
        else
        {
            Log.Error("Error: NextOrder");
        }
    }

    public void TimeOut()
    {
        Log.Debug("TimeOut" + type);
        _isTimeOut = true;
        if (onDotaTimeOut != null)
        {
            onDotaTimeOut();
        }
        // A timeout counts as a win only in Expedition battles and as a loss everywhere else.
        GameOver(type == DotaType.Expedition);
    }

    public void GameOver(bool isWin)
    {
        // Runs at most once; later calls, for example a timeout after a win, do nothing.
        if (_isGameOver)
        {
            return;
        }
        // Set before CurrentOrderOver, so that call raises its event and then returns early
        // without the pickup or continue handling.
        _isGameOver = true;
        CurrentOrderOver();
        MatchManager.instance.MatchOver();

        //帧
        process.frame = MatchManager.instance.frame;
        // process.time must already hold a start time in seconds. It is replaced by
        // ceil(realtimeSinceStartup) minus that value, so a start of 120 and a current time of
        // 185.3 give 186-120 = 66.
        process.time = (short)(Mathf.CeilToInt(Time.realtimeSinceStartup) - process.time);

        _isWin = isWin;
        // Only live quick matches record results; replays never add to replayDatas.
        if (_isQuickMatch && _data.replayData == null)
        {//存储战报
            if (_data.replayDatas == null)
            {
                _data.replayDatas = new List<MatchData>();
            }
            _data.replayDatas.Add(MatchManager.instance.match.GetMatchData());
            if (type == DotaType.GuildDota)
            {//公会战保存特殊数据，因为这个类型要计算总血量（而且发上去的数据已经是计完的了）

                if (_data.process == null)
                {
                    _data.process = new List<SpecialData>();
                }
                // GuildDota also stores the SpecialData snapshot built from process.
                _data.process.Add(BuildSpecialData());
            }

            //更新角色生命
            for (int i = 0; i < myHeroes.Count; i++)
            {
                // Finds the live Hero whose baseData is this exact HeroData object and copies its
                // current health and energy back into the data, so the next fight can start from
                // them.
                var hero = Hero.allHeros.Find(h => h.baseData == myHeroes[i]);
                myHeroes[i].dynamicData.other.maxHp = hero.maxHealth;
                myHeroes[i].dynamicData.other.hp = hero.health;
                myHeroes[i].dynamicData.other.mp = hero.energy;
            }
            for (int i = 0; i < currentOppHeroes.Count; i++)
            {
                var hero = Hero.allHeros.Find(h => h.baseData == currentOppHeroes[i]);
                currentOppHeroes[i].dynamicData.other.maxHp = hero.maxHealth;
                currentOppHeroes[i].dynamicData.other.hp = hero.health;
                currentOppHeroes[i].dynamicData.other.mp = hero.energy;
            }
        }
        SendNotification(DotaNotes.SHOW_DOTA_TOTURIAL, new object[] { AppearTime.DOTA_GAMEOVER, 1 });
        if (_isWin)
        {
            Audio.StopMusic();
            Audio.Play("Cheer", false);
        }
        else
        {
            Audio.StopMusic();
            Audio.Play("Fail", false);
        }
        // Recorded match type 99 also triggers the elite battle tutorial.
        if(data.replayData != null && data.replayData.type == 99)
            SendNotification(GuideNotes.SHOW_TOTURIAL,ToturialType.ELITEBATTLE);
        // Tutorial battles stop here; other types gather all drops after 0.2 seconds and send the
        // result notification after 2 seconds.
        if (type != DotaType.Toturial)
        {
            Engine.Instance.DoAfter(0.2f, () =>
            {
                SendNotification(DotaNotes.DOTA_PICK_ALL);
            });
            Engine.Instance.DoAfter(2, _ProcessGameOver);
        }
    }

    /// <summary>
    /// Sends the result notification for the battle type, or a single replay-over notification in a
    /// replay. A GuildDota battle with unplayed pairs left sends FIGHT_QUICK_MATCH_REPLAY_OVER
    /// instead of the guild result. Types not listed send nothing.
    /// </summary>
    private void _ProcessGameOver()
    {
        if (isReplay)
        {
            SendNotification(DotaNotes.DOTA_REPLAY_OVER);
        }
        else
        {
            switch (type)
            {
                case DotaType.Normal:
                case DotaType.Elite:
                    SendNotification(DotaNotes.COPY_DOTA_OVER);
                    break;
                
                case DotaType.TeamCopy:
                    SendNotification(DotaNotes.TEAM_COPY_DOTA_OVER);
                    break;
                    
                case DotaType.Expedition:
                    SendNotification(DotaNotes.EXPEDITION_DOTA_OVER);
                    break;
                case DotaType.PVP:
                    SendNotification(DotaNotes.PVP_DOTA_OVER);
                    break;
                case DotaType.GuildDota:
                    if (ExistUnProcessFight())
                    {
                        SendNotification(DotaNotes.FIGHT_QUICK_MATCH_REPLAY_OVER);
                    }
                    else
                    {
                        SendNotification(DotaNotes.GUILD_DOTA_OVER);
                    }
                    break;
                case DotaType.Prediction:
                case DotaType.Activity:
                    SendNotification(DotaNotes.ACTIVITY_DOTA_OVER);
                    break;
                case DotaType.Snatch:
                    SendNotification(DotaNotes.TREASURE_FIGHT_OVER);
                    break;
                default:
                    break;
            }
        }
    }

	//当前是否存在未处理的公会战，是否继续匹配敌手
	public bool ExistUnProcessFight()
	{
		// Looks from roundIndex onward for any round where both my data and the opponent's data
		// exist. Entries with a null side are skipped, and any type other than GuildDota returns
		// false.
		if (data.type == DotaType.GuildDota)
		{
			int fightCount = data.roundIndex;
			if (data.myDatas != null && fightCount < data.myDatas.Count)
			{
				for (int index = fightCount;index<data.myDatas.Count;index++)
				{
					// oppDatas is indexed with myDatas' range, so it must be at least as long.
					if (data.myDatas[index] != null && data.oppDatas[index] != null)
					{
						return true;

					}
				}
			}
		}
		return false;
	}



    public byte[] BuildDotaSaveData()
    {
        var dp = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
        // Saves only the current match, wrapped in a one-element array, in the same format
        // DeserializeDotaSaveData reads.
        var data = MatchManager.instance.match.GetMatchData();
        return SerializeDotaSaveData(new MatchData[] { data });
    }

    public static byte[] SerializeDotaSaveData(MatchData[] data)
    {
        ByteBuffer bf = new ByteBuffer();
        PackageConverter.ObjectToPackage(data, bf);
        // Rewinds before ToByteArray after writing, as DeserializeDotaSaveData does before
        // reading.
        bf.position = 0;
        return bf.ToByteArray();
    }

    public static MatchData[] DeserializeDotaSaveData(byte[] bytes)
    {
        ByteBuffer bf = new ByteBuffer();
        bf.PushByteArray(bytes);
        bf.position = 0;
        return PackageConverter.PackageToObject<MatchData[]>(bf);
    }

    /// <summary>
    /// Builds a Replay-type MutualDotaData from saved bytes and uses only the first match for the
    /// heroes, names and win flag. With relationWithMe false the attacker side is always shown as
    /// "mine". With true, the attacker side is shown when the local player is the attacker, and
    /// otherwise the sides and the win flag are swapped. The enemy list always holds a single wave.
    /// </summary>
    public static MutualDotaData BuildReplayMutualDotaData(byte[] bytes, bool relationWithMe = true)
    {
        var matchDatas = DeserializeDotaSaveData(bytes);
        var matchData = matchDatas[0];//新马快速竞技，这个参数为了不返到java做修改还是循环里赋值吧，其实目前没用

        var data = new MutualDotaData();
        data.isSimulation = false;
        data.type = DotaType.Replay;
        data.bgs = matchData.bgs;
        data.random = matchData.random;
        data.isAuto = true;
        // This flag also decides the team sign in OnRegister: false makes my team -1.
        data.useMyPerspective = relationWithMe ? PlayerManager.me.playerId == matchData.atkerID : true;
        if (data.useMyPerspective)
        {
            data.isAttkerWin = matchData.isAtkerWin;
            data.playerName1 = matchData.atkerName;
            data.playerName2 = matchData.dfserName;
            data.playerIcon1 = matchData.atkerIcon;
            data.playerIcon2 = matchData.dfserIcon;
            data.playerFrame1 = matchData.atkerFrame;
            data.playerFrame2 = matchData.dfserFrame;
            data.playerlevel1 = matchData.atkerLevel;
            data.playerlevel2 = matchData.dfserLevel;
            // Each recorded hero gets a cloned template HeroData holding the recorded dynamic
            // data, with equipment dynamic data placed by positionIndex.
            data.dotaMyData = new List<HeroDynamicData>(matchData.dotaAtkData).ConvertAll(d =>
            {
                var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;
                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });
                d.ownerID = matchData.atkerID;
                return hd;
            });
            data.dotaOppData = new List<List<HeroData>>();
            data.dotaOppData.Add(new List<HeroDynamicData>(matchData.dotaDfsData).ConvertAll(d =>
            {
                var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;
                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });
                return hd;
            }));
        }
        else
        {
            // From the defender's side the win flag is negated, so it still reports the outcome
            // for player 1.
            data.isAttkerWin = !matchData.isAtkerWin;
            data.playerName1 = matchData.dfserName;
            data.playerName2 = matchData.atkerName;
            data.playerIcon1 = matchData.dfserIcon;
            data.playerIcon2 = matchData.atkerIcon;
            data.playerFrame1 = matchData.dfserFrame;
            data.playerFrame2 = matchData.atkerFrame;
            data.playerlevel1 = matchData.dfserLevel;
            data.playerlevel2 = matchData.atkerLevel;
            data.dotaMyData = new List<HeroDynamicData>(matchData.dotaDfsData).ConvertAll(d =>
            {
                var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;
                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });
                // In both branches the own-side heroes get the attacker's id as ownerID.
                d.ownerID = matchData.atkerID;
                return hd;
            });
            data.dotaOppData = new List<List<HeroData>>();
            data.dotaOppData.Add(new List<HeroDynamicData>(matchData.dotaAtkData).ConvertAll(d =>
            {
                var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                hd.dynamicData = d;
                d.BuildEquipDynamicData(hd).ForEach(de =>
                {
                    hd.equips[de.positionIndex].dynamicData = de;
                });
                return hd;
            }));
        }

        data.replayData = matchData;
        // Keeps every decoded match, not only the first one used above.
        data.replayDatas = new List<MatchData>(matchDatas);
        return data;
    }

    private bool _isQuickMatch;

    public bool isQuickMatch
    {
        get
        {
            return _isQuickMatch;
        }
    }

    //随机将blue的值转换成指定的数值
    public short BuildResult(byte value)
    {
        // A positive value maps directly: factor 100 and value 3 give 100+3-1 = 102. A value of 0
        // gives a random number outside the range a positive value would produce.
        int result = 0;
        if (value <= 0)
        {//miss类型的屏蔽掉了结果为1的概率
            int buff = 1;
            // Normal and Elite widen the gap above factor from 1 to 3.
            if (_data.type == DotaType.Normal || _data.type == DotaType.Elite)
            {
                buff = 3;
            }

            // When factor is above 1, half of the 20 equally likely draws from -10 to 9 choose the
            // low band 0 to factor-2. The rest choose factor+buff to 19999, so with factor 100 in
            // Normal the result is 0 to 98 or 103 to 19999.
            if (_data.factor > 1 && UnityEngine.Random.Range(-10, 10) < 0)
            {
                result = UnityEngine.Random.Range(0, _data.factor - 1);
            }
            else 
            {
                result = UnityEngine.Random.Range(_data.factor + buff, 20000);
            }
        }
        else
        {
            result = _data.factor + value - 1;
        }
        return (short)result;
    }
}
