/*
 * Bridges shop network messages and manager events to PureMVC notifications. OnRegister attaches
 * protocol handlers by message id and event handlers on ShopGoodsManager and PlayerManager, and
 * OnRemove detaches the same set, so the two lists must stay in step. Request methods send buy,
 * list, refresh, coin-exchange and phy-strength-exchange messages. The replies reach the handlers,
 * which show hints, play sounds and send notifications such as BUY_COMMODITY_COMPLETE for
 * ShopMediator. CoinExchangeDownList collects successful coin-exchange replies until a
 * CLOSE_COIN_EXCHANGE_PANEL event clears it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;

/// <summary>
/// 商店代理。
/// </summary>
public class ShopProxy : Proxy
{
    public static new string NAME = "ShopProxy";

    /// <summary>
    /// Filled in arrival order by _OnCoinExchangeComplete and emptied by _CloseCoinExchangePanel.
    /// </summary>
    public List<Coin_exchangeDown> CoinExchangeDownList = new List<Coin_exchangeDown>();

    public ShopProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // 15520 is both the id that BuyCommodity sends and the id whose reply is handled here;
        // likewise 15521 for refresh, 13101 for coin exchange and 13100 for phy-strength exchange.
        ProtocolManager.AddListener<PtAction<BuyShopCommodityResult>>(15520, _OnBuyComplete);
        ProtocolManager.AddListener<PtAction<Coin_exchangeDown>>(13101, _OnCoinExchangeComplete);
        ProtocolManager.AddListener(13100, _OnPhyStrengthExchangeComplete);
        ProtocolManager.AddListener(15521, _OnRefreshCommodity);
        ProtocolManager.AddListener<PtAction>(13119, _OnBuyVipGiftComplete);

        EventManager.AddListener<System.Action>((ShopGoodsManager)ShopGoodsManager.instance, "UPDATE_SHOP", _OnUpdateShopCommodity);
        EventManager.AddListener<System.Action>((ShopGoodsManager)ShopGoodsManager.instance, "UPDATE_DIAMONDSHOP", _OnUpdateDiamondShop);
        EventManager.AddListener<System.Action>((PlayerManager)PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);

        EventManager.AddListener<System.Action>((ShopGoodsManager)ShopGoodsManager.instance, "CLOSE_COIN_EXCHANGE_PANEL", this._CloseCoinExchangePanel);
    }

    void _CloseCoinExchangePanel()
    {
        CoinExchangeDownList.Clear();
    }

    /// <summary>
    /// Any UPDATE_PLAYER event refreshes both the shop and the exchange panels through the
    /// mediator.
    /// </summary>
    void _OnUpdatePlayerDate()
    {
        SendNotification("UPDATE_SHOP");
        SendNotification("UPDATE_EXCHANGE");
    }

    void _OnRefreshCommodity(params object[] args)
    {
        Log.Debug("刷新");
        if ((int)args[0] == 0)
        {
        }
    }

    void _OnUpdateDiamondShop()
    {
        SendNotification("UPDATE_DIAMONDSHOP");
    }

    void _OnUpdateShopCommodity()
    {
        SendNotification("UPDATE_SHOP");
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<BuyShopCommodityResult>>(15520, _OnBuyComplete);
        ProtocolManager.RemoveListener<PtAction<Coin_exchangeDown>>(13101, _OnCoinExchangeComplete);
        ProtocolManager.RemoveListener(13100, _OnPhyStrengthExchangeComplete);
        ProtocolManager.RemoveListener(15521, _OnRefreshCommodity);
        ProtocolManager.RemoveListener<PtAction>(13119, _OnBuyVipGiftComplete);

        EventManager.RemoveListener<System.Action>((ShopGoodsManager)ShopGoodsManager.instance, "UPDATE_SHOP", _OnUpdateShopCommodity);
        EventManager.RemoveListener<System.Action>((ShopGoodsManager)ShopGoodsManager.instance, "UPDATE_DIAMONDSHOP", _OnUpdateDiamondShop);
        EventManager.RemoveListener<System.Action>((PlayerManager)PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);

        EventManager.RemoveListener<System.Action>((ShopGoodsManager)ShopGoodsManager.instance, "CLOSE_COIN_EXCHANGE_PANEL", this._CloseCoinExchangePanel);
    }

    /// <summary>
    /// 商品购买。
    /// </summary>
    public void BuyCommodity(long commodityId, short commodityNum)
    {
        // commodityNum is a short, so the quantity must fit its range.
        var args = new BuyShopCommodity()
        {
            commodityId = commodityId,
            commodityNum = commodityNum
        };
        ProtocolManager.instance.SendMessage(15520, args);
    }

    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="shoptype"></param>
    public void RegetShopCommodityData(byte shoptype)
    {
        var args = new RequestShopCommodityList()
        {
            shopType = shoptype
        };
        // The full list request uses 15513, while refresh sends the same body under 15521; only
        // 15521 has a reply handler in this class.
        ProtocolManager.instance.SendMessage(15513, args);
    }
    /// <summary>
    /// 刷新商品数据
    /// </summary>
    /// <param name="shoptype"></param>
    public void RefreshShopCommodityData(byte shoptype)
    {
        Log.Debug("Refresh Shop Commoidty Data");
        var args = new RequestShopCommodityList()
        {
            shopType = shoptype
        };
        ProtocolManager.instance.SendMessage(15521, args);
    }

    /// <summary>
    /// Only errCode 0 is handled: it plays the sale sound and sends BUY_COMMODITY_COMPLETE. Any
    /// other code is ignored here, and down is not read.
    /// </summary>
    void _OnBuyComplete(int errCode, BuyShopCommodityResult down = null)
    {
        switch (errCode)
        {
            case 0:
                Audio.PlayClip("SaleGood");
                SendNotification(ShopNotes.BUY_COMMODITY_COMPLETE);
                break;
        }
    }

    /// <summary>
    /// 金币兑换。
    /// </summary>
    public void CoinExchange()
    {
        // Sends no body; the server reply arrives at _OnCoinExchangeComplete.
        ProtocolManager.Send(13101);
    }

    void _OnBuyVipGiftComplete(int errCode)
    {
        Log.Debug("13119errCode: " + errCode);
        if(errCode == 0)
        {
            Hint.Show(OTManager.Get("gui_PBN_title"));
        }
    }

    /// <summary>
    /// On success, down.lastTimes picks the row of coinExchangeItems, floored at 0. An is_crit
    /// above 1 shows the multiplier and the multiplied amount in a size-32 colored hint, so
    /// item.coin 1000 with is_crit 3 shows 3 and 3000; is_crit 0 or 1 shows item.coin plainly.
    /// </summary>
    void _OnCoinExchangeComplete(int errCode, Coin_exchangeDown down = null)
    {
        if (errCode == 0)
        {
            var idx = Mathf.Max(0, down.lastTimes);
            CoinExchangeItem item = TPLManager.instance.coinExchangeItems[idx];
            if (down.is_crit > 1)
            {
                Hint.Show(OTManager.Get(
                    "coin_exchange_crit_success",
                    down.is_crit.ToString(), ((item.coin) * down.is_crit).ToString()), 32, new Color(0.81f, 0.03f, 1f));
            }
            else
            {
                Hint.Show(OTManager.Get(
                    "coin_exchange_success",
                    item.coin.ToString()));
            }
            CoinExchangeDownList.Add(down);
            Audio.PlayClip("SaleGood");
        }
    }

    /// <summary>
    /// 体力兑换。
    /// </summary>
    public void PhyStrengthExchange()
    {
        ProtocolManager.Send(13100);
    }

    /// <summary>
    /// args[0] is read as the int error code. On success, the row index is playerexchangePs minus
    /// one, floored at 0: playerexchangePs 3 reads row 2, and 0 reads row 0. The hint shows that
    /// row's phy_strength.
    /// </summary>
    void _OnPhyStrengthExchangeComplete(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            var idx = Mathf.Max(0, PlayerManager.me.playerexchangePs - 1);
            var idx2 = Array.FindIndex(TPLManager.instance.phyStrengthExchangeItems, it => it.vip > PlayerManager.me.playerVipLevel);
            PhyStrengthExchangeItem item = TPLManager.instance.phyStrengthExchangeItems[idx];
            Hint.Show(OTManager.Get(
                "coin_phy_strength_success",
                item.phy_strength.ToString()));
            Audio.PlayClip("RecoverPhy");
        }
        else
        {
            Hint.Show(OTManager.Get("coin_phy_strength_fail"));
        }
    }
}
