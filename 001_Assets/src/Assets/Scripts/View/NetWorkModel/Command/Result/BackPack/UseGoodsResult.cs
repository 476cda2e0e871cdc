/*
 * RequestUseGoods names a hero, an item, a count and a time. UseGoods, an item id with a short
 * count, is the type paired with command 15550.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class UseGoods
    {
        public int goodsId;
        public short num;
    }

	public class RequestUseGoods
	{
	    public int heroId;
        public int goodsId;
		public short useNum;
		public int time;
	}

    [Cmd(15550, typeof(UseGoods), "使用物品", true)]
    public class UseGoodsCmd : Command
    {
        public UseGoodsCmd()
        {
        }
    }
}
