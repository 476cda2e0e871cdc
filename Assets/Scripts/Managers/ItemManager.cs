/*
 * Keeps the player's goods as a list of entries, one per goods id and get time, rebuilt from the
 * full list and patched by the change messages; each update raises UPDATE_BACKPACK. The goods
 * table in TPLManager answers the lookups for icons, types, forging materials and costs. The
 * forging checks walk an equipment's material tree against a count of what is held, and the expiry
 * helpers turn a goods' expire type and values into an end time against TimeManager. Init must run
 * before any message arrives, and Clear undoes it so a later Init registers again.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The backpack: the goods the player holds (15510 full list, 15140 changes) over the goods table.
public class ItemManager : IManager
{
    public const string UPDATE_BACKPACK = "UPDATE_BACKPACK";
    public const string STRENGTHEN_EQUIPMENT_FORGING_SUCCESS = "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS";
    public const string STRENGTHEN_EQUIPMENT_FORGING_FAILED = "STRENGTHEN_EQUIPMENT_FORGING_FAILED";
    /// <summary>
    /// Seconds in one day, used to turn day counts in expire values into end times.
    /// </summary>
    private const int DAY = 24 * 3600;
    /// <summary>
    /// Used as the sweep goods' id when the params table's "wipe_goods_id" flag reads 0.
    /// </summary>
    private const int DEFAULT_WIPE_GOODS_ID = 40001;

    private static ItemManager _instance = new ItemManager();
    public static ItemManager instance { get { return _instance; } }

    public List<ItemGoods> goods = new List<ItemGoods>();
    public int curEquipPos;
    /// <summary>
    /// Keeps Init from adding the listeners twice; Clear resets it.
    /// </summary>
    private bool _inited;

    /// <summary>
    /// Indexed by quality minus one; GetGradeColor clamps into this range.
    /// </summary>
    private static readonly Color[] _gradeColors =
    {
        new Color(1f, 1f, 1f), new Color(0.2f, 0.86f, 0.2f), new Color(0.2f, 0.6f, 1f),
        new Color(0.75f, 0.3f, 1f), new Color(1f, 0.6f, 0.1f), new Color(1f, 0.2f, 0.2f),
    };

    private ItemManager() { }

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<ItemData>>(15510, _OnItemData);
        ProtocolManager.AddListener<PtAction<BackPackChange>>(15140, _OnBackPackChange);
        ProtocolManager.AddListener<PtAction<EquipmentForgingRsult>>(15534, _OnForgingResult);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<ItemData>>(15510, _OnItemData);
        ProtocolManager.RemoveListener<PtAction<BackPackChange>>(15140, _OnBackPackChange);
        ProtocolManager.RemoveListener<PtAction<EquipmentForgingRsult>>(15534, _OnForgingResult);
        _inited = false;
        goods = new List<ItemGoods>();
        curEquipPos = 0;
    }

    public GoodsEntity GetGoodsEntity(int id)
    {
        var items = TPLManager.instance.goodstplItems;
        // Gives null when the table is not loaded yet or no row has the id.
        return items == null ? null : Array.Find(items, g => g.id == id);
    }

    public GoodsEntity[] GetGoodsEntityList(ItemGoods.GoodsType type)
    {
        var items = TPLManager.instance.goodstplItems;
        return items == null ? new GoodsEntity[0] : Array.FindAll(items, g => g.type == (int)type);
    }

    public string GetIconFromId(int id)
    {
        var entity = GetGoodsEntity(id);
        // An unknown id gives its own number as the icon name.
        return entity != null ? entity.icon : id.ToString();
    }

    public Color GetGradeColor(int quality)
    {
        // Example: quality 0 or below uses the first entry, quality 3 the third, and quality 7 or
        // above the sixth and last.
        int i = quality - 1;
        if (i < 0) i = 0;
        if (i >= _gradeColors.Length) i = _gradeColors.Length - 1;
        return _gradeColors[i];
    }

    public string GetHeroGradeFrame(int grade)
    {
        // The hero's grade colour number is padded to two digits, so colour 3 gives
        // "bk_yingxiong_03".
        return "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(grade).ToString().PadLeft(2, '0');
    }

    public int GetGoodsNum(int id)
    {
        int num = 0;
        foreach (var g in goods)
            if (g.goodsId == id) num += g.num;
        return num;
    }

    public ItemGoods GetGoods(int id)
    {
        return goods.Find(g => g.goodsId == id);
    }

    public ItemGoods GetGoods(int id, int getTime)
    {
        // Falls back to any entry of the id when none has that get time.
        return goods.Find(g => g.goodsId == id && g.getTime == getTime) ?? GetGoods(id);
    }

    public List<ItemGoods> GetGoodsByType(ItemGoods.GoodsType type)
    {
        // ALL hands back a copy of the list, so the caller can change it without touching the
        // backpack.
        return type == ItemGoods.GoodsType.ALL ? new List<ItemGoods>(goods) : goods.FindAll(g => g.goodsType == type);
    }

    public Dictionary<int, int> GetGoodsIdAndNumDict()
    {
        var dict = new Dictionary<int, int>();
        foreach (var g in goods)
        {
            int n;
            dict.TryGetValue(g.goodsId, out n);
            // A missing key reads as 0, so entries of the same id add up.
            dict[g.goodsId] = n + g.num;
        }
        return dict;
    }

    // soul stones that stand for any hero: chips not bound to a hero (a hero's own stones name him in their subtype)
    public int GetAllPowerfulSoulStoneNum()
    {
        int num = 0;
        foreach (var g in goods)
            if (g.goodsEntity != null && g.goodsType == ItemGoods.GoodsType.CHIPS && g.goodsEntity.subtype == 0) num += g.num;
        return num;
    }

    public int GetWipeGoodsNum()
    {
        int id = TPLManager.instance.GetParamsIntValueByFlag("wipe_goods_id");
        // An unset flag reads as 0, which picks the default id.
        return GetGoodsNum(id != 0 ? id : DEFAULT_WIPE_GOODS_ID);
    }

    public int GetEquipmentGoodsId(int heroId, int pos)
    {
        // the goods of the equipment the hero wears next (the worn one's next grade)
        var equip = HeroManager.instance.GetEquipData(heroId, pos);
        if (equip == null || equip.dynamicData == null) return 0;
        // A set template id on the worn equipment wins; otherwise the template's next grade is
        // used, and 0 means nothing to look for.
        if (equip.dynamicData.tplID != 0) return equip.dynamicData.tplID;
        var next = equip.nextTpl;
        return next != null ? next.id : 0;
    }

    public bool IfHasEquipment(int heroId, int pos)
    {
        int id = GetEquipmentGoodsId(heroId, pos);
        return id != 0 && GetGoodsNum(id) > 0;
    }

    public bool IsForgingLevelEnough(int heroId, int pos)
    {
        var hero = HeroManager.instance.GetAllHeroByPetid(heroId);
        var equip = HeroManager.instance.GetEquipData(heroId, pos);
        if (hero == null || hero.dynamicData == null || equip == null) return false;
        var tpl = HeroManager.instance.GetEquipTpl(GetEquipmentGoodsId(heroId, pos));
        // A goods with no equipment template passes; otherwise the hero's level must reach its
        // forging level.
        return tpl == null || hero.dynamicData.level >= tpl.forginglevel;
    }

    public bool IsForgingGradeEnough(int heroId, int pos)
    {
        var hero = HeroManager.instance.GetAllHeroByPetid(heroId);
        var equip = HeroManager.instance.GetEquipData(heroId, pos);
        if (hero == null || hero.dynamicData == null || equip == null || equip.dynamicData == null) return false;
        // The hero's grade must reach the grade stored on the worn equipment.
        return hero.dynamicData.grade >= equip.dynamicData.grade;
    }

    public bool IsForgingMaterialsEnough(int heroId, int pos)
    {
        int id = GetEquipmentGoodsId(heroId, pos);
        return id != 0 && IsForgingMaterialsEnough(id, GetGoodsIdAndNumDict(), 1);
    }

    // enough to forge `count` of the goods, materials first from the stock, a missing one forged from its own materials
    public bool IsForgingMaterialsEnough(int goodsId, Dictionary<int, int> stock, int count)
    {
        // The walk takes counts out of the stock it is given, so a caller that checks several
        // goods against one dictionary sees earlier checks' use, and must pass a fresh one from
        // GetGoodsIdAndNumDict to start over.
        return _FindMissing(goodsId, stock, count, 0) == 0;
    }

    public int GetOneNotEnoughMaterials(int goodsId)
    {
        // Gives 0 when everything is there, else the id of the first material that is short.
        return _FindMissing(goodsId, GetGoodsIdAndNumDict(), 1, 0);
    }

    // the forge screen passes the goods entities of its forging chain
    public bool IsForgingMaterialsEnough(GoodsEntity entity, Dictionary<int, int> stock, int count)
    {
        return entity != null && IsForgingMaterialsEnough(entity.id, stock, count);
    }

    public int GetOneNotEnoughMaterials(GoodsEntity entity)
    {
        return entity == null ? 0 : GetOneNotEnoughMaterials(entity.id);
    }

    public int GetForgingCost(GoodsEntity entity)
    {
        return entity == null ? 0 : entity.forgingCost;
    }

    public bool IsForgingCostEnough(GoodsEntity entity)
    {
        // Coin only; a null entity costs 0 and always passes.
        return PlayerManager.me.playerCoin >= GetForgingCost(entity);
    }

    public bool IsForgingAble(GoodsEntity entity)
    {
        return entity != null && entity.forgingMaterials != null && entity.forgingMaterials.Length > 0;
    }

    public int GetForgingCost(int goodsId)
    {
        var entity = GetGoodsEntity(goodsId);
        return entity == null ? 0 : entity.forgingCost;
    }

    public bool IsForgingCostEnough(int goodsId)
    {
        return PlayerManager.me.playerCoin >= GetForgingCost(goodsId);
    }

    public List<int> GetCanForingEquipIds(int goodsId)
    {
        var list = new List<int>();
        var items = TPLManager.instance.goodstplItems;
        if (items == null) return list;
        foreach (var g in items)
            if (g.forgingMaterials != null && Array.Exists(g.forgingMaterials, m => m.goodsId == goodsId)) list.Add(g.id);
        return list;
    }

    public bool IsExpired(int goodsId)
    {
        var entity = GetGoodsEntity(goodsId);
        if (entity == null) return false;
        return IsExpired((ItemGoods.GoodsExpireType)entity.expire_type, TimeManager.instance.systemTime, entity.expire_time);
    }

    public bool IsExpired(ItemGoods.GoodsExpireType type, int getTime, int[] expireTime)
    {
        // An end time at or before now counts as expired; types with no end never expire.
        return _ExpireAt(type, getTime, expireTime) <= TimeManager.instance.systemTime;
    }

    public int LastTime(ItemGoods.GoodsExpireType type, int getTime, int[] expireTime)
    {
        long end = _ExpireAt(type, getTime, expireTime);
        // Types with no end report the largest int as the time left.
        if (end == long.MaxValue) return int.MaxValue;
        // Time left in seconds, never below 0.
        return (int)Math.Max(0, end - TimeManager.instance.systemTime);
    }

    private long _ExpireAt(ItemGoods.GoodsExpireType type, int getTime, int[] expireTime)
    {
        // Only the first expire value is read; a null or empty array reads as 0.
        int value = expireTime != null && expireTime.Length > 0 ? expireTime[0] : 0;
        switch (type)
        {
            case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FIX_DATE: return value;
            // Days are widened to long before multiplying, so large day counts cannot overflow
            // int. Example: got at 1000 with value 2 ends at 1000 + 2 × 86400 = 173800.
            case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FROM_CREATING: return getTime + (long)value * DAY;
            case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FROM_OPEN_DAY_OR_DUPLICATED: return TimeManager.instance.OpenServerTime + (long)value * DAY;
            // A value of 0 or below still counts as one day after the get time.
            case ItemGoods.GoodsExpireType.EXPIRE_TYPE_NTH_REFRESH_POINT: return getTime + (long)Math.Max(1, value) * DAY;
            // Unknown types end at long.MaxValue, so they never expire.
            default: return long.MaxValue;
        }
    }

    private int _FindMissing(int goodsId, Dictionary<int, int> stock, int count, int depth)
    {
        var entity = GetGoodsEntity(goodsId);
        // A goods with no forging materials gives its own id back.
        if (entity == null || entity.forgingMaterials == null || entity.forgingMaterials.Length == 0) return goodsId;
        foreach (var m in entity.forgingMaterials)
        {
            // Example: a goods needing 2 of A, asked for 3, needs 6; holding 4 takes all 4, leaves
            // A at 0 in the stock and 2 still short, so A's own materials are walked for 2 more.
            int need = m.num * count;
            int have;
            stock.TryGetValue(m.goodsId, out have);
            int used = Math.Min(have, need);
            // The stock is lowered before going deeper, so a material shared by two branches is
            // not counted twice.
            stock[m.goodsId] = have - used;
            need -= used;
            if (need == 0) continue;
            // A shortfall that cannot be forged, or that sits more than eight levels down, is
            // reported as that material's id.
            if (depth > 8 || !IsForgingAble(GetGoodsEntity(m.goodsId))) return m.goodsId;
            int missing = _FindMissing(m.goodsId, stock, need, depth + 1);
            // The first missing id found ends the walk; the rest of the materials are left
            // unchecked.
            if (missing != 0) return missing;
        }
        return 0;
    }

    private void _OnItemData(int errCode, ItemData down = null)
    {
        if (errCode != 0 || down == null) return;
        // A full list replaces the backpack outright; goods without expiry get time 0.
        goods = new List<ItemGoods>();
        if (down.goodsArray != null)
            foreach (var g in down.goodsArray) _Add(g.goodsId, g.goodsNum, 0);
        if (down.goodsArrayExpire != null)
            foreach (var g in down.goodsArrayExpire) _Add(g.goodsId, g.goodsNum, g.time);
        EventManager.instance.DispatchEvent(this, UPDATE_BACKPACK);
    }

    private void _OnForgingResult(int errCode, EquipmentForgingRsult down = null)
    {
        // Only the error code decides which event goes out; the reply body is not read.
        EventManager.instance.DispatchEvent(this, errCode == 0 ? STRENGTHEN_EQUIPMENT_FORGING_SUCCESS : STRENGTHEN_EQUIPMENT_FORGING_FAILED);
    }

    // each entry is the new count of that goods (0 removes it)
    private void _OnBackPackChange(int errCode, BackPackChange down = null)
    {
        // Only the goods with a time are read, so only entries matching on both id and get time
        // are replaced.
        if (errCode != 0 || down == null || down.goodsArrayExpire == null) return;
        foreach (var g in down.goodsArrayExpire)
        {
            // The old entry for that id and time is dropped first, so the new count replaces it
            // rather than adding to it.
            goods.RemoveAll(it => it.goodsId == g.goodsId && it.getTime == g.time);
            if (g.goodsNum > 0) _Add(g.goodsId, g.goodsNum, g.time);
        }
        EventManager.instance.DispatchEvent(this, UPDATE_BACKPACK);
    }

    private void _Add(int goodsId, ushort num, int time)
    {
        var item = new ItemGoods();
        // When PackagingGoods returns false, only the id is set on the entry.
        if (!item.PackagingGoods(goodsId, num)) item.goodsId = goodsId;
        item.getTime = time;
        goods.Add(item);
    }
}
