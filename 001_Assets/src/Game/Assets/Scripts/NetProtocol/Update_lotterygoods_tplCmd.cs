/*
 * Declares command 16010, whose payload is LotteryGoodsTplItem rows for the lottery goods
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16010, typeof(LotteryGoodsTplItem[]), "更新抽奖物品配置", true)]
	public class Update_lotterygoods_tplCmd : Command { 
	}
}
