/*
 * Declares command 16006, whose payload is an array of GoodsEntity item definitions.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16006,typeof(GoodsEntity[]),"更新物品配置",true)]
	public class Update_goods_tplCmd : Command { 
	}
}
