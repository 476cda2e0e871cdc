/*
 * Tracks per-lottery free draw state and the interstellar merchant offers, and reads the lottery
 * goods table. Two protocol listeners are added once by Init and removed by Clear. Each reply
 * replaces the stored state and then notifies the UI: 23001 through PureMVC notifications and
 * 23003 through the event manager. IsFree combines the stored wait time, the time it was received
 * and the remaining free count.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

// The lotteries: free counts and cool-downs (23001; its reply opens the lottery a caller asked for, lotteryTag), the interstellar merchant (23003), the lottery goods table.
public class LotteryGoodsManager
{
    public const string UPDATE_INTERSTELLAR_LOTTERY = "UPDATE_INTERSTELLAR_LOTTERY";

    /// <summary>
    /// Each value equals a LotteryId, so the lookups below cast between the two enums directly.
    /// </summary>
    public enum LotteryType
    {
        LOTTERY_GOLD = LotteryId.GOLD,
        LOTTERY_DIAMOND = LotteryId.MYSTERY,
        LOTTERY_SPECIAL = LotteryId.SPECIAL,
        LOTTERY_SOUL_BOX = LotteryId.BuySoul,
        LOTTERY_LIMITED_HERO = LotteryId.LimitedHero,
    }

    public class LotteryGoodsOther
    {
        public int lottery_FreeCount;
        public int lottery_Timestamp;      // seconds to the next free draw, counted from lottery_LocalTime
        public double lottery_LocalTime;   // server time the data came
    }

    private static LotteryGoodsManager _instance = new LotteryGoodsManager();
    public static LotteryGoodsManager Instance { get { return _instance; } }

    public bool isDrag;
    public int weeklyHeroId;
    public int diamondLotteryTimes;
    public int[] dailyHeroIds = new int[0];
    public int[] firstLotteryHeroIds = new int[0];

    /// <summary>
    /// Keyed by lottery id. Entries are created lazily by GetLotteryGoodsOtherById and overwritten
    /// wholesale by each 23001 reply.
    /// </summary>
    private readonly Dictionary<LotteryId, LotteryGoodsOther> _others = new Dictionary<LotteryId, LotteryGoodsOther>();
    private InterstellarLotteryDown[] _interstellar = new InterstellarLotteryDown[0];
    private bool _inited;

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<RequestLotteryData>>(23001, _OnLotteryData);
        ProtocolManager.AddListener<PtAction<InterstellarLotteryDownList>>(23003, _OnInterstellar);
    }

    /// <summary>
    /// Besides resetting the data, resetting _inited lets a later Init register the listeners
    /// again.
    /// </summary>
    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<RequestLotteryData>>(23001, _OnLotteryData);
        ProtocolManager.RemoveListener<PtAction<InterstellarLotteryDownList>>(23003, _OnInterstellar);
        _inited = false;
        _others.Clear();
        _interstellar = new InterstellarLotteryDown[0];
        dailyHeroIds = new int[0];
        firstLotteryHeroIds = new int[0];
        weeklyHeroId = diamondLotteryTimes = 0;
        isDrag = false;
    }

    public LotteryGoodsTplItem GetLotteryGoodsById(LotteryId id)
    {
        var items = TPLManager.instance.lotteryGoodsTplItems;
        return items == null ? null : Array.Find(items, l => l.id == (int)id);
    }

    public LotteryGoods GetLotteryGoodsByType(LotteryType type)
    {
        var tpl = GetLotteryGoodsById((LotteryId)type);
        if (tpl == null) return null;
        // Builds a fresh view object from the template row on each call; null when the table or
        // row is missing.
        return new LotteryGoods { Lottery_Id = tpl.id, Lottery_Name = tpl.name, Lottery_Intor = tpl.desc, Lottery_Icon = tpl.icon, Lottery_CostType = tpl.costType, Lottery_CostNum = tpl.costNum };
    }

    public LotteryGoodsOther GetLotteryGoodsOtherById(LotteryId id)
    {
        LotteryGoodsOther other;
        // A missing id gets a default entry with wait 0 and free count 0. IsFree then reports GOLD
        // as not free but any other id as free.
        if (!_others.TryGetValue(id, out other)) _others[id] = other = new LotteryGoodsOther { lottery_LocalTime = TimeManager.instance.systemTime };
        return other;
    }

    public LotteryGoodsOther GetLotteryGoodsOtherByType(LotteryType type)
    {
        return GetLotteryGoodsOtherById((LotteryId)type);
    }

    public bool IsFree(LotteryId id)
    {
        var other = GetLotteryGoodsOtherById(id);
        // The wait left is lottery_Timestamp minus the TimeManager interval since
        // lottery_LocalTime. With a wait of 600 and an interval of 200, 400 is left, so the draw
        // is not free. With an interval of 600, nothing is left and the draw passes this check.
        if (other.lottery_Timestamp - TimeManager.instance.GetTimeInterval(other.lottery_LocalTime) > 0) return false;
        // Only the gold lottery also needs a free count above zero; every other id is free once
        // its wait has run out.
        return id != LotteryId.GOLD || other.lottery_FreeCount > 0;
    }

    public bool IsLimitedFree(LotteryId id)
    {
        return IsFree(id);
    }

    /// <summary>
    /// Concatenates both pool arrays of every row of the type, in table order, keeping duplicates.
    /// The list is empty when the table is not loaded or no row matches.
    /// </summary>
    public List<int> GetPoolIds(int poolType)
    {
        var list = new List<int>();
        var items = TPLManager.instance.lotteryGoodsTplItems;
        if (items == null) return list;
        foreach (var it in items)
        {
            if (it.type != poolType) continue;
            if (it.poolIda != null) list.AddRange(it.poolIda);
            if (it.poolIdb != null) list.AddRange(it.poolIdb);
        }
        return list;
    }

    public InterstellarLotteryDown GetInterstellarDataByID(int id)
    {
        // Null when no entry has the id, including before any 23003 reply has arrived.
        return Array.Find(_interstellar, i => i.id == id);
    }

    private void _OnLotteryData(int errCode, RequestLotteryData down = null)
    {
        if (errCode != 0 || down == null) return;
        double now = TimeManager.instance.systemTime;
        // Only GOLD, MYSTERY and LimitedHero are replaced, all stamped with the same arrival time.
        // MYSTERY and LimitedHero get a free count of 1, so their freeness depends on the wait
        // alone.
        _others[LotteryId.GOLD] = new LotteryGoodsOther { lottery_FreeCount = down.freeCount, lottery_Timestamp = down.goldTimestamp, lottery_LocalTime = now };
        _others[LotteryId.MYSTERY] = new LotteryGoodsOther { lottery_FreeCount = 1, lottery_Timestamp = down.diamondTimestamp, lottery_LocalTime = now };
        _others[LotteryId.LimitedHero] = new LotteryGoodsOther { lottery_FreeCount = 1, lottery_Timestamp = down.limitedHeroTimestamp, lottery_LocalTime = now };
        weeklyHeroId = down.weeklyHeroId;
        diamondLotteryTimes = down.diamondLotteryTimes;
        dailyHeroIds = down.dailyHeroIds ?? new int[0];
        firstLotteryHeroIds = down.firstLotteryHeroIds ?? new int[0];
        // The flag and both notifications come after every field is set, so UPDATE_LOTTERY and
        // then SHOW_LOTTERY handlers read the new data.
        GetDataOnce.hadGetData_lottery = true;
        Facade.Instance.SendNotification(LotteryNotes.UPDATE_LOTTERY);
        Facade.Instance.SendNotification(LotteryNotes.SHOW_LOTTERY);
    }

    private void _OnInterstellar(int errCode, InterstellarLotteryDownList down = null)
    {
        if (errCode != 0 || down == null) return;
        _interstellar = down.InterstellarLotteryList ?? new InterstellarLotteryDown[0];
        EventManager.instance.DispatchEvent(this, UPDATE_INTERSTELLAR_LOTTERY);
    }
}
