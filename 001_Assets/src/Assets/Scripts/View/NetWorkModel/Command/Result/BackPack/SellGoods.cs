/*
 * SellGoods and SellGoodsLst name what to sell, either by int id with a short count or by long id
 * and type. Command 15522 is paired with SellResult.
 */
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class SellResult
    {
        /// 出售获得钱
        public int sellMoney;
    }

    public class SellGoodsLst
    {
        public long goodsId;
        public long goodsType;
    }
    public class SellGoods
    {
        public int goodsId;
        public short num;
    }
    [Cmd(15522, typeof(SellResult), "售卖物品", true)]
    class SellGoodsCmd : Command
    {
        public SellGoodsCmd() { }
    }
}
