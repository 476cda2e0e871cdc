// growth fund payloads (41002 reward request, 41003 invest info list, 41004 the player's fund data)
namespace NetProtocol
{
    public class GetGrowthFundRewardCmdUp
    {
        public int id;
        public int level;
    }

    public class GetGrowthFundInvestInfoCmdDown
    {
        public int playerId;
        public string playerName;
        public int id;
        public int operation;
        public int level;
    }

    public class GetGrowthFundDataCmdDown
    {
        public int[] boughtFund;
        public GottenFundReward[] gottenFundRewards;
    }
}
