/*
 * Shows one shop's goods. Setting ShopTYPE clears the old list and grid, then asks for the new
 * list through a notification. A commodity-list reply for the current shop type is stored, and
 * UpdateShop fills the two-column grid with CommodityItem cells. A successful refresh reply does
 * not redraw directly; it asks for the list again, so every redraw goes through _OnCommodityList.
 * The shown currency comes from the first listed commodity, so it stays gold until a list arrives.
 */
using System.Collections.Generic;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The shop screen (GUI_Shop): the commodities the server lists for the shop type, the player's money of that shop's
// currency, refresh, paging, and the shop keeper's line. Buying goes through the tip panel (SHOW_SHOP_GOODS_TIPS_PANEL).
public class ShopPanel : Panel
{
    /// <summary>
    /// Listened to in _Init and removed in _Dispose: the first code's reply carries a
    /// ShopCommodityList, the second's only an error code.
    /// </summary>
    private const int CODE_COMMODITY_LIST = 15513;
    private const int CODE_REFRESH = 15521;
    /// <summary>
    /// Cells per row, used both for UpdateShop's row count and for the empty grid reset in
    /// ShopTYPE.
    /// </summary>
    private const int COLUMNS = 2;

    private Layout_ShopPanel _mLayout;
    private global::ShopCommodity.ShopType _shopType;
    private ShopCommodityList _list;

