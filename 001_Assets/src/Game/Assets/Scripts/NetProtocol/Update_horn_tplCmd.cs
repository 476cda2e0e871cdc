/*
 * Declares command 16005, whose payload is a HornList array holding the announcement
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16005,typeof(HornList[]),"更新公告配置",true)]
	public class Update_horn_tplCmd : Command { 
	}
}
