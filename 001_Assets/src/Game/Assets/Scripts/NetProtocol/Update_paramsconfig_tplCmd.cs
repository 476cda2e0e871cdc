/*
 * Declares command 16032, whose payload is an array of ParamsConfigTplItem parameter rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(16032, typeof(ParamsConfigTplItem[]), "更新parms配置", true)]
	public class Update_paramsconfig_tplCmd : Command { 
	}


}
