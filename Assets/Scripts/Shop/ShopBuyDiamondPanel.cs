/*
 * Draws the recharge shop in two views, the commodity list and the VIP privileges, with the VIP
 * level and exp bar shown in both. _Init hooks the buttons and the commodity-list reply, shows the
 * current view and asks for the Recharge list. Each matching reply is kept in _list and redrawn by
 * UpdatePanel, which always refreshes the VIP part and fills the grid only while the list view is
 * active. _ShowView toggles the views and redraws whichever becomes visible.
 */
using System.Collections.Generic;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The diamond (recharge) shop (GUI_BuyDiamondPanel): the recharge commodities the server lists, the player's VIP level
// and exp towards the next level, and the switch (_ClickChange) between buying and the VIP privileges.
public class ShopBuyDiamondPanel : Panel
{
    /// <summary>
    /// This protocol code answers commodity-list requests. _OnCommodityList ignores replies for any
    /// shop type other than Recharge.
    /// </summary>
    private const int CODE_COMMODITY_LIST = 15513;
    private const int COLUMNS = 3;

    private Layout_ShopBuyDiamondPanel _mLayout;
    private ShopCommodityList _list;
    private bool _showInformation;

    private Layout_ShopBuyDiamondPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_ShopBuyDiamondPanel>();
            return _mLayout;
        }
    }

    private byte _shopType
    {
        get { return (byte)global::ShopCommodity.ShopType.Recharge; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.m_btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.m_btnChange).onClick += _OnClickChange;
        // The listener is added before the request goes out, so a reply is caught however soon it
        // comes. Until then, UpdatePanel draws only the VIP part.
        ProtocolManager.AddListener<PtAction<ShopCommodityList>>(CODE_COMMODITY_LIST, _OnCommodityList);
        _ShowView(_showInformation);
        SendNotification("REGET_SHOP_COMMODITY_DATA", _shopType);
        UpdatePanel();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.m_btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.m_btnChange).onClick -= _OnClickChange;
        ProtocolManager.RemoveListener<PtAction<ShopCommodityList>>(CODE_COMMODITY_LIST, _OnCommodityList);
        _list = null;
        // The panel reopens on the recharge list.
        _showInformation = false;
    }

    public void UpdatePanel()
    {
        _UpdateVip();
        // the items' Awake runs only once the list is shown
        if (_list == null || !_layout.m_UIBuy.activeInHierarchy) return;
        // A null Item array gives an empty grid.
        List<ShopCommodityItem> items = new List<ShopCommodityItem>(_list.Item ?? new ShopCommodityItem[0]);
        // Rows are rounded up, so 7 items make ceil(7 / 3) = 3 rows of 3 columns and 7 cells.
        _layout.m_PhalanxBox.Reset(Mathf.CeilToInt(items.Count / (float)COLUMNS), COLUMNS, items.Count);
        for (int i = 0; i < items.Count; i++)
            Pool.GetComponent<DiamondItem>(_layout.m_PhalanxBox.Get(i)).ItemData = items[i];
    }

    // switches between the recharge list and the VIP privileges
    public void _ClickChange()
    {
        _ShowView(!_showInformation);
    }

    private void _ShowView(bool information)
    {
        _showInformation = information;
        _layout.m_UIBuy.SetActive(!information);
        _layout.m_UIInformation.SetActive(information);
        _layout.m_labChangeBtn.text = OTManager.Get(information ? "shop_recharge" : "shop_check_vip_privilege");
        if (_layout.m_objScrollBar != null) _layout.m_objScrollBar.SetActive(!information);
        if (!information)
        {
            // The grid is skipped while hidden, so it is redrawn when switching back to the list.
            if (_list != null) UpdatePanel();
            return;
        }
        VIPInformationControl control = _layout.m_UIInformation.GetComponentInChildren<VIPInformationControl>(true);
        int count = VipIntroductionManager.Instance.VipIntroductionList.Count;
        // The list index is used as the VIP level, clamped to the rows there are: level 12 with 10
        // rows shows index 9.
        if (control != null && count > 0) control.Init(Mathf.Clamp(PlayerManager.me.playerVipLevel, 0, count - 1));
    }

    private void _UpdateVip()
    {
        PlayerData me = PlayerManager.me;
        int level = me.playerVipLevel;
        VipTplItem[] vips = TPLManager.instance.vipTplItems ?? new VipTplItem[0];
        // The next level's row is the one with vip_level equal to level + 1. With no such row, the
        // player is at the top level.
        VipTplItem next = System.Array.Find(vips, v => v.vip_level == level + 1);
        _layout.m_labNowVipLevel.text = "VIP" + level;
        bool full = next == null;
        _layout.m_labVipFull.gameObject.SetActive(full);
        foreach (GameObject go in _layout.m_HideGameObjectList) go.SetActive(!full);
        if (full)
        {
            // At the top level, the bar is full and only the exp is shown.
            _layout.m_VipSlider.value = 1f;
            _layout.m_labVipExp.text = me.playerVIPExp.ToString();
            return;
        }
        _layout.m_labNextVipLevel.text = "VIP" + next.vip_level;
        // Exp still needed: 500 - 320 = 180. Exp already past the target shows 0.
        _layout.m_labNeedDiamondNum.text = Mathf.Max(next.vip_exp - me.playerVIPExp, 0).ToString();
        _layout.m_labVipExp.text = me.playerVIPExp + "/" + next.vip_exp;
        // 320 / 500 fills 0.64 of the bar. A target of 0 shows it full.
        _layout.m_VipSlider.value = next.vip_exp > 0 ? Mathf.Clamp01(me.playerVIPExp / (float)next.vip_exp) : 1f;
    }

    private void _OnCommodityList(int errCode, ShopCommodityList down = null)
    {
        if (errCode != 0 || down == null || down.shopType != _shopType) return;
        _list = down;
        UpdatePanel();
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification("HIDE_DIAMONDSHOP");
    }

    private void _OnClickChange(GameObject go)
    {
        _ClickChange();
    }
}
