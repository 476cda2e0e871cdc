/*
 * Declares command 16011, whose payload is an array of VipTplItem VIP configuration rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16011, typeof(VipTplItem[]), "更新VIP配置", true)]
	public class Update_vip_tplCmd : Command { 
	}
}
