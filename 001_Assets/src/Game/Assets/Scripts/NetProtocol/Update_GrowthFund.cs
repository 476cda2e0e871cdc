/*
 * Declares command 16040, whose payload is an array of GrowthFundTplItem growth fund configuration
 * rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(16040, typeof(GrowthFundTplItem[]), "更新成长基金配置", true)]
    public class Update_GrowthFundTplCmd : Command { }
}
