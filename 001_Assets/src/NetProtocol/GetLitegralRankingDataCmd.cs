/*
 * Declares command 21019, whose payload is an array of LitegralRankingData rows, each pairing a
 * player id and name with an int litegralValue.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 活动排行
    /// </summary>
    [Cmd(21019, typeof(LitegralRankingData[]), "获取限时抽奖的排行", true)]
    public class GetLitegralRankingDataCmd : Command { 

    }

    public class LitegralRankingData {
        public long     playerId;
        public string   playerName;
        public int litegralValue;
    }
}
