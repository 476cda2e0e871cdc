/*
 * Declares command 16029, whose payload is an array of BoxLotteryTplItem configuration rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16029, typeof(BoxLotteryTplItem[]), "更新BoxLottery配置", true)]
    public class Update_BoxLotteryTplCmd : Command { }
}
