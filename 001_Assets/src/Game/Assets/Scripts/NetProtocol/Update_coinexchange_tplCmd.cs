/*
 * Declares command 16017, whose payload is a CoinExchangeItem array for the gold exchange
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16017, typeof(CoinExchangeItem[]), "更新金币兑换配置", true)]
    public class Update_coinexchange_tplCmd : Command { 
	}
}
