/*
 * Declares command 16012, whose payload is PlayerLevelUpTplItem rows for the team level-up
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16012, typeof(PlayerLevelUpTplItem[]), "更新战队升级配置", true)]
    public class Update_playerlvup_tplCmd : Command { 
	}
}
