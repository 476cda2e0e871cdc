/*
 * Declares command 23002 for buying lottery goods, bound to BuyLotteryGoodsResult, which holds a
 * lottery id, the goods won and the hero ids won. LotteryUp is not named by the attribute and
 * holds a goods id and a tutorial flag. LotteryShowHeroTipInfo pairs a hero id with a position.
 */
using Basic.Net.Protocol;
using UnityEngine;

namespace NetProtocol
{
    //发送购买抽奖物品
    [Cmd(23002, typeof(BuyLotteryGoodsResult), "购买抽奖物品", true)]
    public class BuyLotteryGoodsCmd : Command
    {

    }

    #region 数据格式

    public class LotteryUp
    {
        public int goodsId;
        //是否是新手引导免费抽奖--20181102 1表示是新手引导中的
        public byte isToturialLottery;

        public LotteryUp() {
            
        }
    }

    public class BuyLotteryGoodsResult
    {
        public int lotteryId;
        public lotteryItem[] Item;
        public lotteryHeroItem[] hero;
    }

    //服务器返回的英雄ID
    public class lotteryHeroItem
    {
        public int heroId;
    }

    // 免费的+钻石的都要返回
    public class lotteryItem
    {
        /// <summary>
        /// 物品的id
        /// </summary>
        public int goodid;

        /// <summary>
        /// 物品的数量
        /// </summary>
        public short count;
    }
    #endregion

    public class LotteryShowHeroTipInfo {
        public int heroId;
        /// <summary>
        /// This is a UnityEngine Vector3, which is why the file imports UnityEngine.
        /// </summary>
        public Vector3 pos;
    }
}
