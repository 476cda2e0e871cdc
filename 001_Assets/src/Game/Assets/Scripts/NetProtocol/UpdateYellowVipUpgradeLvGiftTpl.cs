/*
 * Declares command 16034, whose payload is an array of YellowVipUpgradeLvGiftTplItem rows for the
 * extra rewards on yellow diamond level-up.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16034, typeof(YellowVipUpgradeLvGiftTplItem[]), "加载黄钻升级额外奖励配置表", true)]
	public class UpdateYellowVipUpgradeLvGiftTplCmd : Command { 
	}
}
