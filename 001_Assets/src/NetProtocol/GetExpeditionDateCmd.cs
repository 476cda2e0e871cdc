using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 请求远征数据
    /// </summary>
    [Cmd(26000, typeof(GetExpeditionDateDown), "远征数据", true)]
    public class GetExpeditionDateCmd : Command
    {
    }
}
