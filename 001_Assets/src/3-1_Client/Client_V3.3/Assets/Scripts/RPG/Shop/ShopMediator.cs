/*
 * Drives the shop-related panels through PureMVC notifications. ShopMediator opens and recycles
 * the main shop, the diamond shop, the junk-sale panel, the item tip, the mystery-shop entry and a
 * pay-wait alert. ShopModule registers that mediator, ShopProxy and the ShopCmd commands, and
 * ShopNotes holds the notification names. When a shop opens, other panels in Panel.allPanels are
 * flagged justHide and deactivated; when it closes, the flagged ones are reactivated and the flags
 * cleared, so each hide should be paired with a show using the same ignore setting. Where a show
 * case checks its field for null, a second show is ignored until the matching hide clears that
 * field.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ShopCommodity = global::ShopCommodity;
using ShopType = global::ShopCommodity.ShopType;
using System;
using System.Collections.Generic;
using UnityEngine; 
using Basic.Managers;
using NetProtocol;
 

/// <summary>
/// 商店UI中介。
/// </summary>
public class ShopMediator : Mediator
{
    /// <summary>
    /// Key under which the facade stores this mediator; ShopModule._Dispose removes it by this
    /// value. The new modifier hides the base class's NAME.
    /// </summary>
    public static new string NAME = "ShopMediator";
	
	
    /// <summary>
    /// The open general shop panel, or null when closed. Its ShopTYPE decides whether closing
    /// restores panels with the ignore list applied.
    /// </summary>
    private ShopPanel _UI;
    /// <summary>
    /// Shared by SHOW_DIAMONDSHOP and SHOW_DIAMONDSHOP_VIP, so only one of the two can be open at a
    /// time.
    /// </summary>
    private ShopBuyDiamondPanel _UIBuyDiamond;
    private SellRubbishGoodsPanel _UISellRubbishGoods;
	/// <summary>
	/// Closed through its own ToClosePanel rather than Pool.Recycle, and also closed when a
	/// purchase completes.
	/// </summary>
	private ShopCommodityTip _shopCommodityTipPanel;
    /// <summary>
    /// Item whose tip was last shown. It is kept after the tip closes so BUY_COMMODITY_COMPLETE can
    /// still read its commodityId.
    /// </summary>
    private ShopCommodityItem _currentCommodityItem;
    private SuperShopEntryPanel _superShopEntryPanel;
    /// <summary>
    /// Kept as a GameObject, since only Pool.Recycle uses it when hiding.
    /// </summary>
    private GameObject _alertWaitPayCallBack;

    //忽略这些界面进行隐藏操作
 
    private System.Type[] _IgnoreSuperPanel = new System.Type[]
        { typeof(ForgingPanelReal), typeof(ForgingPanel), typeof(HeroDetailedInfoPanel), typeof(SkillItemPanel)
            , typeof(OneHeroDetailedInfoPanel), typeof(HeroAltasPanel), typeof(GetSoulStonePanel) ,typeof(HeroPanel) };
 
    /// <summary>
    /// Passes NAME only; panels are fetched from Pool inside HandleNotification rather than held as
    /// a view component.
    /// </summary>
    public ShopMediator() : base(NAME)
    {
    }

    /// <summary>
    /// No setup or teardown; all state lives in the panel fields, which HandleNotification fills
    /// and clears.
    /// </summary>
    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    /// <summary>
    /// Linear search of _IgnoreSuperPanel by exact type, because == compares Type objects, so a
    /// subclass of a listed type does not match. For example, HeroPanel returns true and Alert
    /// returns false.
    /// </summary>
    private bool _IsSuperPanel(System.Type type)
    {
        for (int i = 0; i < this._IgnoreSuperPanel.Length; i++)
        {
            if (this._IgnoreSuperPanel[i] == type)
            {
                return true;
            }
        }
        return false;
    }

	
    /// <summary>
    /// Set only by SHOW_SHOP_BY_JUMP. Whichever of HIDE_SHOP, HIDE_MYSTERY_SHOP or HIDE_BLACK_SHOP
    /// runs first clears it and sends POP_TOWNUI_STATE, so the town UI state pushed on open is
    /// popped once.
    /// </summary>
    bool _showByJump;

    /// <summary>
    /// With isIgnoreSuperPanel false, every non-Alert panel is hidden; with true, types in
    /// _IgnoreSuperPanel are also spared. A first pass sets all the justHide flags and a second
    /// pass deactivates the panels, and _ShopShowAllPanel later uses those flags to decide which
    /// panels to bring back.
    /// </summary>
    void _ShopHideAllPanel(bool isIgnoreSuperPanel = false)
    {
        if (isIgnoreSuperPanel)
        {
            Panel.allPanels.ForEach(p => 
            { 
                if(!(p is Alert)&&!_IsSuperPanel(p.GetType())) 
                     p.justHide = true; 
            });
            Panel.allPanels.ForEach(p => 
            {
                if (!(p is Alert) && p != null && !_IsSuperPanel(p.GetType()))
                    p.gameObject.SetActive(false); 
            });
        }
        else
        {
            // Alert panels are skipped in both passes, so they keep their visibility and are never
            // flagged.
            Panel.allPanels.ForEach(p=> { if (!(p is Alert)) p.justHide = true; });
            Panel.allPanels.ForEach(p => { if (!(p is Alert) && p != null) p.gameObject.SetActive(false); });
        }
    }

    /// <summary>
    /// Reverses _ShopHideAllPanel by reactivating only the panels still flagged justHide. A
    /// mismatched flag changes the result: hiding with false and then showing with true leaves a
    /// HeroPanel inactive with justHide still set.
    /// </summary>
    void _ShopShowAllPanel(bool isIgnoreSuperPanel = false)
    {
        if (isIgnoreSuperPanel)
        {
            Panel.allPanels.ForEach(p => { if (p != null && p.justHide && !_IsSuperPanel(p.GetType())) p.gameObject.SetActive(true); });
            // Flags are cleared only after reactivation, so a panel the shop did not hide
            // (justHide false) is never activated here.
            Panel.allPanels.ForEach(p => { if (!_IsSuperPanel(p.GetType())) p.justHide = false; });
        }
        else
        {
            Panel.allPanels.ForEach(p => { if (p != null && p.justHide) p.gameObject.SetActive(true); });
            Panel.allPanels.ForEach(p => p.justHide = false);
        }
    }
	
	/// <summary>
	/// The PureMVC view reads this list when the mediator is registered, so HandleNotification only
	/// receives these names.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
        var list = new List<string>();
        list.Add("SHOW_SHOP");
        list.Add("SHOW_SHOP_BY_JUMP");
        list.Add("HIDE_SHOP");
        list.Add("UPDATE_SHOP");
        list.Add("SHOW_DIAMONDSHOP");
        list.Add("HIDE_DIAMONDSHOP");
        list.Add("UPDATE_DIAMONDSHOP");
		list.Add("UPDATE_EXCHANGE");
        list.Add("SHOW_RUBBISH_GOODS_PANEL");
        list.Add("HIDE_RUBBISH_GOODS_PANEL");
        list.Add("HIDE_MYSTERY_SHOP");
        list.Add("HIDE_BLACK_SHOP");
        list.Add("SHOW_SHOP_GOODS_TIPS_PANEL");
        list.Add("HIDE_SHOP_GOODS_TIPS_PANEL");
        list.Add("BUY_COMMODITY_COMPLETE");
        // Matches the string value of ShopNotes.SHOW_ALERT_WAIT_PAY_CALL_BACK, which is what
        // senders pass, so this spelling must stay equal to that constant's value.
        list.Add("SHWO_ALERT_WAIT_PAY_CALL_BACK");
        list.Add("HIDE_ALERT_WAIT_PAY_CALL_BACK");
        list.Add("SHOW_SUPER_SHOP_ENTRY_PANEL");
        list.Add("HIDE_SUPER_SHOP_ENTRY_PANEL");
        list.Add("SHOW_DIAMONDSHOP_VIP");
        list.Add("CHANGE_SHOP_VIEW");
        return list;
    }

    /// <summary>
    /// Routes each notification by name. Show cases fetch panels from Pool and store them in
    /// fields, and hide cases recycle them and clear those fields.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "SHOW_SHOP":
                if (null == _UI)
                {
                    // The body must be a boxed ShopType; unboxing throws if it is null or another
                    // type. SuperShop and BlackShop hide other panels but spare the
                    // _IgnoreSuperPanel types, and any other shop type hides every non-Alert
                    // panel.
                    var type = (ShopType)notification.Body;
                    _ShopHideAllPanel(type == global::ShopCommodity.ShopType.SuperShop 
						|| type == global::ShopCommodity.ShopType.BlackShop);
					
                    // ShopTYPE is stored on the panel so HIDE_SHOP can restore panels with the
                    // same ignore setting that was used here.
                    _UI = Pool.GetUI<ShopPanel>("GUI_Shop");
                    _UI.ShopTYPE = type;
                }
                break;
            case "SHOW_SHOP_BY_JUMP":
                if (null == _UI)
                {
                    var type = (ShopType)notification.Body;
                    _ShopHideAllPanel(type == global::ShopCommodity.ShopType.SuperShop
						|| type == global::ShopCommodity.ShopType.BlackShop);
                    _UI = Pool.GetUI<ShopPanel>("GUI_Shop");
                    _UI.ShowShopByJump(type);
                    _showByJump = true;

                    // Pushes a town UI state when the shop is opened by jump. _showByJump records
                    // that a matching POP_TOWNUI_STATE is owed when the shop closes.
                    SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
                }
                break;
            case "HIDE_SHOP":
                if (_UI != null)
                {
                    if (_showByJump == true)
                    {
                        _showByJump = false;
                        SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
                    }
                    // Restores panels using the shop's own type, so the ignore setting matches the
                    // one SHOW_SHOP or SHOW_SHOP_BY_JUMP used when hiding.
                    _ShopShowAllPanel(_UI.ShopTYPE == global::ShopCommodity.ShopType.SuperShop 
						|| _UI.ShopTYPE == global::ShopCommodity.ShopType.BlackShop);
                    // Returns the panel to Pool and clears _UI, so a later SHOW_SHOP opens a fresh
                    // panel instead of being ignored.
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                }
                break;	
							
            case "UPDATE_SHOP":
                if (_UI != null)
                {
                    _UI.UpdateShop();
                }
                break;
            case "SHOW_DIAMONDSHOP":
                if (null == _UIBuyDiamond)
                {
                    // Always hides with the ignore list, so the listed hero and forging panels
                    // stay visible beneath it; HIDE_DIAMONDSHOP restores with true to match.
                    _ShopHideAllPanel(true);
                    _UIBuyDiamond = Pool.GetUI<ShopBuyDiamondPanel>("GUI_BuyDiamondPanel");
                }
                break;
            case "HIDE_DIAMONDSHOP":
                if (_UIBuyDiamond != null)
                {
                    Pool.Recycle(_UIBuyDiamond.gameObject);
                    _ShopShowAllPanel(true);

                    if (UIUtil.GetPanel<HollySkillPanel>() != null)
                    {
                        SendNotification("SHOW_FLASH_CARD_FX");
                    }
                }

                _UIBuyDiamond = null;
                break;
            case "UPDATE_DIAMONDSHOP":
                if (_UIBuyDiamond != null)
                {
                    // The loading indicator is hidden only when the diamond shop is open;
                    // otherwise it is left as it is.
                    LoadingPanel.HideLoading();
                    _UIBuyDiamond.UpdatePanel();
                }
                break;
            case "UPDATE_EXCHANGE":
                // Refreshes whichever exchange panels are open. Each lookup returns null when its
                // panel is absent, and the two are checked independently.
                var comp = UIUtil.GetPanel<CoinExchangePanel>();
                if(comp!=null)
                    comp.UpdateContent();
                var comp2 = UIUtil.GetPanel<PhyStrengthExchangePanel>();
                if (comp2 != null)
                    comp2.UpdateContent();
                break;
            case "SHOW_RUBBISH_GOODS_PANEL":
                _UISellRubbishGoods = Pool.GetUI<SellRubbishGoodsPanel>("GUI_SellRubbishGoods_Panel");
                break;
            case "HIDE_RUBBISH_GOODS_PANEL":
                if(_UISellRubbishGoods != null)
                {
                    Pool.Recycle(_UISellRubbishGoods.gameObject);
                }
                break;
            case "HIDE_MYSTERY_SHOP":
                // Closes the SuperShop and everything opened from it. The diamond shop is recycled
                // only when a tip panel is also open; then the tip, the entry panel, the jump
                // state and the shop itself are closed, and panels are restored last with the
                // ignore list. Nothing happens if the open shop is of another type.
                if (_UI != null && _UI.ShopTYPE == global::ShopCommodity.ShopType.SuperShop)
                {
                    if (_shopCommodityTipPanel != null)
                    {
                        if (_UIBuyDiamond != null)
                        {
                            Pool.Recycle(_UIBuyDiamond.gameObject);
                            _UIBuyDiamond = null;
                        }
                        _shopCommodityTipPanel.ToClosePanel();
                        _shopCommodityTipPanel = null;
                    }
                    if (_superShopEntryPanel != null)
                    {
                        Pool.Recycle(_superShopEntryPanel.gameObject);
                        _superShopEntryPanel = null;
                    }
                    if (_showByJump == true)
                    {
                        _showByJump = false;
                        SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
                    }
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                    _ShopShowAllPanel(true);
                }
                break;
			case "HIDE_BLACK_SHOP":
				// Same sequence as HIDE_MYSTERY_SHOP but guarded on BlackShop. Both restore with
				// the ignore list, matching how SHOW_SHOP hid panels for these two types.
				if (_UI != null && _UI.ShopTYPE == global::ShopCommodity.ShopType.BlackShop)
				{
					if (_shopCommodityTipPanel != null)
					{
						if (_UIBuyDiamond != null)
						{
							Pool.Recycle(_UIBuyDiamond.gameObject);
							_UIBuyDiamond = null;
						}
						_shopCommodityTipPanel.ToClosePanel();
						_shopCommodityTipPanel = null;
					}
					if (_superShopEntryPanel != null)
					{
						Pool.Recycle(_superShopEntryPanel.gameObject);
						_superShopEntryPanel = null;
					}
					if (_showByJump == true)
					{
						_showByJump = false;
						SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
					}
					Pool.Recycle(_UI.gameObject);
					_UI = null;
					_ShopShowAllPanel(true);
				}
                
                break;
            case "SHOW_SHOP_GOODS_TIPS_PANEL":
                if(_shopCommodityTipPanel ==null)
                {
                    // The body is read with as, so any other body type gives null. While a tip is
                    // open, further requests are ignored and the first item's tip stays shown.
                    _currentCommodityItem = notification.Body as ShopCommodityItem;
                    _shopCommodityTipPanel = Pool.GetUI<ShopCommodityTip>("GUI_ShopCommodityTip");
                    _shopCommodityTipPanel.TipInfo(_currentCommodityItem);
                }
                break;
            case "HIDE_SHOP_GOODS_TIPS_PANEL":
                if (_shopCommodityTipPanel != null)
                {
                    _shopCommodityTipPanel.ToClosePanel();
                    _shopCommodityTipPanel = null;
                }
                break;
            // ShopProxy sends this after a successful buy. It closes the tip and looks up the last
            // tipped item's commodity in ShopGoodsManager.
            case "BUY_COMMODITY_COMPLETE":
                if(_shopCommodityTipPanel != null)
                {
                    _shopCommodityTipPanel.ToClosePanel();
                    _shopCommodityTipPanel = null;
                }
                if(_currentCommodityItem != null)
                {
                    var commodity = ShopGoodsManager.instance.GetCommodityById(_currentCommodityItem.commodityId);
                }
                break;
            case "SHWO_ALERT_WAIT_PAY_CALL_BACK":
                if(_alertWaitPayCallBack == null)
                {
                    // The wait alert is shown only when the channel label is neither of the two
                    // compared here; for those two, the field stays null and the hide case does
                    // nothing.
                    if (GameConfig.CHANNEL_LABEL != SDKChannelLabel.WanDouJia  && GameConfig.CHANNEL_LABEL != SDKChannelLabel.MUMAYI)
                    {
                        _alertWaitPayCallBack = Pool.GetUI<Alert>("GUI_Alert_NoBtn").gameObject;
                    }
                }
                break;
            case "HIDE_ALERT_WAIT_PAY_CALL_BACK":
                if(_alertWaitPayCallBack != null)
                {
                    Pool.Recycle(_alertWaitPayCallBack);
                    _alertWaitPayCallBack = null;
                }
                break;
            case "SHOW_SUPER_SHOP_ENTRY_PANEL":
                // Only one entry panel exists at a time; HIDE_MYSTERY_SHOP and HIDE_BLACK_SHOP
                // also recycle it.
                if (null == _superShopEntryPanel)
                {
                    _superShopEntryPanel = Pool.GetUI<SuperShopEntryPanel>("GUI_SuperShopEntry");
                }
                break;
            case "HIDE_SUPER_SHOP_ENTRY_PANEL":
                if (_superShopEntryPanel != null)
                {
                    Pool.Recycle(_superShopEntryPanel.gameObject);
                    _superShopEntryPanel = null;
                }
                break;
            case "SHOW_DIAMONDSHOP_VIP":
                // Same as SHOW_DIAMONDSHOP, then _ClickChange is called once on the new panel. The
                // whole case is skipped if the diamond shop is already open.
                if (null == _UIBuyDiamond)
                {
                    _ShopHideAllPanel(true);
                    _UIBuyDiamond = Pool.GetUI<ShopBuyDiamondPanel>("GUI_BuyDiamondPanel");
                    _UIBuyDiamond._ClickChange();
                }
                break;
            case "CHANGE_SHOP_VIEW":
                // Forwards to the open diamond shop and is ignored when it is closed.
                if(_UIBuyDiamond!=null)
                    _UIBuyDiamond._ClickChange();
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// Wires the shop into the facade. _Start registers the mediator, the proxy and five command names,
/// and _Dispose removes the same set by name.
/// </summary>
public class ShopModule : Basic.Managers.Helper.BaseModule
{
    public ShopModule() : base(null)
    {
    }

    protected override void _Start()
    {
        // Registration calls ShopMediator.OnRegister and ShopProxy.OnRegister; the latter attaches
        // the protocol and event listeners.
        facade.RegisterMediator(new ShopMediator());
        facade.RegisterProxy(new ShopProxy());

        // A single command class serves all five names, so ShopCmd receives notifications under
        // each of them.
        facade.RegisterCommand("BUY_COMMODITY", typeof(ShopCmd));
        facade.RegisterCommand("REGET_SHOP_COMMODITY_DATA", typeof(ShopCmd));
        facade.RegisterCommand("REFRESH_SHOP_COMMODITY", typeof(ShopCmd));

        facade.RegisterCommand("COIN_EXCHANGE", typeof(ShopCmd));
        facade.RegisterCommand("PHY_STRENGTH_EXCHANGE", typeof(ShopCmd));
    }

    protected override void _Dispose()
    {
        // RemoveProxy calls ShopProxy.OnRemove, which detaches the listeners added in OnRegister.
        facade.RemoveMediator(ShopMediator.NAME);
        facade.RemoveProxy(ShopProxy.NAME);

        facade.RemoveCommand("BUY_COMMODITY");
        facade.RemoveCommand("REGET_SHOP_COMMODITY_DATA");
        facade.RemoveCommand("REFRESH_SHOP_COMMODITY");

        facade.RemoveCommand("COIN_EXCHANGE");
        facade.RemoveCommand("PHY_STRENGTH_EXCHANGE");
    }
}

/// <summary>
/// 商店通知。
/// </summary>
public class ShopNotes
{
    /// <summary>
    /// 显示商店。
    /// </summary>
    public const string SHOW_SHOP = "SHOW_SHOP";

    /// <summary>
    /// 显示商店。
    /// </summary>
    public const string SHOW_SHOP_BY_JUMP = "SHOW_SHOP_BY_JUMP";

    /// <summary>
    /// 隐藏商店。
    /// </summary>
    public const string HIDE_SHOP = "HIDE_SHOP";

    /// <summary>
    /// 刷新商店。
    /// </summary>
    public const string UPDATE_SHOP = "UPDATE_SHOP";

    /// <summary>
    /// 购买商品。
    /// </summary>
    public const string BUY_COMMODITY = "BUY_COMMODITY";

    /// <summary>
    /// 购买完毕。
    /// </summary>
    public const string BUY_COMMODITY_COMPLETE = "BUY_COMMODITY_COMPLETE";

    /// <summary>
    /// 显示商品小面板
    /// </summary>
    public const string SHOW_SHOP_GOODS_TIPS_PANEL = "SHOW_SHOP_GOODS_TIPS_PANEL";

    /// <summary>
    /// 隐藏商品小面件
    /// </summary>
    public const string HIDE_SHOP_GOODS_TIPS_PANEL = "HIDE_SHOP_GOODS_TIPS_PANEL";

    /// <summary>
    /// 铜币兑换。
    /// </summary>
    public const string COIN_EXCHANGE = "COIN_EXCHANGE";


    /// <summary>
    /// 刷新货币兑换界面
    /// </summary>
    public const string UPDATE_EXCHANGE = "UPDATE_EXCHANGE";


    /// <summary>
    /// 体力兑换。
    /// </summary>
    public const string PHY_STRENGTH_EXCHANGE = "PHY_STRENGTH_EXCHANGE";

    /// <summary>
    /// 显示钻石商店
    /// </summary>
    public const string SHOW_DIAMONDSHOP = "SHOW_DIAMONDSHOP";

    /// <summary>
    /// 隐藏钻石商店
    /// </summary>
    public const string HIDE_DIAMONDSHOP = "HIDE_DIAMONDSHOP";

    /// <summary>
    /// 刷新钻石商店
    /// </summary>
    public const string UPDATE_DIAMONDSHOP = "UPDATE_DIAMONDSHOP";

    /// <summary>
    /// 重拉商店数据
    /// </summary>
    public const string REGET_SHOP_COMMODITY_DATA = "REGET_SHOP_COMMODITY_DATA";

    /// <summary>
    /// 刷新商店数据
    /// </summary>
    public const string REFRESH_SHOP_COMMODITY = "REFRESH_SHOP_COMMODITY";

    /// <summary>
    /// 显示铜币兑换界面
    /// </summary>
    public const string SHOW_CIONREWARD_PANEL = "SHOW_CIONREWARD_PANEL";

    /// <summary>
    /// 显示杂物商店
    /// </summary>
    public const string SHOW_RUBBISH_GOODS_PANEL = "SHOW_RUBBISH_GOODS_PANEL";

    /// <summary>
    /// 隐藏杂物商店
    /// </summary>
    public const string HIDE_RUBBISH_GOODS_PANEL = "HIDE_RUBBISH_GOODS_PANEL";

    /// <summary>
    /// 关闭神秘商店
    /// </summary>
    public const string HIDE_MYSTERY_SHOP = "HIDE_MYSTERY_SHOP";

	/// <summary>
	/// 关闭黑店
	/// </summary>
	public const string HIDE_BLACK_SHOP = "HIDE_BLACK_SHOP";

    /// <summary>
    /// 显示回调等待层
    /// </summary>
    public const string SHOW_ALERT_WAIT_PAY_CALL_BACK = "SHWO_ALERT_WAIT_PAY_CALL_BACK";

    /// <summary>
    /// 关闭回调等待层
    /// </summary>
    public const string HIDE_ALERT_WAIT_PAY_CALL_BACK = "HIDE_ALERT_WAIT_PAY_CALL_BACK";

    /// <summary>
    /// 显示神秘商店活动入口
    /// </summary>
    public const string SHOW_SUPER_SHOP_ENTRY_PANEL = "SHOW_SUPER_SHOP_ENTRY_PANEL";

    /// <summary>
    /// 隐藏神秘商店活动入口
    /// </summary>
    public const string HIDE_SUPER_SHOP_ENTRY_PANEL = "HIDE_SUPER_SHOP_ENTRY_PANEL";

    //才打开Vip礼包界面
    public const string SHOW_DIAMONDSHOP_VIP = "SHOW_DIAMONDSHOP_VIP";

    //左右箭头转换
    public const string CHANGE_SHOP_VIEW = "CHANGE_SHOP_VIEW";
}
