/*
 * Declares command 16030, whose payload is LotteryRewardPoolTplItem rows for the reward pool
 * items.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16030, typeof(LotteryRewardPoolTplItem[]), "更新奖池物品配置", true)]
	public class Update_lotteryrewardpool_tplCmd : Command { 
	}
}
