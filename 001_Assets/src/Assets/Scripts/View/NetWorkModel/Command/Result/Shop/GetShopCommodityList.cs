/*
 * RequestShopCommodityList picks a shop by its type byte. ShopCommodityList is tied to command
 * 15513 and returns a shop type, refresh count, update time and items, each with id, count, cost,
 * discount flag and times bought.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class RequestShopCommodityList
    {
        public byte shopType;
    }
    
    public class ShopCommodityList
	{
	    /**
         * 商店类型
         */
        public byte shopType;

        public byte RefreshNum;

        /// <summary>
        /// This is a byte, so its value ranges from 0 to 255.
        /// </summary>
        public byte updateTime;
        /**
         * 商店道具信息
         */
        public ShopCommodityItem[] Item;
    }

    public class ShopCommodityItem
    {
        public int commodityId;
        public int count;
        public int cost;
        public byte isDiscounts;
        public int buyTimes;
    }

    [Cmd(15513, typeof(ShopCommodityList), "商店道具信息", true)]
    public class ShopCommodityCmd : Command
	{
    	public ShopCommodityCmd(){}
    }
}
