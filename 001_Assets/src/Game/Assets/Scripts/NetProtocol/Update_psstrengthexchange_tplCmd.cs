/*
 * Declares command 16018, whose payload is PhyStrengthExchangeItem rows for the stamina exchange
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16018, typeof(PhyStrengthExchangeItem[]), "更新体力兑换配置", true)]
    public class Update_psstrengthexchange_tplCmd : Command { 
	}
}
