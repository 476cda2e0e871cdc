/*
 * Reads the shop commodity table and keeps per-shop, per-commodity counts set by callers. Clear
 * empties the counts; Init does nothing.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The shops' commodities (the shop commodity table) and the counts bought of each.
public class ShopGoodsManager : IManager
{
    private static ShopGoodsManager _instance = new ShopGoodsManager();
    public static ShopGoodsManager instance { get { return _instance; } }

    private readonly Dictionary<long, int> _boughtCounts = new Dictionary<long, int>();

    private ShopGoodsManager() { }

    public void Init() { }

    public void Clear()
    {
        _boughtCounts.Clear();
    }

    public global::ShopCommodity GetCommodityById(int id)
    {
        var items = TPLManager.instance.shopCommodityTplItems;
        return items == null ? null : Array.Find(items, c => c.commodity_id == id);
    }

    public int GetCommodityCount(int shopType, int commodityId)
    {
        int n;
        // The key packs shopType into the high 32 bits and commodityId, as unsigned, into the low
        // 32. Shop 2 with commodity 7 gives 8589934599. Without a stored count, the table's
        // goods_num is returned, or 0 when the commodity is unknown.
        if (_boughtCounts.TryGetValue(((long)shopType << 32) | (uint)commodityId, out n)) return n;
        var c = GetCommodityById(commodityId);
        return c != null ? c.goods_num : 0;
    }

    public void SetCommodityCount(int shopType, int commodityId, int count)
    {
        _boughtCounts[((long)shopType << 32) | (uint)commodityId] = count;
    }

    // the first shop that sells the goods
    public ShopCommodity.ShopType GetShopTypeOfGoods(GoodsEntity goods)
    {
        var items = TPLManager.instance.shopCommodityTplItems;
        // Matches the goods id against type_id and takes the first row in table order; a null
        // goods or a missing table gives SHOP_NONE.
        var c = goods == null || items == null ? null : Array.Find(items, it => it.type_id == goods.id);
        return c == null ? ShopCommodity.ShopType.SHOP_NONE : (ShopCommodity.ShopType)c.shoptype;
    }

    public string GetShopNameByShopType(ShopCommodity.ShopType type)
    {
        // The text key is "shop_name_" followed by the shop type's number.
        return OTManager.Get("shop_name_" + (int)type);
    }
}