    /// <summary>
    /// Fetched from the same GameObject once on first use; every widget accessor below goes through
    /// it.
    /// </summary>
    private Layout_ShopPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_ShopPanel>();
            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.btnClose; } }
    public UIButton btnWebClose { get { return _layout.btnWebClose; } }
    public UIButton RefreshBtn { get { return _layout.RefreshBtn; } }
    public UIButton upBtn { get { return _layout.upBtn; } }
    public UIButton nextBtn { get { return _layout.nextBtn; } }
    public PhalanxBox m_PhalanxBox { get { return _layout.m_PhalanxBox; } }
    public UILabel m_lapShopName { get { return _layout.m_lapShopName; } }
    public UISprite m_spCurrencyType { get { return _layout.m_spCurrencyType; } }
    public UILabel m_labCurrencyNum { get { return _layout.m_labCurrencyNum; } }
    public UILabel m_labUpdateTime { get { return _layout.m_labUpdateTime; } }
    public GameObject m_objSpeak { get { return _layout.m_objSpeak; } }
    public UIScrollView m_ScrollView { get { return _layout.m_ScrollView; } }

    public global::ShopCommodity.ShopType ShopTYPE
    {
        get { return _shopType; }
        // The order matters: _shopType is set before ShowBossSpeaking reads it, and _list is
        // cleared so UpdateShop draws nothing and the currency falls back until the new type's
        // reply comes.
        set
        {
            _shopType = value;
            _list = null;
            m_lapShopName.text = ShopGoodsManager.instance.GetShopNameByShopType(value);
            // Empties the grid so the previous shop's cells are not shown while the reply is
            // pending.
            m_PhalanxBox.Reset(0, COLUMNS, 0);
            SendNotification("REGET_SHOP_COMMODITY_DATA", (byte)value);
            ShowBossSpeaking(ShopBossSpeakManager.SpeakType.NORMAL);
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        if (btnWebClose != null) Pool.GetComponent<UIEventListener>(btnWebClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(RefreshBtn).onClick += _OnClickRefresh;
        Pool.GetComponent<UIEventListener>(upBtn).onClick += _OnClickUp;
        Pool.GetComponent<UIEventListener>(nextBtn).onClick += _OnClickNext;
        ProtocolManager.AddListener<PtAction<ShopCommodityList>>(CODE_COMMODITY_LIST, _OnCommodityList);
        ProtocolManager.AddListener<PtAction>(CODE_REFRESH, _OnRefreshed);
        // _list is normally still null here, so this shows the gold default.
        _UpdateCurrency();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        if (btnWebClose != null) Pool.GetComponent<UIEventListener>(btnWebClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(RefreshBtn).onClick -= _OnClickRefresh;
        Pool.GetComponent<UIEventListener>(upBtn).onClick -= _OnClickUp;
        Pool.GetComponent<UIEventListener>(nextBtn).onClick -= _OnClickNext;
        ProtocolManager.RemoveListener<PtAction<ShopCommodityList>>(CODE_COMMODITY_LIST, _OnCommodityList);
        ProtocolManager.RemoveListener<PtAction>(CODE_REFRESH, _OnRefreshed);
        // A reopened panel therefore waits for a fresh reply instead of drawing the old list.
        _list = null;
    }

    public void ShowShopByJump(global::ShopCommodity.ShopType type)
    {
        ShopTYPE = type;
    }

    public void UpdateShop()
    {
        _UpdateCurrency();
        if (_list == null) return;
        // A reply with a null item array draws an empty grid but still shows the update time.
        List<ShopCommodityItem> items = new List<ShopCommodityItem>(_list.Item ?? new ShopCommodityItem[0]);
        // Example: 5 items pass ceil(5 / 2.0) = 3 as the first argument, 2 columns and 5 cells.
        m_PhalanxBox.Reset(Mathf.CeilToInt(items.Count / (float)COLUMNS), COLUMNS, items.Count);
        for (int i = 0; i < items.Count; i++)
        {
            CommodityItem item = Pool.GetComponent<CommodityItem>(m_PhalanxBox.Get(i));
            item.parent = this;
            item.shopType = _shopType;
            item.ItemData = items[i];
        }
        m_labUpdateTime.text = OTManager.Get("shop_update_time", _list.updateTime);
    }

    public void ShowBossSpeaking(ShopBossSpeakManager.SpeakType type)
    {
        if (m_objSpeak == null) return;
        string speak = ShopBossSpeakManager.Instance.GetSpeak(_shopType, type);
        // A null or empty line hides the speech object instead of showing it blank.
        m_objSpeak.SetActive(!string.IsNullOrEmpty(speak));
        UILabel label = m_objSpeak.GetComponentInChildren<UILabel>(true);
        if (label != null) label.text = speak;
    }

    private void _OnCommodityList(int errCode, ShopCommodityList down = null)
    {
        // Drops failed replies, replies with no body and lists for another shop type, such as one
        // that arrives after a jump to a different shop.
        if (errCode != 0 || down == null || down.shopType != (byte)_shopType) return;
        _list = down;
        UpdateShop();
    }

    private void _OnRefreshed(int errCode)
    {
        // The refreshed goods come back through the list reply, not through this one.
        if (errCode == 0) SendNotification("REGET_SHOP_COMMODITY_DATA", (byte)_shopType);
    }

    private void _UpdateCurrency()
    {
        global::ShopCommodity commodity = null;
        // Only the first commodity is looked up; its currency_type stands for the whole shop.
        if (_list != null && _list.Item != null && _list.Item.Length > 0)
            commodity = ShopGoodsManager.instance.GetCommodityById(_list.Item[0].commodityId);
        // No list, an empty list or an id with no commodity all fall back to gold.
        int currency = commodity != null ? commodity.currency_type : (int)global::ShopCommodity.CurrencyType.Gold;
        PlayerData me = PlayerManager.me;
        switch (currency)
        {
            case 2: m_spCurrencyType.spriteName = "pt_zuanshi"; m_labCurrencyNum.text = me.playerDiamond.ToString(); break;
            case 3: m_spCurrencyType.spriteName = "pt_gonghuibi"; m_labCurrencyNum.text = me.playerContribute.ToString(); break;
            case 4: m_spCurrencyType.spriteName = "pt_yuanzhengbi"; m_labCurrencyNum.text = me.playerExpeditionPoints.ToString(); break;
            case 5: m_spCurrencyType.spriteName = "pt_jingjibi"; m_labCurrencyNum.text = me.playerPVPPoints.ToString(); break;
            // Any currency type other than 2 to 5, the gold default included, shows the coin
            // sprite and coin count.
            default: m_spCurrencyType.spriteName = "pt_jinbi"; m_labCurrencyNum.text = me.playerCoin.ToString(); break;
        }
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification("HIDE_SHOP");
    }

    private void _OnClickRefresh(GameObject go)
    {
        SendNotification("REFRESH_SHOP_COMMODITY", (byte)_shopType);
    }

    private void _OnClickUp(GameObject go)
    {
        // Moves one row's spacing per click: up by +y, next by -y.
        _Scroll(m_PhalanxBox.m_Spacing.y);
    }

    private void _OnClickNext(GameObject go)
    {
        _Scroll(-m_PhalanxBox.m_Spacing.y);
    }

    private void _Scroll(float y)
    {
        if (m_ScrollView == null) return;
        m_ScrollView.MoveRelative(new Vector3(0f, y, 0f));
        // NGUI's RestrictWithinBounds(instant, horizontal, vertical) snaps back at once, on the
        // vertical axis only, if the move passed the content's ends.
        m_ScrollView.RestrictWithinBounds(true, false, true);
    }
}
