/*
 * Declares command 16033, whose payload type is an array of YellowVipTplItem yellow diamond reward
 * rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16033, typeof(YellowVipTplItem[]), "加载黄钻奖励配置表", true)]
	public class UpdateYellowVipTplCmd : Command { 
	}
}
