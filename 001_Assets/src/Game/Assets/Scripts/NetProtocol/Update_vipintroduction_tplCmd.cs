/*
 * Declares command 16021, whose payload is a VIPIntroduction array of VIP description entries.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16021, typeof(VIPIntroduction[]), "更新Vipo描述配置", true)]
    public class Update_vipintroduction_tplCmd : Command { 
	}
}
