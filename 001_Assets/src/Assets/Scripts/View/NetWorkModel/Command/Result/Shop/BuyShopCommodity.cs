/*
 * BuyShopCommodity sends a long commodity id and a short count. BuyShopCommodityResult, a single
 * result byte, is tied to command 15520.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class BuyShopCommodity
    {
        public long commodityId;

        public short commodityNum;
    }

    public class BuyShopCommodityResult
    {
        public byte result;
    }


    [Cmd(15520, typeof(BuyShopCommodityResult), "购买商店道具", true)]
    public class BuyShopCommodityCmd : Command
    {
        public BuyShopCommodityCmd()
        {
        }
    }
}
