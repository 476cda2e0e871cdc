/*
 * Declares command 16013, whose payload is OpenLimitTplItem rows that configure feature unlocks.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16013, typeof(OpenLimitTplItem[]), "更新功能解锁配置", true)]
    public class Update_openlimit_tplCmd : Command { 
	}
}
