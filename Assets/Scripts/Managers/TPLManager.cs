/*
 * Keeps the game's config tables as public arrays. Each array is first filled from
 * ScriptableObject assets under Resources, and later server replies overwrite it as a whole. Init
 * loads the assets once, registers one listener per reply code, resets isVersionChecked and then
 * requests the version list with 16000. The 16000 reply fills the in-memory version map and sets
 * isVersionChecked; SaveTplVersion writes that map to PlayerPrefs, and GetTplVersion reads it back
 * per table name. Replies whose row type differs from the table type pass through _Convert, which
 * copies public fields by name. The lookup helpers search whatever the arrays currently hold and
 * treat a null table as empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// Holds the config tables: loaded from the Resources assets "TPL/<TplClass>" and replaced by the
// server's 16xxx Update_*_tpl replies.
public class TPLManager : IManager
{
    /// <summary>
    /// PlayerPrefs key prefix, with one key per table: the prefix plus the tplName exactly as the
    /// server sent it.
    /// </summary>
    private const string VERSION_KEY = "tpl_version_";
    /// <summary>
    /// Created eagerly on first use of the type; the private constructor keeps it the only
    /// instance.
    /// </summary>
    private static TPLManager _instance = new TPLManager();
    public static TPLManager instance { get { return _instance; } }

    /// <summary>
    /// Init and Clear set this false. The 16000 handler sets it true whether the reply succeeded or
    /// carried an error code, so it means "the version reply has arrived", not "the versions were
    /// received".
    /// </summary>
    public bool isVersionChecked;

    /// <summary>
    /// Once Init has run, each array is non-null: a missing asset gives an empty array, and
    /// handlers store `down ?? new T[0]` or a _Convert result. heroTplItems, paramsTplItems,
    /// heroBgTplitmes, languageTplItem, announcementTplItems and productIdTplItems have no
    /// listener, so they only ever hold asset data.
    /// </summary>
    public GoodsEntity[] goodstplItems;
    public HeroTplItem[] heroTplItems;
    public EquipTplItem[] equipTplItems;
    public SkillTplItem[] skillTplItems;
    public EnchantingTplItem[] enchantingTplItems;
    public EquipColor[] equipColorTplItems;
    public HornList[] hornTplItems;
    public HeroToStone[] heroToStoneTplItems;
    public GuideHeroIdTPlItem[] guideHeroIdTplItems;
    public LotteryGoodsTplItem[] lotteryGoodsTplItems;
    public VipTplItem[] vipTplItems;
    public PlayerLevelUpTplItem[] playerLevelUpTplItems;
    public OpenLimitTplItem[] openLimitTplItems;
    public RewardItem[] pvpRewardTplItems;
    public ShopBossSpeakTplItem[] shopBossSpeakTplItems;
    public CoinExchangeItem[] coinExchangeItems;
    public PhyStrengthExchangeItem[] phyStrengthExchangeItems;
    public ShopCommodity[] shopCommodityTplItems;
    public Tasklist[] taskTplItems;
    public VIPIntroduction[] vipIntroductionTplItems;
    public ActivityRewardItem[] activityRewardTplItems;
    public EliteBreakTplItem[] eliteBreakTplItems;
    public Activity[] newActivityTplItems;
    public FlashCardTplItem[] flashCardTplItems;
    public SevenDaysTplItem[] sevenDaysTplItems;
    public QteTplItem[] qteTplItems;
    public BoxLotteryTplItem[] boxLotteryTplItems;
    public LotteryRewardPoolTplItem[] lotteryRewardPoolTplItem;
    public TipsTplItem[] tipsTplItems;
    public ParamsConfigTplItem[] paramsConfigTplItems;
    public ParamsTplItem[] paramsTplItems;
    public YellowVipTplItem[] yellowVipTplItems;
    public YellowVipUpgradeLvGiftTplItem[] yellowVipUpgradeLvGiftItems;
    public MineTplItem[] mineTplItems;
    public MineCommonTplItem[] mineCommonTplItem;
    public RecommodHeroTplItem[] recommondHeroTplItems;
    public LimitedRewardTplItem[] limitedRewardTplItems;
    public LimitedRankingTplItem[] limitedRankingTplItems;
    public GrowthFundTplItem[] growthFundTplItems;
    public SkinCommodity[] skinTpleItems;
    public UpgradeSkillCostItem[] upgradeSkillCostItems;
    public HeroBgTplItem[] heroBgTplitmes;
    public LanguageTplItem[] languageTplItem;
    public AnnouncementTplItem[] announcementTplItems;
    public ProductIdTplItem[] productIdTplItems;

    /// <summary>
    /// tplName -&gt; tplVersion taken from the last 16000 reply; a repeated name in one reply keeps
    /// its last entry.
    /// </summary>
    private readonly Dictionary<string, string> _versions = new Dictionary<string, string>();
    /// <summary>
    /// Holds the exact delegate instances passed to AddListener, so Clear can remove those same
    /// delegates. An empty list is also what lets Init register again.
    /// </summary>
    private readonly List<KeyValuePair<int, Delegate>> _listeners = new List<KeyValuePair<int, Delegate>>();
    /// <summary>
    /// Clear does not reset this flag or the arrays, so after Clear and Init the tables keep their
    /// latest server content instead of reloading the assets.
    /// </summary>
    private bool _loaded;

    private TPLManager() { }

    /// <summary>
    /// The handlers are registered before the 16000 request is sent, so they are in place when the
    /// reply arrives.
    /// </summary>
    public void Init()
    {
        if (!_loaded) _LoadAssets();
        // Handlers are registered only while the list is empty, so a second Init without Clear
        // adds no duplicate handlers that would apply each reply twice.
        if (_listeners.Count == 0)
        {
            _Listen<UpdateTplDown>(16000, _OnVersions);
            // Codes 16001–16003, 16019, 16041 and 16042 send a row type that differs from the
            // table's type and go through _Convert. The other codes store the reply array itself
            // as the table.
            _Listen<EnchantingTplDown>(16001, d => enchantingTplItems = _Convert<EnchantingTplDown, EnchantingTplItem>(d));
            _Listen<SkillTplDown>(16002, d => skillTplItems = _Convert<SkillTplDown, SkillTplItem>(d));
            _Listen<EquipTplDown>(16003, d => equipTplItems = _Convert<EquipTplDown, EquipTplItem>(d));
            _Listen<HeroToStone>(16004, d => heroToStoneTplItems = d);
            _Listen<HornList>(16005, d => hornTplItems = d);
            _Listen<GoodsEntity>(16006, d => goodstplItems = d);
            _Listen<EquipColor>(16008, d => equipColorTplItems = d);
            _Listen<GuideHeroIdTPlItem>(16009, d => guideHeroIdTplItems = d);
            _Listen<LotteryGoodsTplItem>(16010, d => lotteryGoodsTplItems = d);
            _Listen<VipTplItem>(16011, d => vipTplItems = d);
            _Listen<PlayerLevelUpTplItem>(16012, d => playerLevelUpTplItems = d);
            _Listen<OpenLimitTplItem>(16013, d => openLimitTplItems = d);
            _Listen<RewardItem>(16015, d => pvpRewardTplItems = d);
            _Listen<ShopBossSpeakTplItem>(16016, d => shopBossSpeakTplItems = d);
            _Listen<CoinExchangeItem>(16017, d => coinExchangeItems = d);
            _Listen<PhyStrengthExchangeItem>(16018, d => phyStrengthExchangeItems = d);
            _Listen<ShopCommodityTplDown>(16019, d => shopCommodityTplItems = _Convert<ShopCommodityTplDown, ShopCommodity>(d));
            _Listen<Tasklist>(16020, d => taskTplItems = d);
            _Listen<VIPIntroduction>(16021, d => vipIntroductionTplItems = d);
            _Listen<ActivityRewardItem>(16022, d => activityRewardTplItems = d);
            _Listen<EliteBreakTplItem>(16024, d => eliteBreakTplItems = d);
            _Listen<Activity>(16025, d => newActivityTplItems = d);
            _Listen<FlashCardTplItem>(16026, d => flashCardTplItems = d);
            _Listen<SevenDaysTplItem>(16027, d => sevenDaysTplItems = d);
            _Listen<QteTplItem>(16028, d => qteTplItems = d);
            _Listen<BoxLotteryTplItem>(16029, d => boxLotteryTplItems = d);
            _Listen<LotteryRewardPoolTplItem>(16030, d => lotteryRewardPoolTplItem = d);
            _Listen<TipsTplItem>(16031, d => tipsTplItems = d);
            _Listen<ParamsConfigTplItem>(16032, d => paramsConfigTplItems = d);
            _Listen<YellowVipTplItem>(16033, d => yellowVipTplItems = d);
            _Listen<YellowVipUpgradeLvGiftTplItem>(16034, d => yellowVipUpgradeLvGiftItems = d);
            _Listen<MineTplItem>(16035, d => mineTplItems = d);
            _Listen<MineCommonTplItem>(16036, d => mineCommonTplItem = d);
            _Listen<RecommodHeroTplItem>(16037, d => recommondHeroTplItems = d);
            _Listen<LimitedRewardTplItem>(16038, d => limitedRewardTplItems = d);
            _Listen<LimitedRankingTplItem>(16039, d => limitedRankingTplItems = d);
            _Listen<GrowthFundTplItem>(16040, d => growthFundTplItems = d);
            _Listen<SkinTplItem>(16041, d => skinTpleItems = _Convert<SkinTplItem, SkinCommodity>(d));
            _Listen<UpgradeSkillTplItem>(16042, d => upgradeSkillCostItems = _Convert<UpgradeSkillTplItem, UpgradeSkillCostItem>(d));
        }
        // Reset before sending, so the flag turns true only after this request's reply.
        isVersionChecked = false;
        ProtocolManager.instance.SendMessage(16000);
    }

    public void Clear()
    {
        // Unregisters exactly the handlers Init added. Tables and _loaded stay as they are.
        foreach (var l in _listeners) ProtocolManager.RemoveListener(l.Key, l.Value);
        _listeners.Clear();
        _versions.Clear();
        isVersionChecked = false;
    }

    /// <summary>
    /// Writes only the names present in _versions; a table missing from the last reply keeps
    /// whatever value PlayerPrefs already held.
    /// </summary>
    public void SaveTplVersion()
    {
        foreach (var v in _versions) PlayerPrefs.SetString(VERSION_KEY + v.Key, v.Value);
        PlayerPrefs.Save();
    }

    public string GetTplVersion(string tplName)
    {
        // Returns the empty string for a table whose version was never saved.
        return PlayerPrefs.GetString(VERSION_KEY + tplName, string.Empty);
    }

    public MineTplItem GetMineById(int id)
    {
        // Returns the first row with that id, or null when the table is null or has no match.
        return mineTplItems == null ? null : Array.Find(mineTplItems, m => m.id == id);
    }

    public RecommodHeroTplItem[] GetRecommondHeroByType(int type)
    {
        // Never returns null: no table or no match both give an empty array.
        return recommondHeroTplItems == null ? new RecommodHeroTplItem[0] : Array.FindAll(recommondHeroTplItems, r => r.type == type);
    }

    // the box's content: "goodsId,num" pairs (any separators)
    public List<ItemGoods> GetBoxLotteryItems(int boxId)
    {
        // Every row with boxId contributes, in table order. The list is empty when the table is
        // null or no row matches.
        var list = new List<ItemGoods>();
        if (boxLotteryTplItems == null) return list;
        foreach (var box in Array.FindAll(boxLotteryTplItems, b => b.id == boxId))
        {
            if (string.IsNullOrEmpty(box.content)) continue;
            // Each digit run is one number, and signs are not read: "1001,5;1002,3" gives
            // 1001,5,1002,3, which become the pairs (1001,5) and (1002,3); "-5" reads as 5.
            var numbers = Regex.Matches(box.content, @"\d+");
            // Needs i+1 < Count, so an odd trailing number is dropped: "1001,5,7" yields only
            // (1001,5).
            for (int i = 0; i + 1 < numbers.Count; i += 2)
            {
                var goods = new ItemGoods();
                // The count is cast to ushort, so 65536 becomes 0. A digit run beyond int range
                // makes int.Parse throw. The goods are added only when PackagingGoods returns
                // true.
                if (goods.PackagingGoods(int.Parse(numbers[i].Value), (ushort)int.Parse(numbers[i + 1].Value))) list.Add(goods);
            }
        }
        return list;
    }

    /// <summary>
    /// First looks in paramsTplItems by key. A missing table, a missing key or a value that is not
    /// an int (e.g. "abc") falls through to the paramsConfig lookup by flag, so a found 0 and "not
    /// found" both read as 0.
    /// </summary>
    public int GetIntParamsValue(string key)
    {
        if (paramsTplItems != null)
        {
            var item = Array.Find(paramsTplItems, p => p.key == key);
            int value;
            if (item != null && int.TryParse(item.value, out value)) return value;
        }
        return GetParamsIntValueByFlag(key);
    }

    public int GetParamsIntValueByFlag(string flag)
    {
        // Returns 0 when the table is null, the flag is absent, or its value does not parse as an
        // int.
        if (paramsConfigTplItems == null) return 0;
        var item = Array.Find(paramsConfigTplItems, p => p.flag == flag);
        int value;
        return item != null && int.TryParse(item.value, out value) ? value : 0;
    }

    private void _OnVersions(UpdateTplDown[] down)
    {
        // Null rows and rows with an empty tplName are skipped; the flag is set even for an empty
        // reply.
        foreach (var v in down)
            if (v != null && !string.IsNullOrEmpty(v.tplName)) _versions[v.tplName] = v.tplVersion;
        isVersionChecked = true;
    }

    /// <summary>
    /// Wraps a table setter in the protocol callback. A nonzero errCode leaves the table untouched.
    /// A null payload becomes an empty array, which empties that table.
    /// </summary>
    private void _Listen<T>(int code, Action<T[]> set)
    {
        PtAction<T[]> handler = (errCode, down) =>
        {
            // Only the 16000 handler reacts to an error, by still raising isVersionChecked.
            if (errCode != 0) { if (code == 16000) isVersionChecked = true; return; }
            set(down ?? new T[0]);
        };
        ProtocolManager.AddListener(code, handler);
        _listeners.Add(new KeyValuePair<int, Delegate>(code, handler));
    }

    /// <summary>
    /// Marked loaded before any load, so Init never runs it a second time.
    /// </summary>
    private void _LoadAssets()
    {
        _loaded = true;
        goodstplItems = _Load<GoodsTpl, GoodsEntity>(t => t.tpls);
        heroTplItems = _Load<HeroTpl, HeroTplItem>(t => t.tpls);
        equipTplItems = _Load<EquipTpl, EquipTplItem>(t => t.tpls);
        skillTplItems = _Load<SkillTpl, SkillTplItem>(t => t.tpls);
        enchantingTplItems = _Load<EnchantingTpl, EnchantingTplItem>(t => t.tpls);
        equipColorTplItems = _Load<ColorTpl, EquipColor>(t => t.tpls);
        hornTplItems = _Load<HornTpl, HornList>(t => t.tpls);
        heroToStoneTplItems = _Load<HeroToStoneTpl, HeroToStone>(t => t.tpls);
        guideHeroIdTplItems = _Load<GuideHeroIdTPl, GuideHeroIdTPlItem>(t => t.tpls);
        lotteryGoodsTplItems = _Load<LotteryGoodsTpl, LotteryGoodsTplItem>(t => t.tpls);
        vipTplItems = _Load<VipTpl, VipTplItem>(t => t.tpls);
        playerLevelUpTplItems = _Load<PlayerLevelUpTpl, PlayerLevelUpTplItem>(t => t.tpls);
        openLimitTplItems = _Load<OpenLimitTpl, OpenLimitTplItem>(t => t.tpls);
        pvpRewardTplItems = _Load<PvPRewardTpl, RewardItem>(t => t.rewardItemList);
        shopBossSpeakTplItems = _Load<ShopBossSpeakTpl, ShopBossSpeakTplItem>(t => t.tpls);
        coinExchangeItems = _Load<CoinExchange, CoinExchangeItem>(t => t.tpls);
        phyStrengthExchangeItems = _Load<PhyStrengthExchange, PhyStrengthExchangeItem>(t => t.tpls);
        shopCommodityTplItems = _Load<ShopCommodityTpl, ShopCommodity>(t => t.tpls);
        taskTplItems = _Load<TaskTpl, Tasklist>(t => t.tpls);
        vipIntroductionTplItems = _Load<VIPIntroductionTpl, VIPIntroduction>(t => t.tpls);
        activityRewardTplItems = _Load<ActivityReward, ActivityRewardItem>(t => t.tpls);
        eliteBreakTplItems = _Load<EliteBreakTpl, EliteBreakTplItem>(t => t.tpls);
        newActivityTplItems = _Load<ActivityTpl, Activity>(t => t.tpls);
        flashCardTplItems = _Load<FlashCardTpl, FlashCardTplItem>(t => t.tpls);
        sevenDaysTplItems = _Load<SevenDaysTpl, SevenDaysTplItem>(t => t.tpls);
        qteTplItems = _Load<QteTpl, QteTplItem>(t => t.tpls);
        boxLotteryTplItems = _Load<BoxLotteryTpl, BoxLotteryTplItem>(t => t.tpls);
        lotteryRewardPoolTplItem = _Load<LotteryRewardPoolTpl, LotteryRewardPoolTplItem>(t => t.tpls);
        tipsTplItems = _Load<TipsTpl, TipsTplItem>(t => t.tpls);
        paramsConfigTplItems = _Load<ParamsConfigTpl, ParamsConfigTplItem>(t => t.tpls);
        paramsTplItems = _Load<ParamsTpl, ParamsTplItem>(t => t.tpls);
        yellowVipTplItems = _Load<YellowVipTpl, YellowVipTplItem>(t => t.tpls);
        yellowVipUpgradeLvGiftItems = _Load<YellowVipUpgradeLvGiftTpl, YellowVipUpgradeLvGiftTplItem>(t => t.tpls);
        mineTplItems = _Load<MineTpl, MineTplItem>(t => t.tpls);
        mineCommonTplItem = _Load<MineCommonTpl, MineCommonTplItem>(t => t.tpls);
        recommondHeroTplItems = _Load<RecommondHeroTpl, RecommodHeroTplItem>(t => t.tpls);
        limitedRewardTplItems = _Load<LimitedRewardTpl, LimitedRewardTplItem>(t => t.tpls);
        limitedRankingTplItems = _Load<LimitedRankingTpl, LimitedRankingTplItem>(t => t.tpls);
        growthFundTplItems = _Load<GrowthFundTpl, GrowthFundTplItem>(t => t.tpls);
        skinTpleItems = _Load<SkinTpl, SkinCommodity>(t => t.tpls);
        // The asset holds UpgradeSkillTplItem rows and is converted exactly as the 16042 reply is,
        // so both sources produce UpgradeSkillCostItem rows.
        upgradeSkillCostItems = _Convert<UpgradeSkillTplItem, UpgradeSkillCostItem>(_Load<UpgradeSkillTpl, UpgradeSkillTplItem>(t => t.tpls));
        heroBgTplitmes = _Load<HeroBgTpl, HeroBgTplItem>(t => t.tpls);
        languageTplItem = _Load<LanguageTpl, LanguageTplItem>(t => t.tpls);
        announcementTplItems = _Load<AnnouncementTpl, AnnouncementTplItem>(t => t.tpls);
        productIdTplItems = _Load<ProductIdTpl, ProductIdTplItem>(t => t.tpls);
    }

    /// <summary>
    /// The path is "TPL/" plus the asset class name, e.g. GoodsTpl loads "TPL/GoodsTpl". A missing
    /// asset or a null row list both give an empty array.
    /// </summary>
    private static TItem[] _Load<TAsset, TItem>(Func<TAsset, TItem[]> items) where TAsset : ScriptableObject
    {
        var asset = Resources.Load<TAsset>("TPL/" + typeof(TAsset).Name);
        var result = asset == null ? null : items(asset);
        return result ?? new TItem[0];
    }

    // a reply row copied into the table row by field name (an item that already is a TTo stays)
    private static TTo[] _Convert<TFrom, TTo>(TFrom[] source) where TTo : new()
    {
        // A null source gives an empty array. A null element becomes a TTo with default fields.
        if (source == null) return new TTo[0];
        var result = new TTo[source.Length];
        // Only public instance fields count, not properties; a TTo field absent from TFrom keeps
        // its default.
        var toFields = typeof(TTo).GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < source.Length; i++)
        {
            if (source[i] is TTo same) { result[i] = same; continue; }
            var item = new TTo();
            if (source[i] != null)
                foreach (var f in toFields)
                {
                    // Searches the static type TFrom, so fields declared only on a subclass of the
                    // actual element are not found.
                    var from = typeof(TFrom).GetField(f.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (from == null) continue;
                    var value = from.GetValue(source[i]);
                    // Same or assignable types are set directly. A primitive pair such as short 7
                    // into an int field goes through Convert.ChangeType, which throws
                    // OverflowException when the value does not fit. Any other mismatch, e.g.
                    // string into int, leaves the field at its default.
                    if (value == null || f.FieldType.IsAssignableFrom(from.FieldType)) f.SetValue(item, value);
                    else if (f.FieldType.IsPrimitive && from.FieldType.IsPrimitive) f.SetValue(item, Convert.ChangeType(value, f.FieldType));
                }
            result[i] = item;
        }
        return result;
    }
}
