/*
 * Declares two commands, 16038 for the limited hero point reward rows and 16039 for the limited
 * hero ranking reward rows, each bound to its own item array.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16038, typeof(LimitedRewardTplItem[]), "更新营销英雄积分奖励", true)]
    public class Update_LimitedRewardTplCmd : Command { }

    [Cmd(16039, typeof(LimitedRankingTplItem[]), "更新营销英雄排名奖励", true)]
    public class Update_LimitedRankingTplCmd : Command { }
}
