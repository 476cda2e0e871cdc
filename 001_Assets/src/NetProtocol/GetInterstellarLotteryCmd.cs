/*
 * Declares command 23003, bound to InterstellarLotteryDownList, which wraps an array of
 * InterstellarLotteryDown offers, each with an id, a goodsId and an ifBought byte.
 */
using Basic.Net.Protocol;


namespace NetProtocol
{
    /// <summary>
    /// 
    /// 只有0点刷新换时间的时候才会刷新出新的物品
    /// 
    /// </summary>
    [Cmd(23003, typeof(InterstellarLotteryDownList), "获取星际旅行商人信息", true)]
    public class GetInterstellarLotteryCmd : Command
    {
        
    }

    public class InterstellarLotteryDownList
    {
        /// <summary>
        /// The array sits inside a wrapper class, unlike the table commands, whose attribute names
        /// the array type directly.
        /// </summary>
        public InterstellarLotteryDown[] InterstellarLotteryList;
    }

    public class InterstellarLotteryDown
    {
        /// <summary>
        /// 叫做时空隧道--20181227
        /// </summary>
        public int id;
        /// <summary>
        /// id再抽奖表
        /// </summary>
        public int goodsId;
        /// <summary>
        /// 1表示是买过了
        /// </summary>
        public byte ifBought;
    }
}
