/*
 * Declares command 16035, whose payload is MineTplItem rows for the treasure cave configuration
 * table.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16035, typeof(MineTplItem[]), "更新藏宝地穴配置表", true)]
	public class Update_mine_tplCmd : Command { 
	}
}
