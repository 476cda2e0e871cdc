/*
 * ScriptableObject asset storing shop commodity rows. Shop type, flag and currency are kept as
 * bytes, and the nested enums give their meaning: ShopType runs from NotShop = 0 to Interstellar =
 * 8, CommidityFlag from 0 to 3, and CurrencyType starts at Gold = 1 and ends at RMB = 6. isBuy
 * starts false in each row, and extra_rewards holds index and count pairs.
 */
using UnityEngine;
using System;

public class ShopCommodityTpl : ScriptableObject
{
    public ShopCommodity[] tpls;
}

[Serializable]
 public class ShopCommodity
{
    public enum ShopType{
        NotShop=0,
		None=1,//通用商店
		Guild,//公会商店
		Expedition,//远征商店
		PVP,//pvp商店
		Recharge,//充值商店
		Mystery,//神秘商店
		Black,//黑市商店
        Interstellar,//星际商店
        /// <summary>
        /// These are aliases only: each shares a value with a shop above, so any alias casts to the
        /// same shop, and ToString on a shared value may return any one of its names.
        /// </summary>
        SHOP_NONE = NotShop, TYPE_QH_FD = Mystery, TYPE_WL_GD = Black, TYPE_XC_YM = Interstellar,
        SHOPTYPE_NONE = NotShop, Normal = None, NORMAL = None, TYPE_NORMAL = None, GUILD = Guild, ARENA = PVP, Diamond = Recharge,
        MysteryShop = Mystery, MYSTERYSHOP = Mystery, SuperShop = Mystery, SHOPTYPE_MYSTERY = Mystery, range = Mystery,
        BLACK = Black, BlackShop = Black, BLACKMARKET = Black, SHOPTYPE_HELL = Black, dota = Black,
        INTERSTELLAR_LOTTERY = Interstellar, SHOPTYPE_UFO = Interstellar,
    }
#region 商品标志栏优先级 1优惠 2新品 3热卖
    /// <summary>
    /// 1 优惠
    /// 2 新品
    /// 3 热卖
    /// </summary>
    public enum CommidityFlag
    {
        None = 0,
        Discount,
        New,
        Hot
    }
#endregion
    
    public enum CurrencyType
    {
        Gold = 1, //金币
        Diamond,  //钻石
        GuildPoint,//公会积分
        ExpeditionPoint,//远征积分
        PVPPoint,//pvp积分
        RMB,//人民币
    }
    public int commodity_id;
    public int type_id;
    public string commodity_name;
    public byte shoptype;
    public byte commidity_flag;
    public byte currency_type;
    public int price;
    public int discount;
    public int goods_num;
    /// <summary>
    /// Defaults to false for each new row unless the asset data sets it.
    /// </summary>
    public bool isBuy = false;
    [Serializable]
    public class ExtraRewards
    {
        public int index;
        public int rewardsNum;
    }
    public ExtraRewards[] extra_rewards;
    public string icon_url;
}
