/*
 * Declares command 16036, whose payload is MineCommonTplItem rows holding the treasure cave's
 * shared configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16036, typeof(MineCommonTplItem[]), "更新藏宝地穴公用配置表", true)]
	public class Update_mine_commontplCmd : Command { 
	}
}
