using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 请求礼包信息
    /// </summary>
    [Cmd(23001,typeof(RequestLotteryData),"抽奖道具信息", true)]
    public class RequestLotteryDataCmd : Command
    { 
	}

    /// <summary>
    /// All timestamps are 32-bit ints; dailyHeroIds and firstLotteryHeroIds may be empty.
    /// </summary>
    public class RequestLotteryData
    {

        public int freeCount;

        /// <summary>
        /// 金币免费抽取的时间戳
        /// </summary>
        public int goldTimestamp;

        /// <summary>
        /// 消耗钻石抽奖的时间戳
        /// </summary>
        public int diamondTimestamp;
        /// <summary>
        /// 活动期间限定英雄福利
        /// </summary>
        public int limitedHeroTimestamp;

        /// <summary>
        /// 本周抽取的特显英雄
        /// 自由策界面中右上角将优先显示该英雄
        /// </summary>
        public int weeklyHeroId;

        /// <summary>
        /// 消耗钻石抽奖的次数
        /// </summary>
        public int diamondLotteryTimes;

        /// <summary>
        /// 每天开放的英雄的ID列表
        /// </summary>
        public int[] dailyHeroIds;

        /// <summary>
        /// 该英雄首次支持支步抽取
        /// </summary>
        public int[] firstLotteryHeroIds;
    }
}
