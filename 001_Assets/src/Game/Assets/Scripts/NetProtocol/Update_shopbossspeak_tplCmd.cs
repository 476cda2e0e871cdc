/*
 * Declares command 16016, whose payload is ShopBossSpeakTplItem rows for the shop hero dialogue
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16016, typeof(ShopBossSpeakTplItem[]), "更新商店英雄说话配置", true)]
    public class Update_shopbossspeak_tplCmd : Command { 
	}
}
