/*
 * Fills the tip from a server commodity item and its shop table row: name with count, icon, price
 * after any discount, owned count and description. TipInfo keeps the item and the computed price.
 * _OnClickBuy checks that price against the player's money of the row's currency and either shows
 * a shortfall message or sends BUY_COMMODITY with the item's id and count. Closing is a
 * notification to the owner of the panel.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

// The tip of a shop commodity (GUI_ShopCommodityTip): what it is, its price, how many the player owns; Buy buys it.
public class ShopCommodityTip : Panel
{
    private Layout_ShopCommodityTip _mLayout;
    private ShopCommodityItem _item;
    private int _cost;

    private Layout_ShopCommodityTip _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_ShopCommodityTip>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnBuy).onClick += _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.btnBuy).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_layout.btnClose).onClick -= _OnClickClose;
        _item = null;
    }

    public void TipInfo(ShopCommodityItem item)
    {
        _item = item;
        // A null item, or one with no table row, leaves the labels showing what they showed
        // before.
        if (item == null) return;
        global::ShopCommodity tpl = ShopGoodsManager.instance.GetCommodityById(item.commodityId);
        if (tpl == null) return;
        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(tpl.type_id);
        // A count above 1 adds a suffix: 3 of an item reads "name x3".
        _layout.commodityName.text = item.count > 1 ? tpl.commodity_name + " x" + item.count : tpl.commodity_name;
        UIUtil.SetItemSprite(_layout.commodityIcon, _layout.commodityBorder, _layout.commodityPart, goods);
        // The discount is a percentage and is truncated: cost 199 at 75 gives 149.25, shown as
        // 149.
        int cost = tpl.commidity_flag == (byte)global::ShopCommodity.CommidityFlag.Discount ? (int)(item.cost * (tpl.discount / 100f)) : item.cost;
        // _OnClickBuy compares money against this discounted price.
        _cost = cost;
        _layout.moneyNum.text = cost.ToString();
        _layout.moneyIcon.spriteName = _CurrencySprite(tpl.currency_type);
        _layout.OwnNum.text = goods != null ? ItemManager.instance.GetGoodsNum(goods.id).ToString() : "0";
        _layout.commodityIntro.Clear();
        string desc = goods != null ? goods.desc1 : string.Empty;
        _layout.commodityIntro.Add(desc);
        if (_layout.descBackground != null && _layout.commodityIntro.textLabel != null)
            _layout.descBackground.height = _layout.commodityIntro.textLabel.height + _layout.AddBgSpacing;
    }

    private static string _CurrencySprite(int currencyType)
    {
        // Types 2 to 5 have their own sprites. Any other type, including 1, uses the default.
        switch (currencyType)
        {
            case 2: return "pt_zuanshi";
            case 3: return "pt_gonghuibi";
            case 4: return "pt_yuanzhengbi";
            case 5: return "pt_jingjibi";
            default: return "pt_jinbi";
        }
    }

    // the money of the commodity's currency is checked before buying, as the list marks a price the player can't pay
    private void _OnClickBuy(GameObject go)
    {
        if (_item == null) return;
        global::ShopCommodity tpl = ShopGoodsManager.instance.GetCommodityById(_item.commodityId);
        // With no table row, the money check is skipped and the request is still sent.
        if (tpl != null && _Money(tpl.currency_type) < _cost)
        {
            // Diamond and gold shortfalls open their alerts. Other currencies get a short hint.
            if (tpl.currency_type == (byte)global::ShopCommodity.CurrencyType.Diamond) Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough("");
            else if (tpl.currency_type == (byte)global::ShopCommodity.CurrencyType.Gold) Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough("");
            else Hint.Show(OTManager.Get("shop_point_not_enough"));
            return;
        }
        IDictionary<string, int> args = new Dictionary<string, int>();
        args["commodityId"] = _item.commodityId;
        // The item's count is bought as one unit, the same count the name shows.
        args["commodityNum"] = _item.count;
        SendNotification("BUY_COMMODITY", args);
    }

    private static int _Money(int currencyType)
    {
        PlayerData me = PlayerManager.me;
        switch (currencyType)
        {
            case 1: return me.playerCoin;
            case 2: return me.playerDiamond;
            case 3: return me.playerContribute;
            case 4: return me.playerExpeditionPoints;
            case 5: return me.playerPVPPoints;
            // An unknown currency returns the largest int, so the money check never stops the
            // purchase.
            default: return int.MaxValue;
        }
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification("HIDE_SHOP_GOODS_TIPS_PANEL");
    }
}
