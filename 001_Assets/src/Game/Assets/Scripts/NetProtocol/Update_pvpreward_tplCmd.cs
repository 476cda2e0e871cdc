/*
 * Declares command 16015, whose payload is a RewardItem array for the pvp reward description
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16015, typeof(RewardItem[]), "更新pvp奖励o描述配置", true)]
    public class Update_pvpreward_tplCmd : Command { 
	}
}
