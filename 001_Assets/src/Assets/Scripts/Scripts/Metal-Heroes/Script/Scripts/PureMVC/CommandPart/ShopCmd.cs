/*
 * Sends five shop notification names to matching ShopProxy methods, unpacking each notification's
 * body when there is one. Any other name is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Net;
using Basic.Managers;

public class ShopCmd : SimpleCommand
{
    public static string NAME = "ShopCmd";
    public override void Execute(INotification notification)
    {
        ShopProxy proxy = Facade.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
        switch (notification.Name)
        {
            case "BUY_COMMODITY":
                {
                    // The body must be an IDictionary<string,int> holding both keys. The quantity
                    // is narrowed to short.
                    IDictionary<string,int> m_objs = notification.Body as IDictionary<string,int>;
                    proxy.BuyCommodity(m_objs["commodityId"], (short)m_objs["commodityNum"]);                    
                    break;
                }
            case "REGET_SHOP_COMMODITY_DATA":
                {
                    // The body must be a boxed byte. Unboxing a boxed int to byte throws
                    // InvalidCastException.
                    byte type = (byte)notification.Body;
                    proxy.RegetShopCommodityData(type);
                    break;
                }
            case "REFRESH_SHOP_COMMODITY":
                {
                    byte shopType = (byte)notification.Body;
                    proxy.RefreshShopCommodityData(shopType);                    
                    break;
                }
			case "COIN_EXCHANGE":
				{
					proxy.CoinExchange();
					break;
				}
			case "PHY_STRENGTH_EXCHANGE":
				{
					proxy.PhyStrengthExchange();
					break;
				}
            default:
                {
                    break;
                }
        }
    }    
}
